/*
 * Wraps one connector object: places it at the midpoint between two points, at the connector depth
 * from DepthManager, and turns it to lie along the segment.
 */
using UnityEngine;

public class StageLineStatus {
	
	public Vector3 Position;
	public Vector2 StartPosition;
	public Vector2 EndPosition;
	public GameObject Obj;
	public GameObject Anchor;


	public StageLineStatus(GameObject obj,GameObject Anchor,Vector2 StartPosition, Vector2 EndPosition)
	{
		Obj = obj;
		this.Anchor = Anchor;
		// Setting parent keeps the world position; SetLineStatus then places it.
		this.Obj.transform.parent = Anchor.transform;

		SetLineStatus(StartPosition,EndPosition);

	}

	public void SetLineStatus(Vector2 StartPosition ,Vector2 EndPosition)
	{
		this.StartPosition = StartPosition;
		this.EndPosition = EndPosition;


		Vector2 diff = EndPosition - StartPosition;
		
		Vector2 center = diff /2+StartPosition;

		Vector3 p = Obj.transform.position;
		p.x = center.x;
		p.y = center.y;
		p.z = AbstractManager<DepthManager>.GetInstance().Effect_ConnectLine;
		Obj.transform.position = p;

		
		float angle = Mathf.Atan2(diff.y,diff.x);
		Vector3 rot = Obj.transform.localRotation.eulerAngles;
		
		// Atan2 gives radians from the x axis, converted here to degrees plus 90: a segment
		// pointing right, diff (1,0), gives 90, and one pointing up, (0,1), gives 180.
		rot.z = angle /Mathf.PI *180 + 90;
		
		Obj.transform.localRotation = Quaternion.Euler(rot);
	}

	public void DeleteObject()
	{
		GameObject.Destroy(Obj);
	}
}
