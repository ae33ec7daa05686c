/*
 * Lists menu screen states as serializable enum values, numbered upward from zero in declaration
 * order.
 */
using UnityEngine;

[System.Serializable]
public enum EMenuState
{
	eSTATE_MAIN_MENU = 0,
	eSTATE_CREDITS_MENU,
	eSTATE_ZONE_SELECTION,
	eSTATE_WORLD_SELECTION,
    eSTATE_WORLD_PURCHASE,
    eSTATE_TIP,
	eSTATE_LOADING,
	eSTATE_QUIT_ANDROID,
	eSTATE_GREE_LOGIN,
	eSTATE_INFO
}
