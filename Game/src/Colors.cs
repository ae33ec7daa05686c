/*
 * An empty component that only adds an editor menu entry.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Colors")]
[System.Serializable]
public class Colors : MonoBehaviour
{
}
