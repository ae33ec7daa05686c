/*
 * Picks which prefab ParticlesPrefabs.Instantiate spawns; each value maps to one prefab field
 * there.
 */
using UnityEngine;

[System.Serializable]
public enum EParticlePrefab
{
	ePARTICLE_ARCO_EXPLOSION = 0,
	ePARTICLE_ARCO2_EXPLOSION,
	ePARTICLE_CIRCULAR_EXPLOSION,
	ePARTICLE_CIRCULAR2_EXPLOSION,
	ePARTICLE_EXPLODE01_EXPLOSION,
	ePARTICLE_FIRE,
	ePARTICLE_ICE,
	ePARTICLE_RAY,
	ePARTICLE_WATER,
	ePARTICLE_WOOD,
	ePARTICLE_SCORE_PANEL
}
