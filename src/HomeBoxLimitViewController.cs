/*
 * Writes the inventory extension cost and the maximum slot count from the constant master data
 * into every box-limit view. The cost goes into each SpendValue label, and the maximum is
 * formatted into the warning text. The values are read again for each view, and then the base
 * update runs with the caller's callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeBoxLimitViewController : HomeViewControllerBase
{
    List<HomeBoxLimitViewModel> ViewModels;

    /// <summary>
    /// Format string whose {0} receives UserCardMax.
    /// </summary>
    readonly string MaxWarningText = "※最大{0}枠まで拡張できます。";

    public HomeBoxLimitViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeBoxLimitViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);

        HomeBoxLimitViewModel viewModel = m.ValueObject.GetComponent<HomeBoxLimitViewModel>();
        ViewModels.Add(viewModel);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        int SpendValue = 0;
        int LimitNum = 0;

        for (int i = 0; i < ViewModels.Count; i++)
        {
            // エリアを開放するための必要ストーン数
            SpendValue = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().SpendStoneInventoryExtension;
            // データで可能な最大枠数を取得
            LimitNum = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().UserCardMax;

            // 現在の所有最大数を取得
            int MaxMon = AbstractManager<BoxManager>.GetInstance().BoxMaxMonsterCount;

            // 枠を拡張する際の警告文
            ViewModels[i].MaxWarningText.text = string.Format(MaxWarningText, LimitNum);

            // 枠を拡張するためのストーン必要数
            for (int k = 0; k < ViewModels[i].SpendValue.Length; k++)
            {
                // Every label in the array shows the same cost; an empty array leaves the view's
                // cost text untouched.
                ViewModels[i].SpendValue[k].text = SpendValue.ToString();
            }
        }
        base.ViewUpdate(GraphicReflesh, Finish);
    }
}
