/// <summary>
/// Fills the rare gacha move panels with the manager's recommended unit for this view's unit
/// number: album number, name, tribe icons, attack type, rarity stars, element and flavor text.
/// When a graphic refresh is requested, a coroutine for each model then builds the standing figure
/// and the passive skill icons one after another. This class withholds Finish from the base update
/// and calls it itself once every model is done, or immediately if there is no recommended unit.
/// </summary>
public class HomeGatyaRareMoveViewController : HomeViewControllerBase
{
	private System.Collections.Generic.List<HomeGatyaMoveBaseModel> ViewModels;
	public HomeGatyaRareMoveViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour cObj) : base(type, cObj)
	{
		this.ViewModels = new System.Collections.Generic.List<HomeGatyaMoveBaseModel>();
	}
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);
		HomeGatyaMoveBaseModel item = default(HomeGatyaMoveBaseModel);
		item = m.ValueObject.GetComponent<HomeGatyaMoveBaseModel>();
		this.ViewModels.Add(item);
	}
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// Null is passed so the base update does not signal completion. This method calls Finish
		// itself.
		base.ViewUpdate(GraphicReflesh, null);
		GachaRecommendUnit gachaRecommendUnit = AbstractManager<GatyaManager>.GetInstance().RecommendUnitData(this.ViewUnitNumber);
		if (gachaRecommendUnit != null)
		{
			// Counts down once for each model, and the callback that brings the count to 0 calls
			// Finish.
			int remaining = this.ViewModels.Count;
			Handler done = delegate
			{
				if (--remaining == 0) Finish();
			};
			for (int i = 0; i < this.ViewModels.Count; i++)
			{
				HomeGatyaMoveBaseModel homeGatyaMoveBaseModel = this.ViewModels[i];
				HomeGatyaMoveBaseModel homeGatyaMoveBaseModel2 = homeGatyaMoveBaseModel;
				for (int j = 0; j < homeGatyaMoveBaseModel2.No.Length; j++)
				{
					// The album id is padded to four digits, so 12 shows as No.0012.
					homeGatyaMoveBaseModel2.No[j].text = "No." + gachaRecommendUnit.AlbumID.ToString("0000");
				}
				for (int j = 0; j < homeGatyaMoveBaseModel2.Name.Length; j++)
				{
					homeGatyaMoveBaseModel2.Name[j].text = gachaRecommendUnit.DefineStatus.MonsterName;
				}
				homeGatyaMoveBaseModel2.Race[0].Sprite.SetSprite(homeGatyaMoveBaseModel2.Race[0].SpriteNames[gachaRecommendUnit.DefineStatus.Tribe1 - 1]);
				if (gachaRecommendUnit.DefineStatus.Tribe2 != 0)
				{
					homeGatyaMoveBaseModel2.Race[1].gameObject.SetActive(true);
					homeGatyaMoveBaseModel2.Race[1].Sprite.SetSprite(homeGatyaMoveBaseModel2.Race[1].SpriteNames[gachaRecommendUnit.DefineStatus.Tribe2]);
				}
				homeGatyaMoveBaseModel2.AttackType.Sprite.SetSprite(homeGatyaMoveBaseModel2.AttackType.SpriteNames[gachaRecommendUnit.DefineStatus.AttackType]);
				for (int j = 0; j < homeGatyaMoveBaseModel2.Rare.RareObject.Length; j++)
				{
					// A rarity of 3 with six star objects turns on objects 0 to 2 and hides the
					// rest.
					homeGatyaMoveBaseModel2.Rare.RareObject[j].SetActive(j < gachaRecommendUnit.DefineStatus.Rare);
				}
				homeGatyaMoveBaseModel2.Element.Sprite.SetSprite(homeGatyaMoveBaseModel2.Element.ElementSpriteName[gachaRecommendUnit.DefineStatus.Attribute]);
				for (int j = 0; j < homeGatyaMoveBaseModel2.Intro.Length; j++)
				{
					homeGatyaMoveBaseModel2.Intro[j].text = gachaRecommendUnit.FlavorText;
				}
				if (GraphicReflesh)
				{
					// Finish runs once, after the last model's icons are built.
					this.CoroutineObject.StartCoroutine(this.CreateCoroutine(gachaRecommendUnit, homeGatyaMoveBaseModel2, done));
				}
				else
				{
					// Without a refresh no icons are built, so this model counts as done right
					// away.
					done();
				}
			}
		}
		else
		{
			Finish();
		}
	}
	private System.Collections.IEnumerator CreateCoroutine(GachaRecommendUnit unitdata, HomeGatyaMoveBaseModel model, Handler Finish)
	{
		bool loop = true;
		// Waits one frame at a time until the stand creation callback clears loop.
		this.SetCreateObject_Stand(unitdata.DefineStatus.GraphicID, model.MonsterStandAnchor, true, delegate
		{
			loop = false;
		});
		while (loop)
		{
			yield return 0;
		}
		UnityEngine.GameObject[] pSkillIcons = new UnityEngine.GameObject[unitdata.PassiveSkillIDs.Length];
		for (int i = 0; i < unitdata.PassiveSkillIDs.Length; i++)
		{
			loop = true;
			// Each icon is requested only after the previous one has settled. The failure callback
			// stores null, so that icon is skipped below.
			AbstractManager<PassiveSkillIconFactory>.GetInstance().CreatePassiveSkillIcon(unitdata.PassiveSkillIDs[i], delegate(UnityEngine.GameObject obj)
			{
				pSkillIcons[i] = obj;
				loop = false;
			}, delegate
			{
				pSkillIcons[i] = null;
				loop = false;
			});
			while (loop)
			{
				yield return 0;
			}
			if (pSkillIcons[i] != null)
			{
				// A created icon is parented to the anchor with the same index, reset to zero
				// offset and unit scale, moved to the anchor's layer, and added to ala.
				pSkillIcons[i].transform.parent = model.PassiveIconAnchors[i].transform;
				pSkillIcons[i].transform.localPosition = UnityEngine.Vector3.zero;
				pSkillIcons[i].transform.localScale = UnityEngine.Vector3.one;
				GameObjectExtension.ChangeLayer(pSkillIcons[i], model.PassiveIconAnchors[i].layer);
				this.ala.Add(pSkillIcons[i]);
			}
		}
		// Runs once, after all icons, to report this model as done.
		Finish();
		yield break;
	}
}
