/*
 * Names three worlds as serializable enum values numbered from zero.
 */
using UnityEngine;

[System.Serializable]
public enum EWorld
{
	eWORLD_01 = 0,
	eWORLD_02,
	eWORLD_03
}
