/*
 * Builds the picture-book grid panels from PictureBookManager album data. AddModel pairs each
 * registered model's VariableObject with a grid controller, keeping ViewModels,
 * VariableControllers and the base model list at the same index. ViewUpdate runs the base update
 * with no callback and starts a coroutine. The coroutine gathers four parallel arrays covering the
 * whole album, feeds them to each grid controller in turn, and calls Finish once all of them are
 * built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomePictureBool01ViewController : HomeViewControllerBase
{
    private List<HomePictureBook01ViewModel> ViewModels;

    private List<HomeVariablePictureBook01Controller> VariableControllers;

    public HomePictureBool01ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        this.ViewModels = new List<HomePictureBook01ViewModel>();
        this.VariableControllers = new List<HomeVariablePictureBook01Controller>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomePictureBook01ViewModel hmodel = m.ValueObject.GetComponent<HomePictureBook01ViewModel>();
        this.ViewModels.Add(hmodel);
        this.VariableControllers.Add(new HomeVariablePictureBook01Controller(hmodel.VariableObject, this.CoroutineObject));
    }

    public override void Destroy()
    {
        // Drops the controller references before the base teardown runs.
        this.VariableControllers.Clear();
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        this.CoroutineObject.StartCoroutine(this.ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        List<int> IDList = new List<int>();
        List<int> AttributeList = new List<int>();
        List<int> AlbumIDList = new List<int>();
        List<bool> HideList = new List<bool>();
        int MaxCount = AbstractManager<PictureBookManager>.GetInstance().GetPictureBookMaxCount();
        // Album numbers run from 1 to MaxCount inclusive. With MaxCount 3, each of the four lists
        // gets three entries, for albums 1, 2 and 3; with MaxCount 0 they stay empty. Entry k of
        // every list describes the same album.
        for (int i = 1; i < MaxCount + 1; i++)
        {
            AlbumMonsterStatusInfo Status = AbstractManager<PictureBookManager>.GetInstance().GetAlbumInfo(i);
            AlbumIDList.Add(i);
            IDList.Add(Status.MonsterDefine.GraphicID);
            AttributeList.Add(Status.MonsterDefine.Attribute);
            // An entry is flagged hidden only when its DiscoveryType equals 1.
            HideList.Add(Status.DiscoveryType == 1);
        }
        for (int j = 0; j < this.VariableControllers.Count; j++)
        {
            bool loop = true;
            this.VariableControllers[j].SetCreateObjects(IDList.ToArray(), AttributeList.ToArray(), AlbumIDList.ToArray(), HideList.ToArray(), this.VariableReflesh, delegate
            {
                loop = false;
            });
            // The next grid starts only after this one's completion callback has cleared loop.
            while (loop)
            {
                yield return 0;
            }
            if (this.model[j].ScrollMoveFlg)
            {
                // The scroll limit is set from the height of the grid that was just built.
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(this.ScrollTouchIDDict[j], this.VariableControllers[j].GetNowVariableModelHeight());
            }
        }
        Finish();
        yield break;
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < this.VariableControllers.Count; i++)
        {
            this.VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
        }
    }
}
