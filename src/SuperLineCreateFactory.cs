using UnityEngine;


public class SuperLineCreateFactory:AbstractManager<SuperLineCreateFactory>
{
	public tk2dSpriteCollection LineCollection;
	public GameObject LineAnchor;
	enum LineName
	{
		Center = 0,
		end = 1,
	}
	// Use this for initialization
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Both line builders return null for any start and end points.
	/// </summary>
	GameObject CreateLine(Vector3 start, Vector3 end)
	{
		return null;
	}
	GameObject CreateLineLast(Vector3 start, Vector3 end)
	{
		return null;
	}
}
