/*
 * Builds and refreshes a board of unit slots. On the first build, each anchor gets a root object
 * holding a monster frame, a unit sale parts panel and an empty thumbnail sprite, and the root
 * itself receives a tk2dButton and BoxCollider. CreateObjectThumbnail loads or swaps the thumbnail
 * for each active, bound position and points tap and hold at BoxID[i]. ObjectViewRefresh composes
 * a DisplayItems record per slot from PartsType, the monster status and the current box sort, then
 * passes it to DisplayHomeUnitBoxPartsModelIcon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ホーム内の可変盤面モデルを制御する(拡張機能付き；売却詳細用)
/// </summary>
public class HomeVariableTeam2Controller : HomeVariableUnitSubIconsControllerBase
{
	public HomeVariableTeam2Controller(HomeVariableModel m, MonoBehaviour CoroutineObj) 
		: base(m, CoroutineObj)
	{}

	/// <summary>
	/// Requests the frame and the parts for each anchor together and yields frame by frame until
	/// both callbacks answer; the frame's second callback also clears its flag.
	/// </summary>
	protected override IEnumerator InitCreateCoroutine(Handler Finish) 
	{
		//リストのクリア
		ViewObject.Clear();
		
		GameObject monster_Flame = null;
		GameObject unitBoxParts = null;
		GameObject ViewObj = null;
		
		bool loop1 = false;
		bool loop2 = false;

		HomeUnitBoxPartsModel PartsModel = null;
		PlayerUnitAttackFrameModel MonsterFrameModel = null;

		for(int i = 0; i < AnchorList.Count; ++i)
		{
			//モンスター枠
			loop1 = true;
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
				delegate(GameObject obj)
			{
				monster_Flame = obj;
				loop1 = false;
			},
				delegate()
			{
				loop1 = false;
			});

			//パーツ
			loop2 = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(
				HomePartsPfefabsModel.PartsName.UnitSaleParts,
				delegate(GameObject obj)
			{
				unitBoxParts = obj;
				loop2 = false;
			}
			);
			
			while (loop1 || loop2)
			{
				yield return 0;
			}
			
			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;

			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			// Here the thumbnail sits directly under the root rather than inside the frame.
			ThumbObject.transform.parent = ViewObj.transform;

			if(unitBoxParts != null)
			{
                unitBoxParts.ChangeLayer(AnchorList[i].layer);
				unitBoxParts.transform.parent = ViewObj.transform;
				unitBoxParts.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				unitBoxParts.transform.localScale = Vector3.one;
				PartsModel = unitBoxParts.GetComponent<HomeUnitBoxPartsModel>();
			}

			//モンスター枠
			if(monster_Flame != null)
			{
                monster_Flame.ChangeLayer(AnchorList[i].layer);
				monster_Flame.transform.parent = ViewObj.transform;
				monster_Flame.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				monster_Flame.transform.localScale = Vector3.one;
				MonsterFrameModel = monster_Flame.GetComponent<PlayerUnitAttackFrameModel>();
                // The frame's own button and collider are off; the button added to the root below
                // is the one tied to the transition model.
                monster_Flame.GetComponent<tk2dButton>().enabled = false;
                monster_Flame.GetComponent<BoxCollider>().enabled = false;
			}
			
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);

			// Appended in anchor order, so ViewObject[k] is the slot built for AnchorList[k].
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].UnitBoxParts = PartsModel;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

            // The button starts disabled; CreateObjectThumbnail enables it once the slot shows a
            // unit that has a graphic.
            tk2dButton Button = ViewObj.AddComponent<tk2dButton>();
            BoxCollider col = ViewObj.AddComponent<BoxCollider>();
            Button.enabled = false;

			// A tap runs unit detail and a hold runs monster detail; both arguments stay null
			// until CreateObjectThumbnail sets them to the box ID.
			HomeInnerTransitionModel tModel = new HomeInnerTransitionModel();
			tModel.Button = Button;
			tModel.DownStateID = 0;
			tModel.DownType = HomeFactory.HomeScreenType.none;
			tModel.DownButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailUnit;
			tModel.DownButtonSpecialArguments = null;
			tModel.DownSoundID = (int)TouchSoundID.ID.VALID;
			tModel.HoldStateID = 0;
			tModel.HoldType = HomeFactory.HomeScreenType.none;
			tModel.HoldButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailMonster;
			tModel.HoldButtonSpecialArguments = null;
			tModel.HoldSoundID = (int)TouchSoundID.ID.VALID;
			ViewObject[ViewObject.Count - 1].TransModel.Add(tModel);
		}
		Finish();
		yield break;
	}

	/// <summary>
	/// For each active position i, reads MonsterStatusList[i].MonsterGraphicID. NONE leaves the
	/// slot untouched; otherwise a load is started, a finished thumbnail is moved to the slot, or a
	/// dummy sprite is shown while a load runs with a pending move.
	/// </summary>
	protected override void CreateObjectThumbnail()
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if(AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				int gID = MonsterStatusList[i].MonsterGraphicID;
				VariableObjectStatus thumbStatus = ViewObject[anchorID];
				
				if (gID != (int)ItemGraphicIdMasterID.ID.NONE)
				{
					if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
					{
						AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(
							ThumbnailLoadCoroutine(
							AnchorPositionList[i],
							gID)
							));
					}
					else if(AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
					{
						// The move happens only when the slot has a thumbnail object. SetThumbID
						// tracks which position last filled the slot: if it was 2 and is now 5,
						// position 2 is finished first.
						if(thumbStatus.ThumbObject != null)
						{
							AnchorPositionList[i].AnchorChenge(thumbStatus.ThumbObject.GetComponent<tk2dSprite>());
							
							//変更前のものが違うIDだったらサムネイルのアクティブを更新する
							if(thumbStatus.SetThumbID != i && thumbStatus.SetThumbID != -1)
							{
								AnchorPositionList[thumbStatus.SetThumbID].ChengeAnchorFinish();
							}
							thumbStatus.SetThumbID = i;
						}
					}
					//ダミー
					else if(AnchorPositionList[i].ChengeAnchorFlg && thumbStatus.ThumbObject != null)
					{
						tk2dSprite thumb = thumbStatus.ThumbObject.GetComponent<tk2dSprite>();
						MonsterThumbnailGraphicModel modelData = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
						thumb.SetSprite(modelData.Collection, modelData.ThumbnailGraphicName);
					}

					thumbStatus.VariableObject.GetComponent<tk2dButton>().enabled = true;

					HomeInnerTransitionModel tModel = thumbStatus.TransModel[0];
					// Tap and hold both carry BoxID[i], the entry at the same position index as
					// MonsterStatusList.
					tModel.DownButtonSpecialArguments = new int[]{ BoxID[i] };
					tModel.HoldButtonSpecialArguments = new int[] { BoxID[i] };
				}
			}
		}
	}

	/// <summary>
	/// Fills one DisplayItems record per active, bound position and passes it on for display. Flags
	/// are combined with OR, so each condition adds bits without removing any.
	/// </summary>
	protected override void ObjectViewRefresh()
	{
        BoxManager boxManager = AbstractManager<BoxManager>.GetInstance();

		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				AnchorInfo Anc = AnchorPositionList[i];
				
				int anchorID = AnchorPositionList[i].AnchorID;
				
				if (anchorID != -1)
				{
					DisplayItems di;
					// Starts from a cleared record, so every flag and string set below adds to an
					// empty state.
					ClearDisplayItems(out di);
					
					di.AnchorID = anchorID;
					di.MonsterStatus = MonsterStatusList[i];
					di.MonsterListIndex = i;
					
					//ユニットタイプ
					if((PartsType[i] & 2) == 2)
					{
						di.DisplayFlag |= 1;
						di.DisplayFlag |= 2;
						di.DisplayFlag |= 512;
					}

					if((PartsType[i] & 256) == 256)
					{
						di.DisplayFlag |= 1;
						di.DisplayFlag |= 4;
						di.DisplayFlag |= 512;
					}

					//お気に入り
					if(MonsterStatusList[i].IsFavorite)
					{
						di.DisplayFlag |= 8192;
					}
					
					//進化可能アイコン
					if(MonsterStatusList[i].baseStatus.EvolutionUnitMasterID != 0
						&& MonsterStatusList[i].CheckEvolution())
					{
						di.DisplayFlag |= 65536;
					}
					
					//LvMAX
					if((PartsType[i] & 64) == 64)
					{
						di.DisplayFlag |= 524288;
					}					
					
					//ソートでアイコン生成は変更
					if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Favorite)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetMonsterLevelString(ref di, MonsterStatusList[i]);
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodCase)
					{
						di.DisplayFlag |= 16384;
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GetOrder)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetMonsterLevelString(ref di, MonsterStatusList[i]);
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Level)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetMonsterLevelString(ref di, MonsterStatusList[i]);
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Attribute)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetMonsterLevelString(ref di, MonsterStatusList[i]);
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Type)
					{
						di.DisplayFlag |= 262144;
						// Tribe1 is shifted down by one for the lookup: Tribe1 1 reads
						// TribeIconNames[0].
						di.IconName = AbstractManager<MonsterDefineManager>.GetInstance().TribeIconNames[MonsterStatusList[i].baseStatus.Tribe1 - 1];
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Style)
					{
						di.DisplayFlag |= 262144;
						// AttackType indexes its array directly, without the offset applied to
						// Tribe1.
						di.IconName = AbstractManager<MonsterDefineManager>.GetInstance().AttackTypeIconNames[MonsterStatusList[i].baseStatus.AttackType];
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.TotalPlus)
					{
						di.DisplayFlag |= 32768;
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.HP)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetDisplayItemsString(ref di, MonsterStatusList[i].NowAllHP().ToString());
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.ATK)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetDisplayItemsString(ref di, MonsterStatusList[i].NowAllATK().ToString());
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.REC)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetDisplayItemsString(ref di, MonsterStatusList[i].NowAllREC().ToString());
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Soul)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetDisplayItemsString(ref di, MonsterStatusList[i].NowBOMBPOW().ToString());
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodPowerLevel)
					{
						di.DisplayFlag |= 131072;
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.AbilityCount)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetDisplayItemsString(ref di, MonsterStatusList[i].PassiveSkillCount().ToString());
					}
					else if (boxManager.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Cost)
					{
						di.DisplayFlag |= 1024;
						di.DisplayFlag |= 2048;
						SetDisplayItemsString(ref di, MonsterStatusList[i].baseStatus.Cost.ToString());
					}
					DisplayHomeUnitBoxPartsModelIcon(di);
				}
			}
		}
	}

}
