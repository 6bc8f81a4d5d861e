/*
 * Instantiates a prefab from the Resources folder Windows, using one of two inspector-set names
 * for the full or the simple window, and passes the instance to Finish synchronously.
 */
using UnityEngine;

public class WindowFactory : AbstractManager<WindowFactory>
{
	public string WindowObjectName;
	public string SimpleWindowObjectName;

	public WindowFactory() { }

	public void CreateWindow( HandlerObject Finish )
	{	
		GameObject createObj = null;
		createObj = Instantiate(Resources.Load("Windows/" + WindowObjectName)) as GameObject;
		Finish( createObj );
	}
	
	public void CreateSimpleWindow( HandlerObject Finish )
	{	
		GameObject createObj = null;
		createObj = Instantiate(Resources.Load("Windows/" + SimpleWindowObjectName)) as GameObject;
		Finish( createObj );
	}
}
