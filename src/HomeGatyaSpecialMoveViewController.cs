/*
 * Fills the recommended unit view from GatyaManager's recommend data for this view's unit number.
 * Every view model gets the album number, name, races, attack type, rarity, element and flavour
 * text. When GraphicReflesh is set, CreateCoroutine also loads the standing figure and the passive
 * skill icons for each model, and a shared countdown calls Finish once every model is done.
 * Without data, Finish is called at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class HomeGatyaSpecialMoveViewController : HomeViewControllerBase
{
    private Coroutine CreateCoroutineData;


    private List<HomeGatyaMoveBaseModel> ViewModels;

    public HomeGatyaSpecialMoveViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeGatyaMoveBaseModel>();
    }

	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		HomeGatyaMoveBaseModel element = m.ValueObject.GetComponent<HomeGatyaMoveBaseModel>();
		ViewModels.Add(element);
	}

	public override void Destroy()
    {
        base.Destroy();
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);

        int idx = AbstractManager<GatyaManager>.GetInstance().GetRecommendPageIndex;

        GachaRecommendUnit data = AbstractManager<GatyaManager>.GetInstance().RecommendUnitData(this.ViewUnitNumber);

        if (data != null)
        {
            // Countdown shared by all models: with 2 models, the first call to done leaves 1 and
            // the second reaches 0 and calls Finish.
            int remaining = ViewModels.Count;
            Handler done = delegate ()
            {
                if (--remaining == 0) Finish();
            };

            for (int i = 0; i < ViewModels.Count; i++)
            {
                HomeGatyaMoveBaseModel model = ViewModels[i];

                for (int j = 0; j < model.No.Length; j++)
                {
                    // The album id is zero-padded to three digits: 7 becomes No.007, while 1234
                    // stays No.1234.
                    model.No[j].text = "No." + data.AlbumID.ToString("000");
                }

                for (int j = 0; j < model.Name.Length; j++)
                {
                    model.Name[j].text = data.DefineStatus.MonsterName;
                }

                // Tribe1 is read as one-based, so it is shifted by one. Tribe2 uses 0 for none and
                // is otherwise one-based, so it is shifted by one as well.
                model.Race[0].Sprite.SetSprite(model.Race[0].SpriteNames[data.DefineStatus.Tribe1 - 1]);

                // The second race icon is shown only when a second tribe is set.
                if (data.DefineStatus.Tribe2 != 0)
                {
                    model.Race[1].gameObject.SetActive(true);
                    model.Race[1].Sprite.SetSprite(model.Race[1].SpriteNames[data.DefineStatus.Tribe2 - 1]);
                }

                model.AttackType.Sprite.SetSprite(model.AttackType.SpriteNames[data.DefineStatus.AttackType]);

                for (int j = 0; j < model.Rare.RareObject.Length; j++)
                {
                    // Lights the first Rare entries: Rare 3 turns on objects 0 to 2 and hides the
                    // rest.
                    model.Rare.RareObject[j].SetActive(j < data.DefineStatus.Rare);
                }

                model.Element.Sprite.SetSprite(model.Element.ElementSpriteName[data.DefineStatus.Attribute]);

                for (int j = 0; j < model.Intro.Length; j++)
                {
					model.Intro[j].text = data.FlavorText;
				}

                if (GraphicReflesh)
                {
                    // The completion handler is passed to the coroutine, so the caller resumes only
                    // after every figure and its icons are built.
                    CoroutineObject.StartCoroutine(CreateCoroutine(data, model, done));
                }
                else
                {
                    done();
                }
            }
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Loads the standing figure and waits for its callback. It then loads each passive skill icon
    /// one at a time under the matching PassiveIconAnchors entry, and calls Finish when all of them
    /// are handled.
    /// </summary>
    private IEnumerator CreateCoroutine(GachaRecommendUnit unitdata, HomeGatyaMoveBaseModel model, Handler Finish)
    {
        bool loop = true;

        SetCreateObject_Stand(unitdata.DefineStatus.GraphicID, model.MonsterStandAnchor, true, delegate ()
        {
            loop = false;
        });
        while (loop) { yield return 0; }

        GameObject[] pSkillIcons = new GameObject[unitdata.PassiveSkillIDs.Length];

        for (int i = 0; i < unitdata.PassiveSkillIDs.Length; i++)
        {
            loop = true;
            // The wait below keeps i unchanged until the callback runs, so the callback writes
            // into the current slot; a failed load leaves the slot null and it is skipped.
            AbstractManager<PassiveSkillIconFactory>.GetInstance().CreatePassiveSkillIcon(unitdata.PassiveSkillIDs[i], delegate (GameObject obj)
            {
                pSkillIcons[i] = obj;
                loop = false;
            }, delegate ()
            {
                pSkillIcons[i] = null;
                loop = false;
            });
            while (loop) { yield return 0; }

            if (pSkillIcons[i] != null)
            {
                pSkillIcons[i].transform.parent = model.PassiveIconAnchors[i].transform;
                pSkillIcons[i].transform.localPosition = Vector3.zero;
                pSkillIcons[i].transform.localScale = Vector3.one;

                pSkillIcons[i].ChangeLayer(model.PassiveIconAnchors[i].layer);

                ala.Add(pSkillIcons[i]);
            }
        }

        Finish();
    }
}
