using System.Collections;
using UnityEngine;

/// <summary>
/// Watches the button of one HomeInnerTransitionModel. A tap sends the Down settings of the model
/// through ButtonDownEvent; a button that has a hold command and is held for HoldTime sends the
/// Hold settings instead. The sound of the press is played first.
/// </summary>
public class HomeInnerTransitionController
{
	public delegate void ButtonDownHandler(tk2dButton button, HomeFactory.HomeScreenType type, int StateID, int CommandID, int[] kind, Handler Finish);

	public event ButtonDownHandler ButtonDownEvent;

	private const float HoldTime = 0.5f;

	private HomeInnerTransitionModel model;
	private MonoBehaviour CoroutineObject;
	private bool Pressed;

	public HomeInnerTransitionController(HomeInnerTransitionModel m, MonoBehaviour coroutineObj)
	{
		model = m;
		CoroutineObject = coroutineObj;
		if (model.Button != null)
		{
			model.Button.ButtonDownEvent += OnButtonDown;
			model.Button.ButtonUpEvent += OnButtonUp;
		}
	}

	public void Clear()
	{
		if (model.Button != null)
		{
			model.Button.ButtonDownEvent -= OnButtonDown;
			model.Button.ButtonUpEvent -= OnButtonUp;
		}
		Pressed = false;
	}

	private void OnButtonDown(tk2dButton button)
	{
		if (model.HoldButtonSpecialCommandID == -1)
		{
			Send(model.DownType, model.DownStateID, model.DownButtonSpecialCommandID, model.DownButtonSpecialArguments, model.DownSoundID);
			return;
		}
		Pressed = true;
		CoroutineObject.StartCoroutine(HoldCoroutine());
	}

	private void OnButtonUp(tk2dButton button)
	{
		if (!Pressed)
			return;
		Pressed = false;
		Send(model.DownType, model.DownStateID, model.DownButtonSpecialCommandID, model.DownButtonSpecialArguments, model.DownSoundID);
	}

	private IEnumerator HoldCoroutine()
	{
		float time = 0f;
		while (Pressed && time < HoldTime)
		{
			time += Time.deltaTime;
			yield return 0;
		}
		if (!Pressed)
			yield break;
		Pressed = false;
		Send(model.HoldType, model.HoldStateID, model.HoldButtonSpecialCommandID, model.HoldButtonSpecialArguments, model.HoldSoundID);
	}

	private void Send(HomeFactory.HomeScreenType type, int stateID, int commandID, int[] kind, int soundID)
	{
		if (soundID != -1)
			AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(soundID, 0);
		if (ButtonDownEvent != null)
			ButtonDownEvent(model.Button, type, stateID, commandID, kind, null);
	}
}
