/*
 * Shows the detail page of the gacha being drawn in every registered view. The master's detail
 * text goes into a text mesh, and a list controller builds the detail-information plates. When a
 * view scrolls, the detail text is placed under the plates and the scroll limit is extended to
 * cover it. ObjectDelete clears the controllers' plates before the base teardown, and Update
 * passes a fixed 0 to 1 range to each controller every frame.
 */
using UnityEngine;
using System.Collections.Generic;


public class HomeGatyaDetailViewController : HomeViewControllerBase
{
    /// <summary>
    /// リストオフセット
    /// </summary>
    private const float OffsetY = 2.45f;
    /// <summary>
    /// 最大文字数デフォルト値
    /// </summary>
    private const int DefaultMaxChars = 1000;

    private List<HomeGatyaDetailViewModel>  viewModels; // 出力先

    private List<HomeGatyaDetailVariableController> VariableControllers;

    public HomeGatyaDetailViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        viewModels = new List<HomeGatyaDetailViewModel>();
        VariableControllers = new List<HomeGatyaDetailVariableController>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeGatyaDetailViewModel Model = m.ValueObject.GetComponent<HomeGatyaDetailViewModel>();

        // Each text mesh starts with a limit of 1000 characters.
        Model.DetailText.maxChars = DefaultMaxChars;

        this.viewModels.Add(Model);
        VariableControllers.Add(new HomeGatyaDetailVariableController(Model.VariableModel, CoroutineObject));
    }

    public override void ObjectDelete()
    {
        foreach (var controller in VariableControllers)
        {
            controller.ObjectDelete();
        }

        base.ObjectDelete();
    }


    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);

        // 詳細テキスト
        GachaMasters master = AbstractManager<GatyaManager>.GetInstance().GetDrawGachaMaster();
        for (int i=0; i<this.viewModels.Count;i++)
        {
            // 最大文字数よりもでも文字数が多ければ新しく設定する。
            if (master.DetailText.Length > this.viewModels[i].DetailText.maxChars)
            {
                this.viewModels[i].DetailText.maxChars = master.DetailText.Length;
            }
            this.viewModels[i].DetailText.text = master.DetailText;
        }

        for (int i = 0; i < this.VariableControllers.Count; i++)
        {
            // Finish is passed to every controller's plate build, not to the base update.
            this.VariableControllers[i].CreateVariablePlates(AbstractManager<GatyaManager>.GetInstance().GetGachaDetailInformations(), GraphicReflesh, Finish);

            // The layout below reads the plate height right after CreateVariablePlates is called.
            if (model[i].ScrollMoveFlg)
            {
                //スクロール底の設定
                Vector3 ScrollBottomDistance = this.viewModels[i].VariableModel.BottomNextPositionObject.transform.position - this.viewModels[i].VariableModel.StartPositionObject.transform.position;
                float NowVariableModelHeight = this.VariableControllers[i].GetNowVariableModelHeight();
                Vector3 DetailTextTrans = this.viewModels[i].DetailText.transform.localPosition;
                Bounds DetailTextBounds = this.viewModels[i].DetailText.GetEstimatedMeshBoundsForString(master.DetailText);
                // sizeY is the text bounds' min.y plus center.y.
                float sizeY = DetailTextBounds.min.y + DetailTextBounds.center.y;
                // For example, a height of 10 and a bottom distance y of -1 give y = -10 - 1 -
                // 2.45 = -13.45.
                DetailTextTrans.y = -NowVariableModelHeight + ScrollBottomDistance.y - OffsetY;//Panelの場所がロードするたびに違うのでこちら
                this.viewModels[i].DetailText.transform.localPosition = DetailTextTrans;
                // The maximum scroll is the plate height minus sizeY, so it covers the text placed
                // below the plates.
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i], NowVariableModelHeight - sizeY);
            }
        }
    }

    public override void Update()
    {
        base.Update();
        for (int n = 0; n < this.VariableControllers.Count; n++)
        {
            this.VariableControllers[n].ActiveUpdate(0, 1, 0, 1);
        }
    }

}
