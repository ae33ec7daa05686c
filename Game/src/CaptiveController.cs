/*
 * Tags its object as "Captive" and shows score panels at its position. Once PlayAnim is called, it
 * replays its animation at random moments.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Bungees/Captive Controller")]
public class CaptiveController : MonoBehaviour {

	private Transform mTransform;
	private Animation mAnimation;
	
	private ParticlesPrefabs particlesPrefabs;
	private GameObject scorePanelInstance;
	
	private bool shouldPlayAnim;
	
	void Start () {
		gameObject.tag = "Captive";
		
		mTransform = transform;
		mAnimation = animation;
		
		particlesPrefabs = ParticlesPrefabs.GetInstance();
	}
	
	void Update () {
		// Each frame while the animation is stopped there is a 1 in 5 chance of replaying it, but
		// only after PlayAnim.
		if (!mAnimation.isPlaying)
			if (Random.Range(0, 5) % 5 == 0)
				if (shouldPlayAnim)
					mAnimation.Play();
	}
	
	/*
	 *  Score Methods
	 */
	public void ShowScore (int score) {
		scorePanelInstance = particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_SCORE_PANEL, mTransform.position, Quaternion.identity);
		((Score)scorePanelInstance.GetComponentInChildren(typeof(Score))).ShowScore(score);
	}
	
	public void PlayAnim () {
		shouldPlayAnim = true;
	}
}
