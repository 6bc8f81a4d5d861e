/*
 * Manager whose constructor, Start and Update do nothing.
 */
using UnityEngine;

public class LineRenderManager : AbstractManager<LineRenderManager>
{
	public LineRenderManager()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
