/*
 * Opens the touch keyboard for numbers and punctuation, and each frame until input is done copies
 * its text into the friend search ID and asks the screen to update it. Cancel leaves the loop with
 * the last copied text still stored, and Finish is called in both cases.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand46 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 45;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		this.CoroutineObject.StartCoroutine(this.FriendCodeInputCoroutine(Finish));
	}

	private IEnumerator FriendCodeInputCoroutine(Handler Finish)
	{
		TouchScreenKeyboard KeyBord = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NumbersAndPunctuation, false, false, false, false);
		while (!KeyBord.done)
		{
			if (KeyBord.wasCanceled)
			{
				break;
			}
			AbstractManager<FriendHelperManager>.GetInstance().SetSearchFriendID(KeyBord.text);
			this.commandEvent.FriendSearchIDUpdate();
			yield return 0;
		}
		Finish();
		yield break;
	}
}
