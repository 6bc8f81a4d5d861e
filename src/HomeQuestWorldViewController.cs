/*
 * Drives the quest world home screen. ViewUpdate puts QuestManager into the main world with rank
 * checks off, shows only the difficulty panel for the current rank order, and then runs
 * ViewUpdateCoroutine. When GraphicReflesh is true, that coroutine creates the character and ship
 * models once, then loads the current chapter's world graphic and rebuilds the chapter buttons,
 * map and world entries before calling Finish. Every spawned object is tracked in ViewObject so
 * that Destroy can remove it, and MapGraphics holds the map objects that each rebuild replaces.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeQuestWorldViewController : HomeViewControllerBase
{
	private List<HomeQuestWorldViewModel> ViewModels = new List<HomeQuestWorldViewModel>();

	/// <summary>
	/// Holds every object this controller instantiates, both models and map graphics; Destroy
	/// destroys all of them.
	/// </summary>
	private List<GameObject> ViewObject = new List<GameObject>();

	/// <summary>
	/// Handle to the running world rebuild. It is stopped before a new rebuild starts so two
	/// rebuilds never interleave, and its own Finish callback sets it back to null.
	/// </summary>
	private Coroutine CreateCoroutineData;

	/// <summary>
	/// Holds the map graphics from the last rebuild. They are also in ViewObject, and the next
	/// rebuild removes and destroys them so each anchor keeps one map.
	/// </summary>
	private List<GameObject> MapGraphics = new List<GameObject>();

	/// <summary>
	/// Info component of the most recently created character model; it stays null until
	/// CreateModelCoroutine has created one.
	/// </summary>
	private YORIHIMEInfoModel YorihimeInfo;

	/// <summary>
	/// Set once the models exist so later refreshes do not create duplicates; Destroy resets it so
	/// the next refresh creates them again.
	/// </summary>
	private bool ModelCreteFlg = false;

	public HomeQuestWorldViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
	}

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeQuestWorldViewModel item = m.ValueObject.GetComponent<HomeQuestWorldViewModel>();
		ViewModels.Add(item);
	}

	public override void Destroy()
	{
		base.Destroy();
		for (int i = 0; i < ViewObject.Count; i++)
		{
			UnityEngine.Object.Destroy(ViewObject[i]);
		}
		ViewObject.Clear();
		// Clearing without destroying is enough here, because each map graphic was also in
		// ViewObject and was destroyed by the loop above.
		MapGraphics.Clear();
		ModelCreteFlg = false;
	}

	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Main);
		AbstractManager<QuestManager>.GetInstance().SetNowStageRankCheck(false);
		AbstractManager<QuestManager>.GetInstance().SetNowAreaRankCheck(false);
		// The base refresh gets null, so the caller's Finish is reserved for the end of
		// ViewUpdateCoroutine.
		base.ViewUpdate(GraphicReflesh, null);
		for (int i = 0; i < ViewModels.Count; i++)
		{
			// The rank order picks the panel by index. For example, with order 1 and three panels,
			// panel 1 is shown with the rank name and panels 0 and 2 are hidden. An order outside
			// the panel range hides them all.
			int nowRankOrder = AbstractManager<QuestManager>.GetInstance().GetNowRankOrder();
			for (int j = 0; j < ViewModels[i].Panels.Length; j++)
			{
				DifficultPanels difficultPanels = ViewModels[i].Panels[j];
				if (nowRankOrder == j)
				{
					difficultPanels.ThisObj.SetActive(true);
					for (int k = 0; k < difficultPanels.Text.Length; k++)
					{
						difficultPanels.Text[k].text = AbstractManager<QuestManager>.GetInstance().GetNowRankName();
					}
				}
				else
				{
					difficultPanels.ThisObj.SetActive(false);
				}
			}
		}
		// Replays the intro trigger on a model that already exists. On the first refresh
		// YorihimeInfo is still null, and the trigger is set when the model is created instead.
		// The rod animator is optional.
		if (GraphicReflesh && YorihimeInfo != null)
		{
			YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeInfo.YorihimeModel.AnimationTriggerName[YorihimeInfo.YorihimeModel.HomeQuestInitTriggerNum]);
			if (YorihimeInfo.RodAnima != null)
			{
				YorihimeInfo.RodAnima.SetTrigger(YorihimeInfo.YorihimeModel.AnimationTriggerName[YorihimeInfo.YorihimeModel.HomeQuestInitTriggerNum]);
			}
		}
		// When GraphicReflesh is false, the coroutine reaches Finish without yielding, so Finish
		// runs before StartCoroutine returns.
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
	}

	private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
	{
		if (GraphicReflesh)
		{
			// The callback clears the flag and the coroutine polls it once per frame; the same
			// wait pattern is used for every asynchronous step below.
			bool loop = true;
			CoroutineObject.StartCoroutine(CreateModelCoroutine(delegate
			{
				loop = false;
			}));
			while (loop)
			{
				yield return 0;
			}
			// Stops any earlier world rebuild so its map graphics cannot be added after this
			// one's.
			if (CreateCoroutineData != null)
			{
				CoroutineObject.StopCoroutine(CreateCoroutineData);
			}
			loop = true;
			// All chapter data is read once for NowChapter and passed in as snapshots to the
			// rebuild.
			int NowChapter = AbstractManager<QuestManager>.GetInstance().NowChapterID;
			CreateCoroutineData = CoroutineObject.StartCoroutine(WorldObjectCreateCoroutine(AbstractManager<QuestManager>.GetInstance().MaxChapterCount, NowChapter, AbstractManager<QuestManager>.GetInstance().GetChapterName(NowChapter), AbstractManager<QuestManager>.GetInstance().GetWorldNames(NowChapter), AbstractManager<QuestManager>.GetInstance().GetWorldOpen(NowChapter), AbstractManager<QuestManager>.GetInstance().GetWorldClearType(NowChapter), delegate
			{
				CreateCoroutineData = null;
				loop = false;
			}));
			while (loop)
			{
				yield return 0;
			}
		}
		Finish();
	}

	private IEnumerator CreateModelCoroutine(Handler Finish)
	{
		// When the models already exist, nothing is created but Finish is still called.
		if (!ModelCreteFlg)
		{
			for (int i = 0; i < ViewModels.Count; i++)
			{
				HomeQuestWorldViewModel model = ViewModels[i];
				// Models are created one at a time, each waiting for the factory callback before
				// the next request.
				bool loop = true;
				AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.YORIHIME, delegate(GameObject a)
				{
					ViewObject.Add(a);
					YorihimeInfo = a.GetComponent<YORIHIMEInfoModel>();
					// Parents the model to the anchor and resets the local transform, so it sits
					// at the anchor's origin at unit scale.
					a.transform.parent = model.YorihimeAnchor.transform;
					a.transform.localPosition = Vector3.zero;
					a.transform.localScale = Vector3.one;
					a.transform.localRotation = Quaternion.Euler(Vector3.zero);
					YorihimeInfo.YorihimeAnima.SetTrigger(YorihimeInfo.YorihimeModel.AnimationTriggerName[YorihimeInfo.YorihimeModel.HomeQuestInitTriggerNum]);
					if (YorihimeInfo.RodAnima != null)
					{
						YorihimeInfo.RodAnima.SetTrigger(YorihimeInfo.YorihimeModel.AnimationTriggerName[YorihimeInfo.YorihimeModel.HomeQuestInitTriggerNum]);
					}
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
				loop = true;
				AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.Ship, delegate(GameObject a)
				{
					ViewObject.Add(a);
					a.transform.parent = model.ShipAnchor.transform;
					a.transform.localPosition = Vector3.zero;
					a.transform.localScale = Vector3.one;
					a.transform.localRotation = Quaternion.Euler(Vector3.zero);
					loop = false;
				});
				while (loop)
				{
					yield return 0;
				}
			}
			ModelCreteFlg = true;
		}
		Finish();
	}

	private IEnumerator WorldObjectCreateCoroutine(int MaxChapter, int ChapterNumber, string ChapterName, string[] WorldNames, bool[] Close, QuestManager.WorldClearType[] ClearType, Handler Finish)
	{
		bool LoadLoop = true;
		// The world graphic must finish loading before CreateChapterGraphic is called below.
		AbstractManager<HomeFactory>.GetInstance().LoadWorldGraphic(ChapterNumber, delegate
		{
			LoadLoop = false;
		});
		while (LoadLoop)
		{
			yield return 0;
		}
		// Removes the previous maps from ViewObject before destroying them, so Destroy does not
		// touch them again.
		for (int g = 0; g < MapGraphics.Count; g++)
		{
			ViewObject.Remove(MapGraphics[g]);
			UnityEngine.Object.Destroy(MapGraphics[g]);
		}
		MapGraphics.Clear();
		for (int i = 0; i < ViewModels.Count; i++)
		{
			HomeWorldInfoModel Info = ViewModels[i].WorldModel;
			// Button k stands for chapter k+1. With MaxChapter 3 and ChapterNumber 2, buttons 0
			// and 2 show Off, button 1 shows On, and buttons 3 and up are hidden.
			for (int k = 0; k < Info.Buttons.Length; k++)
			{
				if (k + 1 > MaxChapter)
				{
					Info.Buttons[k].ButtonRoot.SetActive(false);
					continue;
				}
				Info.Buttons[k].OnButton.SetActive(ChapterNumber == k + 1);
				Info.Buttons[k].OffButton.SetActive(ChapterNumber != k + 1);
			}
			GameObject MapGraphic = null;
			// This can return null, in which case no map is added for this view model.
			MapGraphic = AbstractManager<HomeFactory>.GetInstance().CreateChapterGraphic(HomeFactory.ChapterGraphicType.ChapterMap);
			if (MapGraphic != null)
			{
				MapGraphic.transform.parent = Info.WorldMapAnchor.transform;
				MapGraphic.transform.localPosition = Vector3.zero;
				MapGraphic.transform.localScale = Vector3.one;
				MapGraphic.ChangeLayer(Info.WorldMapAnchor.layer);
				ViewObject.Add(MapGraphic);
				MapGraphics.Add(MapGraphic);
			}
			for (int l = 0; l < Info.Chapter.Length; l++)
			{
				if (Info.Chapter[l] != null)
				{
					// Shows the chapter number followed by a fixed suffix.
					Info.Chapter[l].text = ChapterNumber + "章";
				}
			}
			for (int l = 0; l < Info.Chapter.Length; l++)
			{
				Info.ChapterName[l].text = ChapterName;
			}
			// count is the next free mini-map slot. Worlds are walked from last to first, and a
			// world whose flag is false hides the current slot without advancing it, so a later
			// shown world reuses that slot. With flags [true,false,true], world 2 takes slot 0,
			// world 1 hides slot 1, and world 0 fills slot 1 again.
			int count = 0;
			for (int num = WorldNames.Length - 1; num >= 0; num--)
			{
				HomeWorldMapSelectInfoModel homeWorldMapSelectInfoModel = Info.WorldMap_mini[count];
				if (num < WorldNames.Length)
				{
					if (Close[num])
					{
						if (homeWorldMapSelectInfoModel.Root != null)
						{
							homeWorldMapSelectInfoModel.Root.SetActive(true);
						}
						for (int m = 0; m < homeWorldMapSelectInfoModel.WorldName.Length; m++)
						{
							if (homeWorldMapSelectInfoModel.WorldName[m] != null)
							{
								homeWorldMapSelectInfoModel.WorldName[m].text = WorldNames[num];
							}
						}
						// All three badges are cleared first, then at most one is turned on by
						// clear type; any other type shows no badge.
						homeWorldMapSelectInfoModel.NewObject.SetActive(false);
						homeWorldMapSelectInfoModel.ClearObject.SetActive(false);
						homeWorldMapSelectInfoModel.AllClearObject.SetActive(false);
						if (ClearType[num] == QuestManager.WorldClearType.New)
						{
							homeWorldMapSelectInfoModel.NewObject.SetActive(true);
						}
						else if (ClearType[num] == QuestManager.WorldClearType.Clear)
						{
							homeWorldMapSelectInfoModel.ClearObject.SetActive(true);
						}
						else if (ClearType[num] == QuestManager.WorldClearType.AllClear)
						{
							homeWorldMapSelectInfoModel.AllClearObject.SetActive(true);
						}
						count++;
					}
					else
					{
						homeWorldMapSelectInfoModel.Root.SetActive(false);
					}
				}
				else
				{
					homeWorldMapSelectInfoModel.Root.SetActive(false);
				}
			}
			// Hides every slot after the ones filled above.
			for (int num = count; num < Info.WorldMap_mini.Length; num++)
			{
				Info.WorldMap_mini[num].Root.SetActive(false);
			}
		}
		Finish();
	}
}
