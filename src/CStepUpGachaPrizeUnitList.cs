/*
 * Parses the "step_up_gacha_prize_unit_list" part of a response into prize unit records whose
 * fields are declared in CGachaPrizeUnitListCommon. Both converters create an instance of the
 * derived type and let the inherited _Parse fill it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ステップアップガチャ 賞品ユニットリスト
/// </summary>
public class CStepUpGachaPrizeUnitList : CGachaPrizeUnitListCommon
{
    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CStepUpGachaPrizeUnitList[]</returns>
    public static new CStepUpGachaPrizeUnitList[] ConvertToModel(IDictionary dict)
    {
		// These `new` methods hide the base class's static converters of the same name, so calls
		// made on this type use the key read here.
		IList step_up_gacha_prize_unit_list = WWWReceivedBaseModel.GetList(dict, "step_up_gacha_prize_unit_list");
		if (step_up_gacha_prize_unit_list == null) {
			// Returns null when the list is absent; an empty list gives a zero-length array.
			return null;
		}


		int count = step_up_gacha_prize_unit_list.Count;

		CStepUpGachaPrizeUnitList[] models = new CStepUpGachaPrizeUnitList[count];
		for (int i = 0; i < count; i++) {
			IDictionary _data = step_up_gacha_prize_unit_list[i] as IDictionary;
			CStepUpGachaPrizeUnitList model = new CStepUpGachaPrizeUnitList();

			// The model is created as the derived type first, so the result array holds
			// CStepUpGachaPrizeUnitList instances filled by the shared base parser.
			CGachaPrizeUnitListCommon._Parse(_data, model);

			models[i] = model;
		}
		
		return models;
    }

    /// <summary>
    /// IDictionaryからモデルに変換します。
    /// </summary>
    /// <param name="dict">IDictionary</param>
    /// <returns>CStepUpGachaPrizeUnitList</returns>
    public static new CStepUpGachaPrizeUnitList ConvertToModelSingle(IDictionary dict)
    {
		IDictionary step_up_gacha_prize_unit_list = WWWReceivedBaseModel.GetDictionary(dict, "step_up_gacha_prize_unit_list");
		if (step_up_gacha_prize_unit_list == null) {
			return null;
		}

		CStepUpGachaPrizeUnitList model = new CStepUpGachaPrizeUnitList();

		// Calls the same inherited _Parse as the array form, without the class prefix.
		_Parse(step_up_gacha_prize_unit_list, model);

		return model;
    }

}
