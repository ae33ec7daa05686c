using UnityEngine;

[System.Serializable]
/// This script needs to be placed in a scene and be part of some game object to work. To use it, just say
/// var particlesPrefab : ParticlesPrefabs = ParticlesPrefabs.GetInstance();
/// to get a global reference to this script. Any Prefab that is public in here will be part of a global list.
[AddComponentMenu("BungeesRescue/Tools/Particles Prefabs")]
public class ParticlesPrefabs : MonoBehaviour
{
	public GameObject arcoParticleExplosionPrefab;
	public GameObject arco2ParticleExplosionPrefab;
	public GameObject circularParticleExplosionPrefab;
	public GameObject circular2ParticleExplosionPrefab;
	public GameObject explode01ParticleExplosionPrefab;
	public GameObject fireParticlesPrefab;
	public GameObject iceParticlesPrefab;
	public GameObject rayParticlesPrefab;
	public GameObject waterParticlesPrefab;
	public GameObject woodParticlesPrefab;
	public GameObject scorePanelPrefab;
	
	
	// This value can be global within entire project as following:
	// var particlesPrefab : ParticlesPrefabs = ParticlesPrefabs.GetInstance();
	// particlesPrefab.Instantiate(EParticlePrefab.ePARTICLE_FIRE, transform.position, Quaternion.identity);
    [System.NonSerialized]
    private static ParticlesPrefabs instance;
    /// <summary>
    /// Looks up the component once on the object named GameDirector, then caches it; the Find call
    /// throws if that object is absent.
    /// </summary>
    public static ParticlesPrefabs GetInstance()
    {
        if (!instance)
        {
            instance = (ParticlesPrefabs)GameObject.Find("GameDirector").GetComponent(typeof(ParticlesPrefabs));
            if (!instance)
                Debug.LogError("There needs to be one active ParticlesPrefabs script on a GameObject in your scene.");
        }
        return instance;
    }
    
    public virtual GameObject Instantiate( EParticlePrefab particleName, Vector3 position, Quaternion rotation )
    {
		// Set to the prefab of the asked effect by the switch below.
		GameObject go = null;

		// Pulls the effect 200 units toward the camera, then keeps depth within 10..50; for
		// example z 230 gives 30, and z 0 gives 10.
		position.z -= 200;
		position.z = Mathf.Clamp(position.z, 10, 50);
		
		switch (particleName)
		{
			case EParticlePrefab.ePARTICLE_ARCO_EXPLOSION:
				go = arcoParticleExplosionPrefab;
				break;
			case EParticlePrefab.ePARTICLE_ARCO2_EXPLOSION:
				go = arco2ParticleExplosionPrefab;
				break;
			case EParticlePrefab.ePARTICLE_CIRCULAR_EXPLOSION:
				go = circularParticleExplosionPrefab;
				break;
			case EParticlePrefab.ePARTICLE_CIRCULAR2_EXPLOSION:
				go = circular2ParticleExplosionPrefab;
				break;
			case EParticlePrefab.ePARTICLE_EXPLODE01_EXPLOSION:
				go = explode01ParticleExplosionPrefab;
				break;
			case EParticlePrefab.ePARTICLE_FIRE:
				go = fireParticlesPrefab;
				break;
			case EParticlePrefab.ePARTICLE_ICE:
				go = iceParticlesPrefab;
				break;
			case EParticlePrefab.ePARTICLE_RAY:
				go = rayParticlesPrefab;
				break;
			case EParticlePrefab.ePARTICLE_WATER:
				go = waterParticlesPrefab;
				break;
			case EParticlePrefab.ePARTICLE_WOOD:
				go = woodParticlesPrefab;
				break;
			case EParticlePrefab.ePARTICLE_SCORE_PANEL:
				go = scorePanelPrefab;
				break;
		}
		
        // An enum value with no case, or an unassigned prefab field, reaches Instantiate as a
        // null object.
        return (GameObject)Instantiate(go, position, rotation);
    }
}
