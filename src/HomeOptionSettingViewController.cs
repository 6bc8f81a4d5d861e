/*
 * Shows the sound, frame-rate and effect settings on each registered options view. Each setting is
 * a pair of button slots whose on and off objects are set from the current manager flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeOptionSettingViewController : HomeViewControllerBase
{
	List<HomeOptionSettingViewModel> ViewModels;

	public HomeOptionSettingViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) 
		: base(type, coroutineObj)
	{
		ViewModels = new List<HomeOptionSettingViewModel>();
	}

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		HomeOptionSettingViewModel model = m.ValueObject.GetComponent<HomeOptionSettingViewModel>();
		ViewModels.Add(model);
	}

	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		for (int i = 0; i < ViewModels.Count; ++i)
		{
			HomeOptionSettingViewModel model = ViewModels[i];

			bool enable_sound = AbstractManager<SoundManager>.GetInstance().SoundEnabled;
			
			// Slot 0 matches the flag and slot 1 shows the inverse, so exactly one slot's on
			// object is visible.
			model.OnSoundButtonObjs[0].SetActive(enable_sound);
			model.OffSoundButtonObjs[0].SetActive(! enable_sound);
			model.OnSoundButtonObjs[1].SetActive(! enable_sound);
			model.OffSoundButtonObjs[1].SetActive(enable_sound);


			bool enable_fps = AbstractManager<NewGameManager>.GetInstance().MitigationMode;

			// The frame-rate pair is inverted compared with the others: slot 0's on object shows
			// when MitigationMode is false.
			model.OnFpsButtonObjs[0].SetActive(! enable_fps);
			model.OffFpsButtonObjs[0].SetActive(enable_fps);
			model.OnFpsButtonObjs[1].SetActive(enable_fps);
			model.OffFpsButtonObjs[1].SetActive(! enable_fps);


			// ゲーム内エフェクトの有無を追加
			bool enable_effect = AbstractManager<NewGameManager>.GetInstance().EffectEnabled;

			model.OnEffectButtonObjs[0].SetActive(enable_effect);
			model.OffEffectButtonObjs[0].SetActive(!enable_effect);
			model.OnEffectButtonObjs[1].SetActive(!enable_effect);
			model.OffEffectButtonObjs[1].SetActive(enable_effect);
		}

		// The base update runs only after every setting is written, and it receives Finish.
		base.ViewUpdate(GraphicReflesh, Finish);
	}
}
