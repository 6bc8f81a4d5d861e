/*
 * Loads the prefab named by TitleUIScreenName from the Resources folder FirstScreen, instantiates
 * it and passes the copy to Finish synchronously.
 */
using UnityEngine;

public class TitleFactory : AbstractManager<TitleFactory>
{
	public enum ModelType
	{
		Title = 0
	}
	public string TitleUIScreenName;

	public TitleFactory() { }

	public void CreateModel( TitleFactory.ModelType type, HandlerObject Finish )
	{	
		GameObject createObj = null;
		switch(type)
		{
			case ModelType.Title:// = 0:
				createObj = Instantiate(Resources.Load("FirstScreen/" + TitleUIScreenName)) as GameObject;
				break;
		}
		Finish( createObj );
	}
}
