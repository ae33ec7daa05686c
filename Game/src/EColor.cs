/*
 * Names six colors as serializable enum values numbered upward from zero.
 */
using UnityEngine;

[System.Serializable]
public enum EColor
{
	eBLUE = 0,
	eGREEN,
	eORANGE,
	ePURPLE,
	eRED,
	eYELLOW
}
