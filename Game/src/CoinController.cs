/*
 * Turns a coin into a one-time pickup. When a collider tagged "Bungee" enters the coin's trigger,
 * it adds the coin score through the scene's GameDirector, spawns an explosion and a score panel
 * from the shared particle prefabs, plays the pickup sound, and deactivates the coin. Start must
 * run first, because it caches the transform, director and prefab instance that OnTriggerEnter
 * uses.
 */
using UnityEngine;

[RequireComponent(typeof (AudioSource))]
[AddComponentMenu("BungeesRescue/Objects/Coin Controller")]
[System.Serializable]
public class CoinController : MonoBehaviour {
	private GameObject scorePanelInstance;
	public AudioClip pickupAudio;
	private Transform mTransform;
	private GameDirector gameDirector;
	private ParticlesPrefabs particlesPrefabs;
	
	public virtual void Start () {
		gameObject.tag = "Coin";
		this.mTransform = transform;
		
		this.gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));

		//Get the Instance of the particles prefabs
		this.particlesPrefabs = ParticlesPrefabs.GetInstance();
	}
	
	
	public virtual void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Bungee")) {
			this.gameDirector.AddScore(GameUtils.COIN_SCORE);
			
			this.particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_EXPLODE01_EXPLOSION , this.mTransform.position, Quaternion.identity);
		
			// The panel instance is kept so its child Score component can be told which value to
			// display.
			this.scorePanelInstance = this.particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_SCORE_PANEL , this.mTransform.position, Quaternion.identity);
			((Score)this.scorePanelInstance.GetComponentInChildren(typeof(Score))).ShowScore(GameUtils.COIN_SCORE);	
			
			// The sound plays on a new standalone GameObject because deactivating this coin a few
			// lines later would stop an AudioSource attached to it.
			GameObject pickupSoundGameObject = new GameObject("CoinAudioSource");
			AudioSource pickupAudioSource = (AudioSource)pickupSoundGameObject.AddComponent(typeof(AudioSource));
			pickupAudioSource.clip = gameDirector.soundBank.pickupCoinSoundFX;
			pickupAudioSource.Play();		
		
			// Deactivation comes last so the effects above are spawned at the coin's position
			// first.
			gameObject.active = false;
		}
	}
}
