/*
 * Plays the join result effect. It loads the base monster's card and an icon for each material,
 * builds the effect object and places them on its anchors, and fills in the stat increase digits.
 * It then fades in, fires the animation triggers, and waits for the end trigger and then a mouse
 * press. Finally it destroys everything, closes the popup and fades back in before calling Finish.
 * The AnimationPlay field links this coroutine to EndTrigger, which the effect's end trigger
 * calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HomeCommand70 : HomeCommandBase
{
	public override int ID { get { return 69; } }

	public override void Exec(HomeInnerModel model,int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
	}

	/// <summary>
	/// Set true before the animation starts and cleared by EndTrigger. The coroutine polls it to
	/// know when the effect has finished.
	/// </summary>
	private Boolean AnimationPlay = false; 

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		// Material box IDs from the join manager are resolved to status info before any loading,
		// and their order decides which material anchor each icon gets.
		BoxMonsterStatusInfo Info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(AbstractManager<MonsterJoinManager>.GetInstance().JoinMonsterBoxID);
		int[] IDs = AbstractManager<MonsterJoinManager>.GetInstance().GetJoinMaterial();
		
		List<BoxMonsterStatusInfo> MaterialInfoList = new List<BoxMonsterStatusInfo>();
		for(int i = 0; i < IDs.Length; i++)
		{
			MaterialInfoList.Add(AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(IDs[i]));
		}
		
		bool loop = true;
		GameObject MonsterGraphic = null;
		// The failure callback leaves MonsterGraphic null, and later steps then skip placing and
		// destroying the card.
		AbstractManager<MonsterFactory>.GetInstance().CreateCard(Info.MonsterStatus.MonsterGraphicID,
			delegate(GameObject o){
				MonsterGraphic = o;
				loop = false;
			}, delegate(){
				loop = false;
			});
		while(loop){
			yield return 0;
		}
		
		
		List<GameObject> MonsterIcons = new List<GameObject>();
		for(int i = 0; i < MaterialInfoList.Count; i++)
		{
			loop = true;
			// IconObj is the root of one material icon. Thumbnail starts as an empty object and is
			// replaced by the one the factory returns.
			GameObject IconObj = new GameObject();
			GameObject Thumbnail = new GameObject();
			AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(MaterialInfoList[i].MonsterStatus.MonsterGraphicID, Thumbnail, delegate(GameObject o){
				Thumbnail = o;
				loop = false;
			});
			while(loop){
				yield return 0;
			}
			
			
			loop = true;
			GameObject Frame = null;
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate(GameObject b){
				Frame = b;
				loop = false;
			}, delegate(){
				loop = false;
			});
			while(loop){
				yield return 0;
			}
			
			PlayerUnitAttackFrameModel elementModel = null;
			// Without a frame the icon holds only the thumbnail. With a frame, the material's
			// attribute value indexes both sprite name arrays to choose the frame's decoration and
			// frame sprites.
			if(Frame != null)
			{
				int Attribute = MaterialInfoList[i].MonsterStatus.baseStatus.Attribute;
				
				Frame.transform.parent = IconObj.transform;
				Frame.transform.localPosition = Vector3.zero;
				Frame.transform.localScale = Vector3.one;
				
				elementModel = Frame.GetComponent<PlayerUnitAttackFrameModel>();
				elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
				elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
			}
			
			
			if(Thumbnail != null)
			{
				// The thumbnail goes under the frame's monster anchor when a frame exists, and
				// otherwise directly under the icon root. Either way it is centred at unit scale.
				if(elementModel != null)
				{
					Thumbnail.transform.parent = elementModel.MonsterAnchor.transform;
				}
				else
				{
					Thumbnail.transform.parent = IconObj.transform;
				}
				
				Thumbnail.transform.localPosition = Vector3.zero;
				Thumbnail.transform.localScale = Vector3.one;
				
			}
			MonsterIcons.Add(IconObj);
			
		}


		GameObject JoinEffect = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.JoinEffect);
		HomeJoinEffectModel model = JoinEffect.GetComponent<HomeJoinEffectModel>();

		SoundTriggerPack s_Pack = JoinEffect.GetComponent<SoundTriggerPack>();
		// Each sound trigger on the effect forwards its sound ID to PlaySound.
		for(int l = 0; l < s_Pack.Triggers.Length; l++)
		{
			s_Pack.Triggers[l].PlaySoundDirectEvent += PlaySound;
		}

		
		// AnimationPlay is set before EndTrigger is subscribed, so the wait below holds until the
		// effect raises its finish event.
		AnimationPlay = true;
		model.EndTrigger.AnimationFinish += EndTrigger;
		
		// The card's sprite collection and ID are copied onto the effect's monster sprite. The
		// card itself is reparented to the monster anchor and moved onto the anchor's layer.
		if(MonsterGraphic != null){
			tk2dSprite standSprite = MonsterGraphic.GetComponent<tk2dSprite>();
			model.MonsterSprite.gameObject.GetComponent<MeshRenderer>().materials[0] = 
				standSprite.GetComponent<MeshRenderer>().materials[0];
			model.MonsterSprite.SetSprite(standSprite.Collection, standSprite.spriteId);
			MonsterGraphic.transform.parent = model.MonsterAnchor.transform;
			MonsterGraphic.ChangeLayer(model.MonsterAnchor.layer);
			MonsterGraphic.transform.localPosition = Vector3.zero;
			MonsterGraphic.transform.localScale = Vector3.one;
		}
		
		// Icon i goes to material anchor i, so the effect needs at least as many material anchors
		// as there are materials.
		for(int i = 0; i < MonsterIcons.Count; i++)
		{
			if(MonsterIcons[i] != null)
			{
				MonsterIcons[i].transform.parent = model.MaterialMonsterAnchor[i].transform;
				MonsterIcons[i].ChangeLayer(model.MaterialMonsterAnchor[i].layer);
				MonsterIcons[i].transform.localPosition = Vector3.zero;
				MonsterIcons[i].transform.localScale = Vector3.one;
			}
		}
		
		
		// ResultReflection2 runs before SetStatusUpEffect, which reads PlusHP, PlusAtk and PlusRec
		// from the join manager.
		AbstractManager<MonsterJoinManager>.GetInstance().ResultReflection2();
		SetStatusUpEffect(model.PowerUpRoot);
		
		// The effect is fully built and placed before the fade-in starts.
		bool FadeLoop = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate(){
			FadeLoop = false;
		});
		while(FadeLoop){
			yield return 0;
		}
		
		for(int i = 0; i < model.Animators.Length; i++)
		{
			model.Animators[i].SetTrigger(model.PlayTriggerName);
		}
		for(int i = 0; i < model.JoinUnitAnima.Length; i++)
		{
			// The join pattern trigger is chosen by material count; for example, with three
			// materials index 2 is used.
			model.JoinUnitAnima[i].SetTrigger(model.JoinPatternTriggerName[MonsterIcons.Count - 1]);
		}

		EffectAnimatorTriggerConnectModel connectModel = model.PowerUpRoot.GetComponent<EffectAnimatorTriggerConnectModel>();
		connectModel.Anima.SetTrigger(model.PlayTriggerName);
		
		// The skill-up animation plays only when the join manager reports a skill increase.
		if(AbstractManager<MonsterJoinManager>.GetInstance().IsSkillUp)
		{
			model.SkillUpAnimator.SetTrigger(model.SkillUpTriggerName);
		}
		
		// Waits for EndTrigger, then polls once per frame until the primary mouse button is held.
		while(AnimationPlay)
		{
			yield return 0;
		}
		
		//クリックされるまで待つ
		while(true)
		{
			if(Input.GetMouseButton(0)){
				break;
			}
			
			yield return 0;
		}
		
		FadeLoop = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate(){
			FadeLoop = false;
		});
		while(FadeLoop){
			yield return 0;
		}
		
		// Cleanup happens after the fade-out. The card, each icon root together with its children,
		// and the effect object are destroyed.
		if(MonsterGraphic != null){
			GameObject.Destroy(MonsterGraphic);
		}
		
		for(int i = 0; i < MonsterIcons.Count; i++)
		{
			if(MonsterIcons[i] != null)
			{
				GameObject.Destroy(MonsterIcons[i]);
			}
		}
		
		if( JoinEffect != null )
		{
			GameObject.Destroy(JoinEffect);	
		}
		
		
		
		// The popup is closed only after the effect objects are destroyed, and the last fade-in
		// then reveals the screen before Finish runs.
		loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate(){
			loop = false;
		});
		while(loop){
			yield return 0;
		}
		
		FadeLoop = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate(){
			FadeLoop = false;
		});
		while(FadeLoop){
			yield return 0;
		}
		
		Finish.Invoke();
	}

	private void EndTrigger()
	{
		AnimationPlay = false;
	}
	/// <summary>
	/// Plays the sound ID passed by an effect trigger through SoundManager, with a second argument
	/// of 0.
	/// </summary>
	private void PlaySound(int sid)
	{
		AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid,0);
	}

	/// <summary>
	/// Writes the HP, attack and recovery increases as up to four digit sprites each. Count_1 shows
	/// the last digit, and unused higher slots have their renderer turned off. For example, PlusHP
	/// 57 gives "57": Count_4 and Count_3 are hidden, Count_2 gets "s5" and Count_1 gets "s7". Text
	/// longer than four characters matches no case and leaves all four slots unchanged.
	/// </summary>
	private void SetStatusUpEffect(GameObject base_model)
	{
		HomeEffectLevelUpTextModel model = base_model.GetComponent<HomeEffectLevelUpTextModel>();
		
		string h,a,r;//hp atk rec
		
		int val = AbstractManager<MonsterJoinManager>.GetInstance().PlusHP;
		h = val.ToString();
		int h_length = h.Length;
		switch(h_length){
		case 1:
			model.HP_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.HP_Count_3.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.HP_Count_2.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.HP_Count_1.SetSprite("s"+h);
			break;
		case 2:
			model.HP_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.HP_Count_3.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.HP_Count_2.SetSprite("s"+h[0]);
			model.HP_Count_1.SetSprite("s"+h[1]);
			break;
		case 3:
			model.HP_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.HP_Count_3.SetSprite("s"+h[0]);
			model.HP_Count_2.SetSprite("s"+h[1]);
			model.HP_Count_1.SetSprite("s"+h[2]);
			break;
		case 4:
			model.HP_Count_4.SetSprite("s"+h[0]);
			model.HP_Count_3.SetSprite("s"+h[1]);
			model.HP_Count_2.SetSprite("s"+h[2]);
			model.HP_Count_1.SetSprite("s"+h[3]);
			break;
		}
		
		val = AbstractManager<MonsterJoinManager>.GetInstance().PlusAtk;
		a = val.ToString();
		int a_length = a.Length;
		switch(a_length){
		case 1:
			model.ATK_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.ATK_Count_3.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.ATK_Count_2.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.ATK_Count_1.SetSprite("s"+a);
			break;
		case 2:
			model.ATK_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.ATK_Count_3.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.ATK_Count_2.SetSprite("s"+a[0]);
			model.ATK_Count_1.SetSprite("s"+a[1]);
			break;
		case 3:
			model.ATK_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.ATK_Count_3.SetSprite("s"+a[0]);
			model.ATK_Count_2.SetSprite("s"+a[1]);
			model.ATK_Count_1.SetSprite("s"+a[2]);
			break;
		case 4:
			model.ATK_Count_4.SetSprite("s"+a[0]);
			model.ATK_Count_3.SetSprite("s"+a[1]);
			model.ATK_Count_2.SetSprite("s"+a[2]);
			model.ATK_Count_1.SetSprite("s"+a[3]);
			break;
		}
		
		
		val = AbstractManager<MonsterJoinManager>.GetInstance().PlusRec;
		r = val.ToString();
		switch(r.Length){
		case 1:
			model.REC_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.REC_Count_3.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.REC_Count_2.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.REC_Count_1.SetSprite("s"+r);
			break;
		case 2:
			model.REC_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.REC_Count_3.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.REC_Count_2.SetSprite("s"+r[0]);
			model.REC_Count_1.SetSprite("s"+r[1]);
			break;
		case 3:
			model.REC_Count_4.gameObject.GetComponent<MeshRenderer>().enabled = false;
			model.REC_Count_3.SetSprite("s"+r[0]);
			model.REC_Count_2.SetSprite("s"+r[1]);
			model.REC_Count_1.SetSprite("s"+r[2]);
			break;
		case 4:
			model.REC_Count_4.SetSprite("s"+r[0]);
			model.REC_Count_3.SetSprite("s"+r[1]);
			model.REC_Count_2.SetSprite("s"+r[2]);
			model.REC_Count_1.SetSprite("s"+r[3]);
			break;
		}
		
	}

}
