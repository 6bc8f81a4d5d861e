/*
 * Forwards each button press, given as a type number and an ID, to the handlers attached to
 * ButtonDown.
 */
using System;
using UnityEngine;

public class ButtonManager : AbstractManager<ButtonManager>{
	public enum ButtonType{
		Stage_Stone = 0,
		Stage_Enemy_Collider1,
		Stage_Enemy_Collider2,
		Stage_Enemy_Collider3,
		Stage_Enemy_Collider4,
		Stage_Enemy_Collider5,
		Stage_Enemy_Collider6,
		Stage_Enemy_Collider7,
		Stage_PlayerMonster,
		Stage_Menu
	}

	public HandlerINTINT ButtonDown;
	
	public void ButtonHandler(int Type, int ID)
	{
		// With no handler attached, a press is dropped.
		if(this.ButtonDown!=null)
			this.ButtonDown(Type, ID);
	}
}
