/*
 * Lets the user enter a birth year or month, chosen by kind[0] as 0 or 1, through a numeric touch
 * keyboard; other values finish at once. While the keyboard is open, the text is cut to the
 * field's maximum length and passed to ShopManager each frame. The view is then refreshed.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand61 : HomeCommandBase
{
	/// <summary>
	/// Indexed by the Birth value: a year keeps at most 4 characters and a month 2. For example,
	/// typing 12345 as a year stores 1234.
	/// </summary>
	private readonly int[] MaxLengths = { 4, 2 };
	private enum Birth
	{
		Year = 0,
		Month = 1,
	}
	public HomeCommand61()
    {

    }

	public override int ID
	{
		get
		{
			return (60);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int Age = kind[0];

		switch (Age)
		{
			case (int)Birth.Year:
				// 生年入力.
				CoroutineObject.StartCoroutine(RegistrationCoroutine(Age, Finish));
				break;
			case (int)Birth.Month:
				// 生月入力.
				CoroutineObject.StartCoroutine(RegistrationCoroutine(Age, Finish));
				break;
			default:
				Finish();
				break;
		}
	}

	private IEnumerator RegistrationCoroutine(int type, Handler Finish)
	{
		string birth = string.Empty;
		TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(birth, TouchScreenKeyboardType.NumberPad);

		while (keyboard.done == false)
		{
			// Cancelling stops the loop but keeps whatever the previous frame already stored in
			// ShopManager.
			if (keyboard.wasCanceled)
			{
				break;
			}

			if (keyboard.text.Length > MaxLengths[type])
			{
				birth = keyboard.text.Substring(0, MaxLengths[type]);
			}
			else
			{
				birth = keyboard.text;
			}

			// 生年.
			if (type == (int)(Birth.Year))
			{
				AbstractManager<ShopManager>.GetInstance().SetBirthYear(birth);
			}
			else
			{
				AbstractManager<ShopManager>.GetInstance().SetBirthMonth(birth);
			}

			// 表示更新.
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
			yield return 0;
		}

		Finish();
	}

}
