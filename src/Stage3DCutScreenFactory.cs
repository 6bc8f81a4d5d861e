/*
 * Instantiates the prefab loaded from Resources at Stage3DCutScreenPath inside a coroutine and
 * passes the new object to Finish.
 */
using UnityEngine;
using System.Collections;

public class Stage3DCutScreenFactory : AbstractManager<Stage3DCutScreenFactory>
{
	public string Stage3DCutScreenPath;	

	public void CreateCutScreen(HandlerObject Finish) 
	{
		StartCoroutine(CreateCutScreenCoroutine(Finish));
	}

	IEnumerator CreateCutScreenCoroutine(HandlerObject Finish)
	{
		GameObject obj = null;

		bool loop = true;

		obj = Instantiate(Resources.Load(Stage3DCutScreenPath) as GameObject);

		loop = false;

		while(loop) {
			yield return 0;
		}

		Finish(obj);
	}
}
