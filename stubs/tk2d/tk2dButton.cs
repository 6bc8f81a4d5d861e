// Stand-in for 2D Toolkit (tk2d): the touch button.
//
// Press API: call Press() on a button (e.g. go.GetComponent<tk2dButton>().Press()) to touch it
// as a finger would: while the button is enabled, its GameObject active in the hierarchy and its
// collider (if it has one) enabled, it sends ButtonDownEvent and then ButtonUpEvent with itself;
// otherwise nothing happens, as a touch would not reach it. A down handler that deactivates the
// button's GameObject ends the touch there, with no ButtonUpEvent. Press returns whether it was
// touched. PressDown and Release are its two halves, for a finger held on the button between them.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;
	public event ButtonHandlerDelegate ButtonUpEvent;

	// The camera that sees the button: touches are taken in its view.
	public Camera viewCamera;
	// Sprites shown while held down and after release; an empty name keeps the current sprite.
	public string buttonDownSprite;
	public string buttonUpSprite;
	public string buttonPressedSprite;
	// Held-down scale, time to reach it and the wait after a press (seconds).
	public float targetScale;
	public float scaleTime;
	public float pressedWaitTime;
	// A number the game tags the button with to tell its presses apart.
	public int TagID;

	public bool Press()
	{
		if (!PressDown())
		{
			return false;
		}
		Release();
		return true;
	}

	// The first half of Press: the finger touches the button and stays (ButtonDownEvent only).
	public bool PressDown()
	{
		Collider buttonCollider = GetComponent<Collider>();
		if (!enabled || !gameObject.activeInHierarchy || (buttonCollider != null && !buttonCollider.enabled))
		{
			return false;
		}
		ShowSprite(buttonDownSprite);
		if (ButtonDownEvent != null)
		{
			ButtonDownEvent(this);
		}
		return true;
	}

	// The second half: the finger lifts (ButtonUpEvent), unless the button went inactive meanwhile.
	public void Release()
	{
		if (!gameObject.activeInHierarchy)
		{
			return;
		}
		ShowSprite(buttonUpSprite);
		if (ButtonUpEvent != null)
		{
			ButtonUpEvent(this);
		}
	}

	private void ShowSprite(string spriteName)
	{
		tk2dBaseSprite sprite = GetComponent<tk2dBaseSprite>();
		if (sprite != null && !string.IsNullOrEmpty(spriteName))
		{
			sprite.SetSprite(spriteName);
		}
	}
}
