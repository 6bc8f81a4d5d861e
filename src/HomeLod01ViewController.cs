/*
 * Fills each registered rod detail view with the rod currently chosen in RodViewManager: name,
 * element, series stage, power, leader and fever skill texts, and the strengthening button state.
 * AddModel collects one HomeLod01ViewModel per registered value object. ViewUpdate starts a
 * coroutine on the supplied MonoBehaviour that first writes all text and flags, then creates each
 * view's thumbnail and 3D model in turn, waiting for each creation callback. The base update gets
 * a null handler, so Finish is invoked here, after the last model has been placed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeLod01ViewController : HomeViewControllerBase
{
	/// <summary>
	/// Kept in registration order; the coroutine walks it twice, once for text and flags and once
	/// for object creation.
	/// </summary>
	List<HomeLod01ViewModel> ViewModels;//モデルデータ

	//初期化
	public HomeLod01ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		ViewModels = new List<HomeLod01ViewModel>();
	}

	//モデルの追加
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		HomeLod01ViewModel lodModel = m.ValueObject.GetComponent<HomeLod01ViewModel>();
		ViewModels.Add(lodModel);
	}

	//表示更新
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// Null is passed so the base does not signal completion; Finish runs at the end of the
		// coroutine instead.
		base.ViewUpdate(GraphicReflesh, null);
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
	}


	//コルーチン用
	private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
	{
		// Read once, before the loops, so every view shows the same button state.
		bool Enable = AbstractManager<RodViewManager>.GetInstance().StrengtheningButtonEnable;

		RodBoxInfo status = AbstractManager<RodViewManager>.GetInstance().GetViewRodInfo();

		PlayerPassiveSkillParam ppsp = AbstractManager<PlayerPassiveSkillManager>.
			GetInstance().FindLeaderSkillData(status.BaseStatus.LeaderSkillID);
		PlayerFeverSkillParam pfsp = AbstractManager<PlayerFeverSkillManager>.
			GetInstance().FindSkillData(status.BaseStatus.FeverSkillID);

		int[] EvolutionRodIDs = status.SeriesAfterRodID;
		bool EvolutionFlg = false;
		bool ExistEvolutionFlg = false;

		// For a base rod (stage 0), an evolution exists only if at least one target rod fails
		// CheckSeriesRod. For a rod already in a series, any listed target counts. Example: a base
		// rod whose first target passes the check and whose second fails ends with
		// ExistEvolutionFlg true.
		if (status.BaseStatus.SeriesStage == 0)
		{
			for (int j = 0; j < EvolutionRodIDs.Length; ++j)
			{
				RodBoxInfo AfterInfo = AbstractManager<RodBoxManager>.GetInstance().GetBoxInfo(EvolutionRodIDs[j]);

				if (AbstractManager<RodBoxManager>.GetInstance().CheckSeriesRod(AfterInfo.BaseStatus.RodMasterID,
					AfterInfo.BaseStatus.SeriesID, AfterInfo.BaseStatus.SeriesNumber) == false)
				{
					ExistEvolutionFlg = true;
				}
			}
		}
		else
		{
			if (status.SeriesAfterRodID.Length > 0)
			{
				ExistEvolutionFlg = true;
			}
		}

		// チュートリアル中は進化させる武器をそもそも対象外に
		// 解放する=10の時点でOFFに切り替わっている前提
		// データのみで判定してる、リザルトに引数でOFFにするのは避けたい
		if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType >= 10)
		{
			if (ExistEvolutionFlg == true)
			{
				// The strengthening effect needs GetMaterialCheck to return 1 or more; 0 or below
				// leaves EvolutionFlg false even when an evolution exists.
				int Check = AbstractManager<RodBoxManager>.GetInstance().GetMaterialCheck(status.BaseStatus.RodMasterID);
				EvolutionFlg = (Check >= 1);
			}
		}
		else 
		{
			// Below tutorial step 10, evolution is treated as absent, so every view shows
			// StrengtheningOff.
			ExistEvolutionFlg = false;
		}

		for (int i = 0; i < ViewModels.Count; ++i)
		{
			for (int j = 0; j < ViewModels[i].RodNameText.Length; ++j)
			{
				ViewModels[i].RodNameText[j].text = status.BaseStatus.RodName;
			}
			SetElement(ViewModels[i].ElementModel, status.BaseStatus.RodAttribute);
			if (status != null)
			{
				SetElement(ViewModels[i].ThumbElementModel, status.BaseStatus.RodAttribute);
			}
			else
			{
				SetElement(ViewModels[i].ThumbElementModel, -1);
			}
			// Exactly one of the two series objects is active: the base marker at stage 0, the
			// stage display otherwise. The stage number text is written only in the second case.
			ViewModels[i].SeriesBaseObject.SetActive(status.BaseStatus.SeriesStage == 0);
			ViewModels[i].SeriesStageObject.SetActive(status.BaseStatus.SeriesStage != 0);
			if (status.BaseStatus.SeriesStage != 0)
			{
				for (int j = 0; j < ViewModels[i].SeriesStageText.Length; ++j)
				{
					ViewModels[i].SeriesStageText[j].text = status.BaseStatus.SeriesStage.ToString();
				}
			}
			for (int j = 0; j < ViewModels[i].PowerText.Length; ++j)
			{
				ViewModels[i].PowerText[j].text = status.BaseStatus.mgp.ToString();
			}
			for (int j = 0; j < ViewModels[i].SkillName.Length; ++j)
			{
				ViewModels[i].SkillName[j].text = ppsp.name;
			}
			for (int j = 0; j < ViewModels[i].SkillDescription.Length; ++j)
			{
				ViewModels[i].SkillDescription[j].text = ppsp.desc;
			}
			for (int j = 0; j < ViewModels[i].FeverName.Length; ++j)
			{
				ViewModels[i].FeverName[j].text = pfsp.name;
			}
			for (int j = 0; j < ViewModels[i].FeverDescription.Length; ++j)
			{
				ViewModels[i].FeverDescription[j].text = pfsp.desc;
			}
			ViewModels[i].StrengtheningButton.SetActive(Enable);
			// The effect and the off marker use different flags, so a rod that has an evolution
			// but lacks materials shows neither.
			ViewModels[i].StrengtheningEffect.SetActive(EvolutionFlg);
			// 仕様変更により進化が可能かどうかの判定を追加
			ViewModels[i].StrengtheningOff.SetActive(ExistEvolutionFlg == false);

			///////////////////メニュー
			ViewModels[i].TimeBonusRoot.SetActive((status.BaseStatus.TimeBonusSkillID != 0));
		}

		// Second pass: thumbnail and model are created strictly one after another. Each loop flag
		// is cleared only by its creation callback, and the coroutine yields one frame at a time
		// until that happens.
		for (int i = 0; i < ViewModels.Count; ++i)
		{
			bool loop = true;
			SetCreateObject_RodThumbNail(status.BaseStatus, ViewModels[i].RodThumbNailAnchor, false, GraphicReflesh, () => { loop = false; });
			while (loop == true)
			{
				yield return 0;
			}
			// The flag is reset before the model request, so the wait below tracks only this
			// second callback.
			loop = true;
			SetCreateObject_RodModel(status.BaseStatus, ViewModels[i].RodModelAnchor, GraphicReflesh, () => { loop = false; });
			while (loop == true)
			{
				yield return 0;
			}
		}

		// Reached only after every view's thumbnail and model callbacks have fired.
		Finish.Invoke();
	}
}
