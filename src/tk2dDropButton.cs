using UnityEngine;

/// <summary>
/// Touch button of a drop or an enemy frame: a touch that starts on this object's collider, seen
/// through viewCamera, sends ButtonDownEvent. Tag tells several buttons of one frame apart.
/// </summary>
public class tk2dDropButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dDropButton source);

	public event ButtonHandlerDelegate ButtonDownEvent;

	public Camera viewCamera;

	public int Tag;

	void Update()
	{
		if (viewCamera == null || ButtonDownEvent == null || !Input.GetMouseButtonDown(0))
		{
			return;
		}
		Collider buttonCollider = GetComponent<Collider>();
		if (buttonCollider == null || !buttonCollider.enabled)
		{
			return;
		}
		Ray ray = viewCamera.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (buttonCollider.Raycast(ray, out hit, Mathf.Infinity))
		{
			ButtonDownEvent(this);
		}
	}
}
