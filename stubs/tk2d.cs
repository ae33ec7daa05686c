// Replacement for the 2D Toolkit sprite: the sprite's scale and which sprite of its collection it
// shows. Nothing is drawn; the host's screen dump reads them.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Vector3 scale = Vector3.one;
	public int spriteId;
}
