/*
 * Instantiates one of two inspector-assigned login bonus prefabs chosen by ModelType and hands the
 * copy to Finish synchronously; an unlisted type passes null.
 */
using UnityEngine;

public class LoginBonusFactory : AbstractManager<LoginBonusFactory>
{
	public enum ModelType
	{
		Screen = 0,
		Fish
	}
	public GameObject LoginBonusScreen;
	public GameObject LoginBonusFish;
	
	public LoginBonusFactory() { }

	
	public void CreateModel( LoginBonusFactory.ModelType type, HandlerObject Finish )
	{
		GameObject createObj = null;
		switch(type)
		{
			case ModelType.Screen:// = 0:
				createObj = Instantiate(LoginBonusScreen) as GameObject;
				break;
			case ModelType.Fish:// = 1:
				createObj = Instantiate(LoginBonusFish) as GameObject;
				break;
		}
		Finish( createObj );
	}
}
