/*
 * Manages up to 100 numbered view models for the home inner screen. Each model holds status
 * display entries, grouped into one value controller per status parameter. AddModel takes a free
 * ID from a pool filled in Awake and builds the controllers; RemoveModel destroys them and returns
 * the ID to the pool. Refreshes go through SetInnerScreenInfo, which runs one refresh per ID at a
 * time. Calls that arrive while a refresh is running are merged into one InnerScreenInfoModel,
 * which SetInnerScreenInfoWaitCoroutine replays once ViewUpdateWaitCoroutine reports every
 * controller finished.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class HomeInnerViewController : MonoBehaviour {

    /// <summary>
    /// Per-ID state, keyed by the IDs that AddModel hands out.
    /// </summary>
    Dictionary<int, HomeInnerViewModelInfo> ViewModelInfo;
    /// <summary>
    /// Pool of free IDs: AddModel takes from the front and RemoveModel appends to the back.
    /// </summary>
    List<int> IDList;
    /// <summary>
    /// At most one pending refresh request per ID, held only while a refresh for that ID is
    /// running.
    /// </summary>
    Dictionary<int, InnerScreenInfoModel> InnerScreenInfoModelDict;
    /// <summary>
    /// Monster index passed to every controller on refresh; -1 only until the first refresh, which
    /// turns it into 0.
    /// </summary>
    int SelectUnitMonsterNum;
    int GlowUpPlusNum;
    BoxMonsterStatusInfo SelectInfo;
    UnitMonsterStatusInfo[] NowMonsterUnitInfos;

    void Awake()
    {
        IDList = new List<int>();
        // Fills the pool with 0 to 99, so at most 100 models can be registered at once.
        for (int i = 0; i < 100; ++i)
        {
            IDList.Add(i);
        }

        ViewModelInfo = new Dictionary<int, HomeInnerViewModelInfo>();

        SelectUnitMonsterNum = -1;

        InnerScreenInfoModelDict = new Dictionary<int, InnerScreenInfoModel>();
    }

    /// <summary>
    /// モデルの追加
    /// </summary>
    /// <param name="model">モデル</param>
    /// <returns>IDを返す</returns>
    public int AddModel(HomeInnerModel model,HomeFactory.HomeScreenType ThisType,int ThisStateID)
    {
        // IDList is null only before Awake has run; in that case nothing is registered and -1 is
        // returned.
        if (IDList != null)
        {
            int ID=-1;

            // Example: take 0 and 1, then remove 0; the pool is now 2..99,0, so the next call gets
            // 2.
            ID = IDList[0];
            IDList.RemoveAt(0);

            // RemoveModel returns an ID to the pool only after removing its entry, so this Add
            // never meets a duplicate key.
            ViewModelInfo.Add(ID,new HomeInnerViewModelInfo(ID, model, ThisType, ThisStateID));

            AddValue(ViewModelInfo[ID]);

            return ID;
        }
        return -1;
    }

    /// <summary>
    /// Same steps as the overload above, for a HomeInnerModel_View.
    /// </summary>
    public int AddModel(HomeInnerModel_View model, HomeFactory.HomeScreenType ThisType, int ThisStateID)
    {
        if (IDList != null)
        {
            int ID = -1;

            ID = IDList[0];
            IDList.RemoveAt(0);

            ViewModelInfo.Add(ID, new HomeInnerViewModelInfo(ID, model, ThisType, ThisStateID));

            AddValue(ViewModelInfo[ID]);

            return ID;
        }
        return -1;
    }

    /// <summary>
    /// モデルの削除
    /// </summary>
    /// <param name="ID">IDを指定</param>
    public void RemoveModel(int ID)
    {
        if (ViewModelInfo == null)
            return;

        if (ViewModelInfo.ContainsKey(ID))
        {
            // Clear destroys the controllers and resets ViewUpdateFlg before the entry is dropped.
            ViewModelInfo[ID].Clear();
            ViewModelInfo.Remove(ID);
            IDList.Add(ID);
        }
    }

    private void AddValue(HomeInnerViewModelInfo viewinfo)
    {
        // Groups entries by Param. Example: entries with parameters A, B, A give two controllers,
        // and A's controller holds two models. All controllers share the info's Events.
        for (int i = 0; i < viewinfo.MModel.Length; ++i)
        {
            PlayerInfoManager.UIStatusParameter Param = viewinfo.MModel[i].Param;
            if (viewinfo.ValueController.ContainsKey(Param) == false)
                viewinfo.ValueController.Add(Param, new HomeInnerMonstarStatusValueController(Param, this, viewinfo.Events));

            viewinfo.ValueController[Param].AddModel(viewinfo.MModel[i]);
        }
    }

    /// <summary>
    /// 再描画用のメソッド
    /// </summary>
    /// <param name="ID">モデルのIDを指定</param>
    public void ViewReflesh(int ID, int selectUnitMonsterNum,int selectUnitNum = -1, bool GraphicReflesh = true, Handler Finish = null, bool VariableReflesh = false)
    {
        // Stored for this refresh and for later ones; the two-argument overload reuses it.
        SelectUnitMonsterNum = selectUnitMonsterNum;

        // Read fresh from the current screen info on every refresh.
        GlowUpPlusNum = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo().GlowPlusNum;
        if (SelectUnitMonsterNum == -1)
        {
            SelectUnitMonsterNum = 0;
        }

        SetInnerScreenInfo(ID, GraphicReflesh, Finish, selectUnitNum,VariableReflesh);
    }

    /// <summary>
    /// Keeps the previous monster selection and always requests a graphic refresh, with no variable
    /// refresh and a SelectUnitNum of -1.
    /// </summary>
    public void ViewReflesh(int ID, Handler Finish = null)
    {
        if (SelectUnitMonsterNum == -1)
        {
            SelectUnitMonsterNum = 0;
        }

        GlowUpPlusNum = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo().GlowPlusNum;

        // Caches the currently selected unit's monster infos.
        UnitMonsterStatusInfo[] infos = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit();

        NowMonsterUnitInfos = infos;

        SetInnerScreenInfo(ID, true, Finish);
    }

    public void DeleteViewObjectForModel(int ID)
    {
        // Unknown IDs are ignored. After ObjectDelete the controllers stay in the dictionary,
        // unlike after RemoveModel.
        if (ViewModelInfo.ContainsKey(ID))
        {
            Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController> dict = ViewModelInfo[ID].ValueController;
            Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController>.KeyCollection NowKeys = dict.Keys;
            foreach (PlayerInfoManager.UIStatusParameter Key in NowKeys)
            {
                if (dict.ContainsKey(Key))
                {
                    dict[Key].ObjectDelete();
                }
            }
        }
    }

    /// <summary>
    /// Destroys each controller but leaves the dictionary entries in place.
    /// </summary>
    public void DestroyViewModel(int ID)
    {
        if (ViewModelInfo.ContainsKey(ID))
        {
            foreach (HomeInnerMonstarStatusValueController item in ViewModelInfo[ID].ValueController.Values)
            {
                item.Destroy();
            }
        }
    }

    /// <summary>
    /// 情報の更新
    /// </summary>
    /// <param name="ID">モデルのIDを指定</param>
    public void SetInnerScreenInfo(int ID, bool GraphicReflesh, Handler Finish, int SelectUnitNum = -1,bool VariableReflesh = false)
    {
        // For an unknown ID, Finish is never called.
        if (ViewModelInfo.ContainsKey(ID) == false)
            return;

        HomeInnerViewModelInfo Info = ViewModelInfo[ID];

        Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController> ValueController = Info.ValueController;

        List<PlayerInfoManager.UIStatusParameter> StatusParameters = new List<PlayerInfoManager.UIStatusParameter>();

        // A refresh is already running, so this request is deferred instead of run now.
        if (Info.ViewUpdateFlg == true)
        {
            // The first deferred request creates the record and starts the single wait coroutine
            // for this ID; later requests merge into it.
            if (InnerScreenInfoModelDict.ContainsKey(ID) == false)
            {
                InnerScreenInfoModel Model = new InnerScreenInfoModel();
                Model.ID = ID;

                Model.GraphicReflesh = GraphicReflesh;
                Model.VariableReflesh = VariableReflesh;

                if (Finish != null)
                    Model.Finish += Finish;

                Model.SelectUnitNum = SelectUnitNum;

                InnerScreenInfoModelDict.Add(ID, Model);

                StartCoroutine(SetInnerScreenInfoWaitCoroutine(ID));
            }
            else
            {
                // Flags can only be switched on, a SelectUnitNum of -1 keeps the stored value, and
                // Finish handlers add up. Example: a call with (true, 2) followed by one with
                // (false, -1) replays as (true, 2), and both Finish handlers run.
                if (GraphicReflesh == true)
                    InnerScreenInfoModelDict[ID].GraphicReflesh = GraphicReflesh;
                if (VariableReflesh == true)
                    InnerScreenInfoModelDict[ID].VariableReflesh = VariableReflesh;
                if (SelectUnitNum != -1)
                    InnerScreenInfoModelDict[ID].SelectUnitNum = SelectUnitNum;
                if (Finish != null)
                    InnerScreenInfoModelDict[ID].Finish += Finish;
            }
        }
        else
        {
            // Set before any controller starts, so any call made while the controllers update is
            // queued rather than run at once.
            Info.ViewUpdateFlg = true;

            if (VariableReflesh == true)
            {
                AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonInitEvent();
            }

            if (GraphicReflesh == true)
            {
                AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonInitEvent();
            }

            // Walking the enum instead of the dictionary drives the controllers in enum
            // declaration order. StatusParameters records which controllers were started, for the
            // wait.
            System.Array Arrays = System.Enum.GetValues(typeof(PlayerInfoManager.UIStatusParameter));
            foreach (PlayerInfoManager.UIStatusParameter item in Arrays)
            {
                if (ValueController.ContainsKey(item))
                {
                    StatusParameters.Add(item);
                    ValueController[item].SetSelectMonsterNumber(SelectUnitMonsterNum);
                    ValueController[item].SetViewUnitNumber(SelectUnitNum);

                    ValueController[item].ViewUpdate(GraphicReflesh,VariableReflesh);
                }
            }

            StartCoroutine(ViewUpdateWaitCoroutine(ID, StatusParameters.ToArray(), Finish));
        }

    }


    /// <summary>
    /// Polls once per frame until every started controller reports ViewUpdateEnd.
    /// </summary>
    IEnumerator ViewUpdateWaitCoroutine(int ID, PlayerInfoManager.UIStatusParameter[] Params, Handler Finish)
    {
        HomeInnerViewModelInfo Info = ViewModelInfo[ID];
        Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController> ValueController = Info.ValueController;
        while (true)
        {
            bool End = true;
            for (int i = 0; i < Params.Length; i++)
            {
                // A controller that is no longer present counts as finished. If RemoveModel
                // empties the dictionary, the loop ends and Finish still runs.
                if (ValueController.ContainsKey(Params[i]))
                {
                    if (ValueController[Params[i]].ViewUpdateEnd == false)
                    {
                        End = false;
                    }
                }
            }
            if (End == true)
                break;
            yield return 0;
        }
        // Clearing the flag lets a waiting SetInnerScreenInfoWaitCoroutine replay its request on a
        // later frame.
        Info.ViewUpdateFlg = false;
        if (Finish != null)
            Finish();
    }

    /// <summary>
    /// Waits until the running refresh clears ViewUpdateFlg, then removes the merged pending
    /// request from InnerScreenInfoModelDict and replays it. The entry is removed before the
    /// replay, so a call made during the replayed refresh queues a new request instead of merging
    /// into one that has already been read.
    /// </summary>
    IEnumerator SetInnerScreenInfoWaitCoroutine(int ID)
    {
        HomeInnerViewModelInfo Info = ViewModelInfo[ID];
        Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController> ValueController = Info.ValueController;
        // Clear also resets this flag, so removing the model ends the wait. The replay then
        // returns at the unknown-ID check if the ID is not registered by then.
        while (Info.ViewUpdateFlg == true)
        {
            yield return 0;
        }

        InnerScreenInfoModel m = InnerScreenInfoModelDict[ID];
        InnerScreenInfoModelDict.Remove(ID);
        SetInnerScreenInfo(m.ID, m.GraphicReflesh, m.Finish, m.SelectUnitNum,m.VariableReflesh);
    }

    public HomeViewCommandEvent GetViewCommand(int ID)
    {
        // The indexer throws KeyNotFoundException for an unregistered ID.
        return ViewModelInfo[ID].Events;
    }

    /// <summary>
    /// 画面上に表示されているものが変化した場合に呼ぶメソッド
    /// </summary>
    public void ViewModelUpdate(int ID)
    {
        HomeInnerViewModelInfo Info = ViewModelInfo[ID];
        Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController> ValueController = Info.ValueController;

        System.Array Arrays = System.Enum.GetValues(typeof(PlayerInfoManager.UIStatusParameter));
        foreach (PlayerInfoManager.UIStatusParameter item in Arrays)
        {
            if (ValueController.ContainsKey(item))
            {
                ValueController[item].Update();
            }
        }
    }
}

/// <summary>
/// One deferred refresh request; its fields hold the arguments for the SetInnerScreenInfo replay.
/// </summary>
public class InnerScreenInfoModel
{
    public int ID;
    public bool GraphicReflesh;
    public Handler Finish;
    public int SelectUnitNum;
    public bool VariableReflesh;
}

/// <summary>
/// State for one registered ID: its status entries, one controller per parameter, and the
/// refresh-in-progress flag.
/// </summary>
public class HomeInnerViewModelInfo
{
    public HomeViewCommandEvent Events;
    public int ID;
    public HomeInnerUIStatusValueModel[] MModel;
    public HomeFactory.HomeScreenType ThisType;
    public int ThisStateID;
    public Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController> ValueController;
    /// <summary>
    /// True from the start of a refresh until every started controller reports ViewUpdateEnd; Clear
    /// also resets it.
    /// </summary>
    public bool ViewUpdateFlg;

    public HomeInnerViewModelInfo(int id, HomeInnerModel model,HomeFactory.HomeScreenType thisType,int thisStateID)
    {
        ViewUpdateFlg = false;

        ID = id;
        MModel = model.HomeScreenMonsterStatus;
        ThisType = thisType;
        ThisStateID = thisStateID;

        ValueController = new Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController>();

        Events = new HomeViewCommandEvent();
    }

    /// <summary>
    /// Same as the constructor above except for the model type.
    /// </summary>
    public HomeInnerViewModelInfo(int id, HomeInnerModel_View model, HomeFactory.HomeScreenType thisType, int thisStateID)
    {
        ViewUpdateFlg = false;

        ID = id;
        MModel = model.HomeScreenMonsterStatus;
        ThisType = thisType;
        ThisStateID = thisStateID;

        ValueController = new Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController>();

        Events = new HomeViewCommandEvent();
    }

    /// <summary>
    /// Leaves the info with no controllers and no models; RemoveModel drops the entry right after.
    /// </summary>
    public void Clear()
    {
        NowValueControllerClear();
        MModel = null;
    }

    private void NowValueControllerClear()
    {
        if (ValueController != null)
        {
            Dictionary<PlayerInfoManager.UIStatusParameter, HomeInnerMonstarStatusValueController>.KeyCollection keys = ValueController.Keys;
            foreach (PlayerInfoManager.UIStatusParameter Key in keys)
            {
                ValueController[Key].Destroy();
            }
            // Emptied only after the loop, because the dictionary cannot be changed while its keys
            // are being enumerated.
            ValueController.Clear();
        }
        ViewUpdateFlg = false;
    }
}
