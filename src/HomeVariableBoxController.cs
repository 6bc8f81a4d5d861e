/*
 * Builds and refreshes the per-slot views of the home screen's unit box. InitCreateCoroutine goes
 * through AnchorList, waits on two factory loads for each anchor, and builds a root object holding
 * a thumbnail sprite, a unit frame and a parts model. For each anchor it appends one ViewObject
 * entry with a tap/hold transition model, then calls Finish. ObjectViewRefresh walks
 * AnchorPositionList and, for each active anchor that has an ID, fills a DisplayItems value from
 * the same-index entries of SaleNum, PartsType and MonsterStatusList. It sets display bits from
 * unit flags, sale mode and the box's current sort, then passes the value to
 * DisplayHomeUnitBoxPartsModelIcon.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeVariableBoxController : HomeVariableUnitSubIconsControllerBase
{
  public HomeVariableBoxController(HomeVariableModel m, MonoBehaviour CoroutineObj)
      : base(m, CoroutineObj) { }

  /// <summary>
  /// Because of the wait loop each slot can span several frames, and Finish is invoked only after
  /// every anchor has an entry, so ViewObject is complete only once Finish runs.
  /// </summary>
  protected override IEnumerator InitCreateCoroutine(Handler Finish)
  {
    // Emptied first so that ViewObject entry k always belongs to AnchorList[k], one entry being
    // appended per loop pass.
    ViewObject.Clear();

    // These locals are declared outside the loop, so a slot whose parts fail to load
    // reuses the object and model from the previous slot.
    GameObject RarityObj = null;
    GameObject Obj = null;
    GameObject ViewObj = null;

    bool Rarity_Loop = false;
    bool Loop = false;

    //ローカル用変数
    HomeUnitBoxPartsModel PartsModel = null;
    PlayerUnitAttackFrameModel MonsterFrameModel = null;

    for (int i = 0; i < AnchorList.Count; i++)
    {
      Loop = true;
      // Obj and MonsterFrameModel are reset for every slot, so after a failed frame load the frame
      // block below is skipped and the entry stores a null MonsterFrameModel.
      Obj = null;
      MonsterFrameModel = null;

      // Each slot waits on two asynchronous loads; the failure callback also clears Loop, so a
      // frame that fails to load leaves Obj null instead of stalling the coroutine.
      AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, (b) =>
      {
        Obj = b;
        Loop = false;
      },
      () =>
      {
        Loop = false;
      });

      // Raised before the request so that a callback which fires at once is not overwritten
      // afterwards; Loop is likewise raised before its request.
      Rarity_Loop = true;

      AbstractManager<HomeFactory>.GetInstance()
          .CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, (b) =>
      {
        RarityObj = b;
        Rarity_Loop = false;
      });

      while (Loop == true || Rarity_Loop == true) yield return 0;

      //オブジェクトの大元
      ViewObj = new GameObject();

      //エフェクト用のオブジェクト
      GameObject ThumbObject = new GameObject();
      // Placeholder sprite; it stays a child of ViewObj unless a frame loaded, in which case it is
      // moved under the frame's MonsterAnchor.
      ThumbObject.AddComponent<tk2dSprite>();
      ThumbObject.transform.parent = ViewObj.transform;

      ViewObj.transform.localPosition = Vector3.zero;

      //モンスターのレアリティステータスを表示する用のパーツ
      if (RarityObj != null)
      {
        // The local position and scale are reset after reparenting, so the part sits centred on
        // ViewObj at unit scale whatever transform the factory gave it.
        RarityObj.ChangeLayer(AnchorList[i].layer);
        RarityObj.transform.parent = ViewObj.transform;
        RarityObj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        RarityObj.transform.localScale = Vector3.one;

        PartsModel = RarityObj.GetComponent<HomeUnitBoxPartsModel>();
      }

      //モンスターのSSを表示する為のオブジェクト
      if (Obj != null)
      {
        Obj.ChangeLayer(AnchorList[i].layer);
        Obj.transform.parent = ViewObj.transform;
        Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        Obj.transform.localScale = Vector3.one;

        MonsterFrameModel = Obj.GetComponent<PlayerUnitAttackFrameModel>();
        ThumbObject.transform.parent = MonsterFrameModel.MonsterAnchor.transform;

        // The frame's own button and collider are switched off; the slot's input model is built on
        // the button added to ViewObj further down.
        Obj.GetComponent<tk2dButton>().enabled = false;
        Obj.GetComponent<BoxCollider>().enabled = false;
      }

      // ViewObj is attached to the anchor only after its children are in place, and is then reset
      // to zero offset and unit scale under it.
      ViewObj.transform.parent = AnchorList[i].transform;
      ViewObj.transform.localScale = Vector3.one;
      ViewObj.transform.localPosition = Vector3.zero;
      ViewObj.ChangeLayer(AnchorList[i].layer);

      ViewObject.Add(new VariableObjectStatus());
      ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
      ViewObject[ViewObject.Count - 1].UnitBoxParts = PartsModel;
      ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterFrameModel;
      ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

      // The slot's button is created disabled together with a BoxCollider; nothing in this method
      // enables it.
      tk2dButton Button = ViewObj.AddComponent<tk2dButton>();
      ViewObj.AddComponent<BoxCollider>();
      Button.enabled = false;

      // Tap issues special command 15 and hold issues speDetailUnit, both with sound 2, state 0
      // and no screen type; the model goes on the entry just appended.
      HomeInnerTransitionModel model = new HomeInnerTransitionModel();
      model.Button = Button;
      model.DownStateID = 0;
      model.DownType = HomeFactory.HomeScreenType.none;
      model.DownButtonSpecialCommandID = 15;
      model.DownButtonSpecialArguments = null;
      model.DownSoundID = 2;
      model.HoldStateID = 0;
      model.HoldType = HomeFactory.HomeScreenType.none;
      model.HoldButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailUnit;
      model.HoldButtonSpecialArguments = null;
      model.HoldSoundID = 2;
      ViewObject[ViewObject.Count - 1].TransModel.Add(model);
    }

    Finish();
  }

  protected override void ObjectViewRefresh()
  {
    //ボックス全体の管理クラスの宣言
    BoxManager box = AbstractManager<BoxManager>.GetInstance();

    // Index i addresses AnchorPositionList, SaleNum, PartsType and MonsterStatusList together, so
    // the other three lists must be at least as long as AnchorPositionList.
    for (int i = 0; i < AnchorPositionList.Count; i++)
    {
      if (AnchorPositionList[i].GetActive == true)
      {
        AnchorInfo AnchorPosition = AnchorPositionList[i];
        int AnchorID = AnchorPositionList[i].AnchorID;

        // An AnchorID of -1 marks an anchor with nothing to show; such anchors, like inactive
        // ones, are left untouched by this refresh.
        if (AnchorID != -1)
        {
          DisplayItems d;
          // d is obtained through ClearDisplayItems before any field is set, so each slot starts
          // from the same base rather than from the previous slot's flags.
          ClearDisplayItems(out d);

          d.AnchorID = AnchorID;
          d.SaleNum = SaleNum[i];
          d.MonsterStatus = MonsterStatusList[i];
          d.MonsterListIndex = i;

          //合成素材フラグの処理
          if ((PartsType[i] & 0x0002) == 0x0002)
          {
            // The three material bits of PartsType (0x0002, 0x0100, 0x0020) all add the same
            // 0x0001 bit, plus 0x0200 while SaleFlg is on, and OR-ing makes repeats harmless. For
            // example, PartsType 0x0003 with sale off adds 0x0001 here and 0x0020 | 0x0100 further
            // down, 0x0121 in total.
            d.DisplayFlag |= (0x0001);

            if (AbstractManager<SaleManager>.GetInstance().SaleFlg == true)
            {
              d.DisplayFlag |= (0x0200);
            }
          }

          //進化素材ユニットフラグの処理
          if ((PartsType[i] & 0x0100) == 0x0100)
          {
            d.DisplayFlag |= (0x0001);

            if (AbstractManager<SaleManager>.GetInstance().SaleFlg == true)
            {
              d.DisplayFlag |= (0x0200);
            }
          }

          //EXPユニットフラグの処理
          if ((PartsType[i] & 0x0020) == 0x0020)
          {
            d.DisplayFlag |= (0x0001);

            if (AbstractManager<SaleManager>.GetInstance().SaleFlg == true)
            {
              d.DisplayFlag |= (0x0200);
            }
          }

          //お気に入り登録フラグの処理
          if (MonsterStatusList[i].IsFavorite == true)
          {
            // For a favourite unit, sale mode adds 0x0200, and 0x0080 as well only when PartsType
            // also has bit 0x0008.
            d.DisplayFlag |= (0x2000);

            if (AbstractManager<SaleManager>.GetInstance().SaleFlg == true)
            {
              d.DisplayFlag |= (0x0200);

              if ((PartsType[i] & 0x0008) == 0x0008)
              {
                d.DisplayFlag |= (0x0080);
              }
            }
          }

          //進化可能フラグの処理
          if (MonsterStatusList[i].baseStatus.EvolutionUnitMasterID != 0
              && MonsterStatusList[i].CheckEvolution() == true)
          {
            // && short-circuits, so CheckEvolution is not called when EvolutionUnitMasterID is 0.
            d.DisplayFlag |= (0x00010000);
          }

          //進化・レアリティ背景の処理
          if ((PartsType[i] & 0x0001) == 0x0001)
          {
            // These bits are set before the sort branches so they do not depend on the sort
            // chosen.
            d.DisplayFlag |= (0x0020);
            d.DisplayFlag |= (0x0100);
          }
          //ここから先は、ソートの種類によって表示を変えていく為、
          //進化・レアリティの文字は最初に表示するようにする

          //ソート形式に沿った表示のための処理
          if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Favorite)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //進化レベル表示
            SetMonsterLevelString(ref d, MonsterStatusList[i]);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodCase)
          {
            //神玉表示
            d.DisplayFlag |= (0x4000);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GetOrder)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //進化レベル表示
            SetMonsterLevelString(ref d, MonsterStatusList[i]);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Level)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //進化レベル表示
            SetMonsterLevelString(ref d, MonsterStatusList[i]);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Attribute)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //進化レベル表示
            SetMonsterLevelString(ref d, MonsterStatusList[i]);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Type)
          {
            //アイコン表示
            d.DisplayFlag |= (0x00040000);
            // Tribe1 is treated as one-based, so a Tribe1 of 1 reads TribeIconNames[0]. Type and
            // Style are the only sorts that set IconName, and a sort matching no branch adds no
            // sort-specific bits.
            d.IconName = AbstractManager<MonsterDefineManager>.GetInstance()
                .TribeIconNames[MonsterStatusList[i].baseStatus.Tribe1 - 1];
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Style)
          {
            //アイコン表示
            d.DisplayFlag |= (0x00040000);
            // AttackType indexes AttackTypeIconNames directly, without the offset used for tribes.
            d.IconName = AbstractManager<MonsterDefineManager>.GetInstance()
                .AttackTypeIconNames[MonsterStatusList[i].baseStatus.AttackType];
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.TotalPlus)
          {
            //プラス合計表示
            d.DisplayFlag |= (0x00008000);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.HP)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //HP表示
            SetDisplayItemsString(ref d, MonsterStatusList[i].NowAllHP().ToString());
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.ATK)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //ATK表示
            SetDisplayItemsString(ref d, MonsterStatusList[i].NowAllATK().ToString());
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.REC)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //REC表示
            SetDisplayItemsString(ref d, MonsterStatusList[i].NowAllREC().ToString());
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Soul)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //BOMBPOW表示
            SetDisplayItemsString(ref d, MonsterStatusList[i].NowBOMBPOW().ToString());
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodPowerLevel)
          {
            //神剣鉱ランク表示
            d.DisplayFlag |= (0x00020000);
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.AbilityCount)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //スキル数表示
            SetDisplayItemsString(ref d, MonsterStatusList[i].PassiveSkillCount().ToString());
          }
          else if (box.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Cost)
          {
            //レアリティ文字列
            d.DisplayFlag |= (0x0400);

            //プラス値文字列
            d.DisplayFlag |= (0x0800);

            //コスト表示
            SetDisplayItemsString(ref d, MonsterStatusList[i].baseStatus.Cost.ToString());
          }

          // Runs once for each active anchor with an ID, after all flags and strings for that slot
          // are gathered.
          DisplayHomeUnitBoxPartsModelIcon(d);
        }
      }
    }
  }
}
