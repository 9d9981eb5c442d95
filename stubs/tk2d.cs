// Stand-in for 2D Toolkit (tk2d): sprites keep their sprite name, scale and colour; an animator
// keeps the clip it plays; a button, pressed while enabled and active, raises its events and sends
// its message to its target. Nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : Object
{
}

public class tk2dSprite : Behaviour
{
	public string spriteName;
	public Vector3 scale = Vector3.one;
	public Color color = new Color (1, 1, 1, 1);

	public void SetSprite (string name)
	{
		spriteName = name;
	}
}

public class tk2dSlicedSprite : tk2dSprite
{
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps;
}

public class tk2dSpriteAnimation : Object
{
	public tk2dSpriteAnimationClip[] clips;
}

public class tk2dSpriteAnimator : Behaviour
{
	public tk2dSpriteAnimation Library;
	public tk2dSpriteAnimationClip CurrentClip;
	public float ClipFps;

	public tk2dSpriteAnimationClip GetClipByName (string name)
	{
		return System.Array.Find (Library.clips, c => c.name == name);
	}

	public void Play (string name)
	{
		CurrentClip = GetClipByName (name);
		ClipFps = CurrentClip.fps;
	}
}

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate (tk2dButton source);

	public GameObject targetObject;
	public string messageName;
	public int messageIndex;

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;
	public event ButtonHandlerDelegate ButtonPressedEvent;

	/// <summary>A touch down and up on the button; false when it is disabled or hidden.</summary>
	public bool Press ()
	{
		if (!enabled || !gameObject.activeInHierarchy) {
			return false;
		}
		if (ButtonDownEvent != null) {
			ButtonDownEvent (this);
		}
		Engine.SendMessage (targetObject, messageName, messageIndex);
		if (ButtonPressedEvent != null) {
			ButtonPressedEvent (this);
		}
		if (ButtonUpEvent != null) {
			ButtonUpEvent (this);
		}
		return true;
	}
}
