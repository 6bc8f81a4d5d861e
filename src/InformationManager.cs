/*
 * Fetches notice masters from the server and sorts them into three tab lists of news entries for
 * display. GetInformationFromServer runs a coroutine that calls the API and loops through the
 * error dialog until the request succeeds or the player stops. It then passes the received masters
 * to Initialize, which rebuilds the per-tab lists, and invokes the callback. UI code reads the
 * lists and a per-tab new-item flag from here, and keeps the selected index, the current tab and a
 * list of banner URLs here as shared state. NewsListComparer orders entries newest first.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class InformationManager : AbstractManager<InformationManager>
{
    /// <summary>
    /// Whole days since publishing below which an entry counts as new; with 1, an entry qualifies
    /// only while it is less than 24 hours old.
    /// </summary>
    private const int LatestNewsDay = 1;
    public enum InformationType
    {
        None = 0,
        Notice = 1,     //お知らせ
        Event = 2,      //イベント
        Bug = 3,        //不具合
        Maintenance = 4,//メンテナンス
    }

	/// <summary>
	/// Set only by Initialize and null until then, so members that read its Length need Initialize
	/// to have run first.
	/// </summary>
	private InformationMasters[] mInfoMastars;
    public InformationMasters[] Informations { get{ return mInfoMastars; } }

    private readonly string[] InformationTypeTexts = new string[]
    {
        string.Empty,
        "お知らせ",//お知らせ
        "イベント",//イベント
        "重要",//不具合
        "お詫び",//メンテナンス
    };

    
	private int selectIndex;
	public int SelectIndex
	{
		get{ return selectIndex; }
	}
    
    public List<string> InformationURLList { get; private set; }
    public enum ViewInfoTab
    {
        None = -1,
        Notice = 0 ,
        Maintenance = 1 ,
        Bug         = 2 ,
    }

    public ViewInfoTab NowViewTab { get; private set; }

    /// <summary>
    /// One list per tab, rebuilt from scratch on every Initialize; each list keeps master order,
    /// not date order.
    /// </summary>
    private Dictionary<ViewInfoTab, List<NewsModelInfo>> NewsDictionary;

    private void Awake()
    {
        // The view starts on the Notice tab until SetViewTab changes it.
        NowViewTab = ViewInfoTab.Notice;
    }

	public void Initialize(InformationMasters[] masters)
	{
		mInfoMastars = masters;

        NewsDictionary = new Dictionary<ViewInfoTab, List<NewsModelInfo>>();
        NewsDictionary.Add(ViewInfoTab.Notice, new List<NewsModelInfo>());
        NewsDictionary.Add(ViewInfoTab.Maintenance, new List<NewsModelInfo>());
        NewsDictionary.Add(ViewInfoTab.Bug, new List<NewsModelInfo>());

        for (int i = 0; i < mInfoMastars.Length; i++)
        {
            NewsModelInfo info = new NewsModelInfo();
            info.Index = i;
            info.InfoType = (InformationType)mInfoMastars[i].Type;
            info.NewsTitle = mInfoMastars[i].Title;
            var dateCulture = new CultureInfo("ja-JP");
            // DateTime.Parse reads the server string with the current culture; the ja-JP culture
            // is used only to format the display text, where ddd gives the abbreviated Japanese
            // weekday.
            DateTime UpdateDate = DateTime.Parse(mInfoMastars[i].PublishDatetime);
            info.UpdateDateTime = UpdateDate;
            info.UpdateDate = UpdateDate.ToString("yyyy年M月d日(ddd)" , dateCulture );

            // Age is measured against server time. TimeSpan.Days truncates toward zero, so an
            // entry 23 hours old gives 0 and is new, while 25 hours gives 1 and is not. A publish
            // time ahead of the server clock gives zero or less and is also flagged new.
            DateTime nowTime = AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime;
            TimeSpan newsToNowDate = nowTime - UpdateDate;
            info.latestNews = newsToNowDate.Days < LatestNewsDay;
            info.BannerName = mInfoMastars[i].FileNameListPage;

            ViewInfoTab type;
            // Notice and Event share the Notice tab, and any type value outside the enum also
            // lands there, so each master goes into exactly one tab.
            switch (info.InfoType)
            { 
                case InformationType.Notice:
                case InformationType.Event:
                    type = ViewInfoTab.Notice;
                    break;
                case InformationType.Maintenance:
                    type = ViewInfoTab.Maintenance;
                    break;
                case InformationType.Bug:
                    type = ViewInfoTab.Bug;
                    break;
                default:
                    type = ViewInfoTab.Notice;
                    break;

            }

            NewsDictionary[type].Add(info);
        }
	}

	public void GetInformationFromServer(Handler Finish)
	{
		StartCoroutine(GetInformationFromServerCoroutine(Finish));
	}
	private IEnumerator GetInformationFromServerCoroutine(Handler Finish)
	{
		int error = 0;
		bool loop = true;
		
		InfoGetInformationListPost post = new InfoGetInformationListPost();
		InfoGetInformationListReceived received = null;
		
		// Each pass resets both flags before sending, because the previous attempt's callback left
		// them set. The coroutine then yields once per frame until either callback clears loop.
		while (true)
		{
			error = 0;
			loop = true;
			
			AbstractManager<APIManager>.GetInstance().InfoGetInformationList(
				receive =>
				{
					received = receive;
					loop = false;
				},
				x =>
				{
					error = x;
					loop = false;
				},
				post
				);
			
			while (loop) { yield return 0; }
			
			if (error != 0)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				
				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate(ErrorExecute x)
				{
					retry = x;
					e_loop = false;
				});
				
				while (e_loop) { yield return 0; }
				
				// BackToTitle ends the coroutine without calling Finish. None stops retrying and
				// falls through with received still null, so Finish runs without Initialize. Any
				// other choice shows the connecting message and sends the request again.
				if (retry == ErrorExecute.BackToTitle)
					yield break;
				else if (retry == ErrorExecute.None)
					break;
				else
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			}
			else
			{
				break;
			}
		}
		
		if (received != null)
		{
			Initialize(received.InformationMaster);
		}
		
		Finish.Invoke();		
	}

    public string GetInformationTypeText(InformationType type)
    {
        return GetInformationTypeText((int)type);
    }

    public string GetInformationTypeText(int type)
    {
        return string.Empty;
    }

	/// <summary>
	/// Returns null for an index at or past the end of the array.
	/// </summary>
	public InformationMasters GetInformationMaster(int idx)
	{
		InformationMasters value = null;
		
		if(mInfoMastars.Length > idx)
		{
			value = mInfoMastars[idx];
		}
		
		return value;
	}

	/// <summary>
	/// Linear search by master Id. It returns the first match's array position, or -1 and false
	/// when nothing matches.
	/// </summary>
	public bool ExistInformation(int mastersId, out int index)
	{
		for (int i = 0; i < mInfoMastars.Length; i++)
		{
			if (mInfoMastars[i].Id == mastersId)
			{
				index = i;
				return true;
			}
		}
		
		index = -1;
		return false;
	}

	public void SetInformationIndex(int idx)
	{
		selectIndex = idx;
	}

    /// <summary>
    /// Must run before AddInformationBannerURL, because the list starts out null; later calls empty
    /// the existing list instead of replacing it.
    /// </summary>
    public void ClearURLList()
    {
        if (InformationURLList == null)
            InformationURLList = new List<string>();
        else
            InformationURLList.Clear();
    }
    public void AddInformationBannerURL(string url)
    {
        InformationURLList.Add(url);
    }

    public void SetViewTab(ViewInfoTab tab)
    {
        NowViewTab = tab;
    }

    /// <summary>
    /// Returns the stored list itself, so a caller that sorts or edits it changes what later calls
    /// see. Before Initialize, a new empty list is returned.
    /// </summary>
    public List<NewsModelInfo> GetNewsModelInfoList(ViewInfoTab select_tab)
    {
        if (NewsDictionary != null && NewsDictionary.ContainsKey(select_tab))
        {
            return NewsDictionary[select_tab];
        }

        return new List<NewsModelInfo>();
    }

    /// <summary>
    /// True when any entry in the tab was flagged new by Initialize; false for a tab with no list
    /// or before Initialize.
    /// </summary>
    public bool GetLatestNewsFlag(ViewInfoTab tab)
    {
        if (NewsDictionary != null && NewsDictionary.ContainsKey(tab))
        {
            NewsModelInfo[] newsModel = NewsDictionary[tab].ToArray();
            for (int i = 0; i < newsModel.Length;i++ )
            {
                if (newsModel[i].latestNews)
                    return true;
            }
        }

        return false;
    }

}

public class InformationImageObject
{
	public void SetUrl(string img_name, string link_url, BannerFactory.BannerType type)
    {
        ImageName = img_name;
        Link_Url = link_url;
        Type = type;
    }

    /// <summary>
    /// A non-null object is activated, and its sprite component and current local scale are cached.
    /// Passing null clears the object and sprite but leaves the last Scale in place.
    /// </summary>
    public void SetObject(GameObject obj)
    {
		if(obj != null)
		{
			obj.SetActive(true);
			Object = obj;
			Sprite = obj.GetComponent<tk2dBaseSprite>();
			Scale = obj.transform.localScale;
		}
		else
		{
	        Object = null;
	        Sprite = null;
		}
    }

	public string ImageName { get; private set; }
    public string Link_Url { get; private set; }
	
    public tk2dBaseSprite Sprite { get; private set; }
	public GameObject Object { get; private set; }
	public Vector3 Scale { get; private set; }
	public BannerFactory.BannerType Type { get; private set; }
}

public class NewsModelInfo
{
    public int Index;
    public InformationManager.InformationType InfoType;
    public string NewsTitle;
    public string UpdateDate;
    public string BannerName;
    public DateTime UpdateDateTime;
    public bool latestNews;
}

public class NewsListComparer : IComparer<NewsModelInfo>
{
    /// <summary>
    /// Sorts by UpdateDateTime descending: a later x returns -1 so it comes first, and equal times
    /// compare as 0.
    /// </summary>
    public int Compare(NewsModelInfo x, NewsModelInfo y)
    {
        return CompareToUpdateDateTime(x, y);
    }

    private int CompareToUpdateDateTime(NewsModelInfo x, NewsModelInfo y)
    {
        // 降順ソート
        if (x.UpdateDateTime > y.UpdateDateTime)
        {
            return -1;
        }
        if (x.UpdateDateTime < y.UpdateDateTime)
        {
            return 1;
        }

        return 0;
    }
}
