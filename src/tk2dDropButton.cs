using UnityEngine;

/// <summary>
/// Touch button of a drop or an enemy frame: a held touch that comes onto this object's collider,
/// seen through viewCamera, sends ButtonDownEvent. Tag tells several buttons of one frame apart.
/// </summary>
public class tk2dDropButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dDropButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;

	public Camera viewCamera;

	public int Tag;

	private bool touched;

	void Update()
	{
		if (viewCamera == null || ButtonDownEvent == null || !Input.GetMouseButton(0))
		{
			touched = false;
			return;
		}
		Collider buttonCollider = GetComponent<Collider>();
		if (buttonCollider == null || !buttonCollider.enabled)
		{
			return;
		}
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		bool over = buttonCollider.Raycast(ray, out hit, Mathf.Infinity);
		// A held touch that moves onto the collider counts, so a finger drawing a chain presses
		// each stone it passes over once.
		if (over && !touched)
		{
			ButtonDownEvent(this);
		}
		touched = over;
	}
}
