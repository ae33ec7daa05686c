using UnityEngine;

/// <summary>
/// Fixed switch whose collider material depends on isBouncy, and whose sprite changes once the cage
/// passes it.
/// </summary>
[System.Serializable]
[AddComponentMenu("BungeesRescue/Blocks/Switch Block Controller")]
public class SwitchBlockController : MonoBehaviour 
{
	//Color.
	public EColor switchColor = EColor.ePURPLE;

	// Is this block bouncy?
	public bool isBouncy = true;
	
	// Components
	Transform mTransform;
	Renderer mRenderer;
	BoxCollider mCollider;
	Rigidbody mRigidbody;
	
	// Use this for initialization.
	public void Start () 
	{
		// Configure object.
		this.gameObject.tag = "Switch";

		// Find components
		mTransform = transform;
		mRenderer = renderer;
		// Needs a BoxCollider on the same object; Start sets its material.
		mCollider = (BoxCollider)this.gameObject.GetComponent(typeof(BoxCollider));

		if (isBouncy)
			mCollider.material = Resources.Load("PhysicMaterials/SwitchesColliderMaterial") as PhysicMaterial;
		else mCollider.material = Resources.Load("PhysicMaterials/NonBouncyColliderMaterial") as PhysicMaterial;
		
		// Configure a simple rigid body to act as a trigger.
		if (rigidbody)
		{
	        mRigidbody = rigidbody;
		}
		else
		{
			mRigidbody = this.gameObject.AddComponent(typeof(Rigidbody)) as Rigidbody;
		}
		
		// Kinematic, fully frozen and asleep, so collisions never move the switch.
		mRigidbody.isKinematic = true;
		mRigidbody.constraints = RigidbodyConstraints.FreezeAll;
		mRigidbody.Sleep();
	}
	
	// Update is called once per frame
	public void Update () 
	{

	}
	
	// Called when player's cage passed over this switch. 
	public void DeactivateSwitch()
	{
		// Turning off the collider stops the cage from hitting this switch again after it has
		// passed.
		mCollider.enabled = false;
	    mRigidbody.Sleep();
		tk2dSprite mSprite = this.gameObject.GetComponent(typeof(tk2dSprite)) as tk2dSprite;

		// Each color maps to its own sprite id; a color not listed keeps its current sprite.
		switch(switchColor)
		{
		case EColor.eBLUE:
			mSprite.spriteId = GameUtils.SWITCH_BLUE_SPRITE_ID;
		break;
		case EColor.eGREEN:
			mSprite.spriteId = GameUtils.SWITCH_GREEN_SPRITE_ID;
		break;
		case EColor.eORANGE:
			mSprite.spriteId = GameUtils.SWITCH_ORANGE_SPRITE_ID;
		break;
		case EColor.ePURPLE:
			mSprite.spriteId = GameUtils.SWITCH_PURPLE_SPRITE_ID;
		break;
		case EColor.eRED:
			mSprite.spriteId = GameUtils.SWITCH_RED_SPRITE_ID;
		break;
		case EColor.eYELLOW:
			mSprite.spriteId = GameUtils.SWITCH_YELLOW_SPRITE_ID;
		break;
		}

	}	
}
