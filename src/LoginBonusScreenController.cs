/*
 * Runs the login bonus screen. It loads the screen, fish, character, ship and ship-hand models,
 * waits for the player to touch a fish, then plays effects and cut-ins chosen by the bonus result
 * and shows the granted rewards. LoginBonusScreenCreate must finish first, because ScreenModel and
 * FishModel, which every later step reads, are assigned there. ExecLoginBonusScreen runs the
 * sequence, and DestroyController tears it down. Each public entry starts a coroutine and reports
 * completion through its Finish handler. TouchFishIndex, skipOn and FinishedAnimation are shared
 * between the coroutines and the button and animation event handlers.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Login bonus screen controller.
/// </summary>
public class LoginBonusScreenController : MonoBehaviour
{
	/// <summary>
	/// The lottery count.
	/// </summary>
	private const int	LotteryCount = 1;
	
	/// <summary>
	/// The number of the voice.
	/// </summary>
	private const int	VoiceNumber = 901006;
	
	/// <summary>
	/// The number of the BGM_.
	/// </summary>
	private const int	BGM_Number = 717;
	
	/// <summary>
	/// The screen anchor.
	/// </summary>
	public GameObject	ScreenAnchor;
	
	/// <summary>
	/// The login bonus screen.
	/// </summary>
	private GameObject	LoginBonusScreen;
	
	/// <summary>
	/// The screen model.
	/// </summary>
	private LoginBonusScreenModel	ScreenModel;
	
	/// <summary>
	/// The login bonus fish.
	/// </summary>
	private GameObject	LoginBonusFish;
	
	/// <summary>
	/// The fish model.
	/// </summary>
	private LoginFishModel	FishModel;
	
	/// <summary>
	/// The finished animation.
	/// </summary>
	private bool	FinishedAnimation;
	
	/// <summary>
	/// The yorihime object.
	/// </summary>
	private GameObject	YorihimeObj;
	
	/// <summary>
	/// The yorihime info.
	/// </summary>
	private YORIHIMEInfoModel YorihimeInfo;
	
	/// <summary>
	/// The biku object.
	/// </summary>
	private GameObject	BikuObj;
	
	/// <summary>
	/// The ship object.
	/// </summary>
	private GameObject	ShipObj;
	
	/// <summary>
	/// The touch fish index.
	/// </summary>
	private int TouchFishIndex;
	
	/// <summary>
	/// The skip on.
	/// </summary>
	private bool skipOn;
	
	/// <summary>
	/// Gets the view camera.
	/// </summary>
	/// <value>
	/// The view camera.
	/// </value>
	public Camera ViewCamera
	{
		get
		{
			// Valid only after LoginBonusScreenCreateCoroutine has fetched the
			// LoginBonusScreenModel component; until then ScreenModel is null and this getter
			// throws.
			return this.ScreenModel.ViewCamera;
		}
	}
	
	/// <summary>
	/// Creates the LoginBonusScreen.
	/// </summary>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void LoginBonusScreenCreate(Handler Finish)
	{
		this.StartCoroutine(this.LoginBonusScreenCreateCoroutine(Finish));
	}
	
	/// <summary>
	/// Logins the bonus screen create coroutine.
	/// </summary>
	/// <returns>
	/// The bonus screen create coroutine.
	/// </returns>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	private IEnumerator LoginBonusScreenCreateCoroutine(Handler Finish)
	{
		// Each flag is cleared by its factory callback. Both loads are issued before any waiting,
		// so they run side by side, and the loop below polls once per frame until both report
		// back.
		bool loop1 = true;
		bool loop2 = true;
		AbstractManager<LoginBonusFactory>.GetInstance().CreateModel(LoginBonusFactory.ModelType.Screen,
		delegate(GameObject obj){
			this.LoginBonusScreen = obj;
			loop1 = false;
		});
		AbstractManager<LoginBonusFactory>.GetInstance().CreateModel(LoginBonusFactory.ModelType.Fish,
		delegate(GameObject obj){
			this.LoginBonusFish = obj;
			loop2 = false;
		});
		
		while (loop1 == true || loop2 == true) yield return 0;
		
		// Both loaded roots go under the shared anchor so they appear in this screen's hierarchy
		// and are positioned with it.
		LoginBonusScreen.transform.parent	= this.ScreenAnchor.transform;
		LoginBonusFish.transform.parent		= this.ScreenAnchor.transform;
		
		ScreenModel	= LoginBonusScreen.GetComponent<LoginBonusScreenModel>();
		
		FishModel	= LoginBonusFish.GetComponent<LoginFishModel>();
		this.FishModel.SoundTrigger.PlaySoundDirectEvent	+= this.AnimationSoundPlayDirect;
		
		// The flags are reused for the three player models, which are again requested together and
		// awaited together.
		loop1 = true;
		loop2 = true;
		bool loop3 = true;
		AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.YORIHIME,
		delegate(GameObject yorihime){
			this.YorihimeObj = yorihime;
			loop1 = false;
		});
		AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.BIKUModel,
		delegate(GameObject biku){
			this.BikuObj = biku;
			loop2 = false;
		});
		AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.Ship,
		delegate(GameObject ship){
			this.ShipObj = ship;
			loop3 = false;
		});
		while (loop1 == true || loop2 == true || loop3 == true) yield return 0;
		
		// Zeroing the local transform after reparenting makes the model sit exactly on the anchor
		// the screen model provides.
		this.YorihimeObj.transform.parent				= this.ScreenModel.YorihimeAnchor.transform;
		this.YorihimeObj.transform.localPosition		= Vector3.zero;
		this.YorihimeObj.transform.localRotation		= Quaternion.identity;
		this.YorihimeObj.transform.localScale			= Vector3.one;
		YorihimeInfo	= this.YorihimeObj.GetComponent<YORIHIMEInfoModel>();
		
		AnimationSoundTrigger YorihimeSound = this.YorihimeObj.GetComponent<AnimationSoundTrigger>();
		
		if (YorihimeSound != null)
		{
			YorihimeSound.PlaySoundDirectEvent	+= this.AnimationSoundPlayDirect;
		}
		
		// Starts the character's looping login pose. The rod animator is optional, so it is
		// triggered only when present.
		YorihimeInfo.YorihimeAnima.SetTrigger(this.ScreenModel.LoginLoopTrigger);
		
		if (YorihimeInfo.RodAnima != null)
		{
			YorihimeInfo.RodAnima.SetTrigger(this.ScreenModel.LoginLoopTrigger);
		}
		
		this.BikuObj.transform.parent					= this.ScreenModel.BikuAnchor.transform;
		this.BikuObj.transform.localPosition			= Vector3.zero;
		this.BikuObj.transform.localScale				= Vector3.one;
		this.BikuObj.transform.localRotation			= Quaternion.identity;
		
		this.ShipObj.transform.parent					= this.ScreenModel.ShipAnchor.transform;
		this.ShipObj.transform.localPosition			= Vector3.zero;
		this.ShipObj.transform.localScale				= Vector3.one;
		this.ShipObj.transform.localRotation			= Quaternion.identity;
		
		// Sound events raised by each fish animation trigger are routed to
		// AnimationSoundPlayDirect; DestroyController removes these same handlers.
		for (int loop = 0; loop < this.FishModel.DirectSoundTriggers.Length; loop++)
		{
			this.FishModel.DirectSoundTriggers[loop].PlaySoundDirectEvent += this.AnimationSoundPlayDirect;
		}
		
		// The return value seeds the wait flag. When PreDownloadSoundGroup returns false the loop
		// is skipped, and otherwise it waits for the completion callback.
		loop1 = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroup(LoginBonusScreenController.VoiceNumber,
		delegate(){
			loop1 = false;
		});
		while (loop1 == true) yield return 0;
		
		loop1 = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroup(LoginBonusScreenController.BGM_Number,
		delegate(){
			loop1 = false;
		});
		while (loop1 == true) yield return 0;
		
		// Called only after all five models are placed and both sound groups (voice, then BGM) are
		// downloaded.
		Finish();
	}
	
	/// <summary>
	/// Plaies the SelectFishAnimation.
	/// </summary>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void SelectFishWait(Handler Finish)
	{
		this.StartCoroutine(this.SelectFishWaitCoroutine(Finish));
	}
	
	/// <summary>
	/// Selects the fish wait coroutine.
	/// </summary>
	/// <returns>
	/// The fish wait coroutine.
	/// </returns>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	private IEnumerator SelectFishWaitCoroutine(Handler Finish)
	{
		bool loop = true;
		
		while (loop == true)
		{
			// Polls the left mouse button each frame and casts a ray from the screen camera
			// against every touch collider. The first collider hit ends the wait.
			if (Input.GetMouseButtonDown(0) == true)
			{
				Ray ray = this.ViewCamera.ScreenPointToRay(Input.mousePosition);
				
				for (int loop2 = 0; loop2 < this.FishModel.TouchCollider.Length; loop2++)
				{
					RaycastHit hit;
					if (this.FishModel.TouchCollider[loop2].Raycast(ray, out hit, Mathf.Infinity) == true)
					{
						// The skip button is hidden once a fish is chosen; SkipDown also ignores
						// presses from here, since TouchFishIndex is no longer -1.
						this.FishModel.SkipButton.gameObject.SetActive(false);
						
						// Stored 1-based, so collider 0 becomes 1. Slot 0 of TouchFishTriggerNames
						// stays free for the intro trigger set in ExecLoginBonusCoroutine.
						this.TouchFishIndex	= loop2+1;
						loop				= false;
						AbstractManager<SoundManager>.GetInstance().PlaySound(3, 0);
						break;
					}
				}
			}
			
			yield return 0;
		}
		
		Finish();
	}
	
	/// <summary>
	/// Execs the login bonus screen.
	/// </summary>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void ExecLoginBonusScreen(Handler Finish)
	{
		this.StartCoroutine(this.ExecLoginBonusCoroutine(Finish));
	}
	
	/// <summary>
	/// Execs the login bonus coroutine.
	/// </summary>
	/// <returns>
	/// The login bonus coroutine.
	/// </returns>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	private IEnumerator ExecLoginBonusCoroutine(Handler Finish)
	{
		int lucky = 0;
		
		bool loop = true;
		
		// The BGM group preloaded during creation starts here at 30% volume; DestroyController
		// stops it.
		AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(BGM_Number, 0);
		AbstractManager<SoundManager>.GetInstance().SetVolumeZSID(BGM_Number, 0.3f);
		
		// The first callback ends the wait for the opening cut-in. The second starts a fade in
		// from black that nothing here waits on.
		AbstractManager<Stage3DCutInManager>.GetInstance().CutInStart(Stage3DCutController.CutAnimationType.LoginStart, 
			delegate()
			{
				loop = false;
			},
			delegate()
			{
				WaitFadeIn();
			});
		
		while (loop == true) yield return 0;
		
		AbstractManager<Stage3DCutInManager>.GetInstance().CutInDestroy();
		
		loop = true;
		this.FishModel.TouchFishAnimator.SetTrigger(this.FishModel.TouchFishTriggerNames[0]);
		
		yield return new WaitForSeconds(0.5f);
		
		// -1 marks fish selection as open. SkipDown toggles skip only while this holds, and
		// SelectFishWait overwrites it with the 1-based touched index.
		this.TouchFishIndex							= -1;
		this.FishModel.SkipButton.viewCamera		= this.ViewCamera;
		this.FishModel.SkipButton.ButtonDownEvent	+= this.SkipDown;
		
		loop = true;
		SelectFishWait
		(	delegate
			{
				loop = false;	
			}
		);
		while (loop == true) yield return 0;
		
		// The bonus is marked as consumed as soon as a fish is chosen, before any result animation
		// plays.
		AbstractManager<GameReturnSaveManager>.GetInstance().EndLoginBonus();
		AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg = false;
		
		loop = true;
		LoginBonusStatusModel login_bonus = AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus;
		Stage3DCutController.CutAnimationType animType = Stage3DCutController.CutAnimationType.LoginFish1;
		
		// A nonzero ProphecyResultType overrides the touched fish. For example, with 0 and the
		// third collider touched, lucky is 3, which selects LoginFish2 and the MediumLucky
		// lottery.
		if (login_bonus.ProphecyResultType != 0)
		{
			lucky = login_bonus.ProphecyResultType;
		}
		else
		{
			lucky = this.TouchFishIndex;
		}
		
		string touch_effect_trigger = string.Empty;
		
		this.FinishedAnimation						= false;
		// Subscribed before any trigger is set, so the effect's finish event cannot arrive before
		// the handler is in place.
		this.FishModel.EffectTrigger.AnimationFinish += FishAnimationFinish;
		
		if (this.skipOn == false)
		{
			// Lower values are better results: 1 maps to UltraLucky with LoginFish4, and 4 to
			// SmallLucky with LoginFish1. Other values leave animType at LoginFish1 and the effect
			// trigger empty.
			switch (lucky)
			{
			case 1:
				animType = Stage3DCutController.CutAnimationType.LoginFish4;
				touch_effect_trigger = LotteryLoginEffect(this.FishModel.UltraLucky);
				break;
			case 2:
				animType = Stage3DCutController.CutAnimationType.LoginFish3;
				touch_effect_trigger = LotteryLoginEffect(this.FishModel.LargeLucky);
				break;
			case 3:
				animType = Stage3DCutController.CutAnimationType.LoginFish2;
				touch_effect_trigger = LotteryLoginEffect(this.FishModel.MediumLucky);
				break;
			case 4:
				animType = Stage3DCutController.CutAnimationType.LoginFish1;
				touch_effect_trigger = LotteryLoginEffect(this.FishModel.SmallLucky);
				break;
			default:
				break;
			}
			
			this.FishModel.TouchFishAnimator.SetTrigger(touch_effect_trigger);
			this.FishModel.TouchFishAnimator.SetTrigger(this.FishModel.TouchFishTriggerNames[this.TouchFishIndex]);
		}
		else
		{
			// The skip path uses trigger slot 5 instead of a lottery-chosen effect, then still
			// plays the touched fish's trigger.
			animType = Stage3DCutController.CutAnimationType.LoginFishSkip;
			this.FishModel.TouchFishAnimator.SetTrigger(this.FishModel.TouchFishTriggerNames[5]);
			this.FishModel.TouchFishAnimator.SetTrigger(this.FishModel.TouchFishTriggerNames[this.TouchFishIndex]);
		}
		
		while (this.FinishedAnimation == false) yield return 0;
		
		loop = true;
		AbstractManager<Stage3DCutInManager>.GetInstance().CutInStart(animType,
		delegate()
		{
			loop = false;
		},
		delegate() 
		{ 
			// lucky - 1 turns the 1-based result into an array index. The "_Skip" suffix selects
			// the skipped variant of each trigger when skip was toggled on.
			string fish_trigger = this.FishModel.FishingFishTriggerNames[lucky - 1] + (this.skipOn == true ? "_Skip" : string.Empty);
			string effect_trigger = this.FishModel.LoginEffectTriggerNames[lucky - 1] + (this.skipOn == true ? "_Skip" : string.Empty);
			this.FishModel.FishingFishAnimator.SetTrigger(fish_trigger); 
			this.FishModel.LoginEffectAnimator.SetTrigger(effect_trigger);
		});
		
		while (loop == true) yield return 0;
		
		loop = true;
		
		int stone = login_bonus.GrantStone;
		int priestess_point = login_bonus.GrantPoint;
		// The item labels and the granted stone and point amounts are passed as format arguments
		// to the "login_bonus_msg" message; each message stays up for two seconds.
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("login_bonus_msg", 0, null, new object[] {"緋石", stone, "巫女ポイント", priestess_point});
		AbstractManager<SoundManager>.GetInstance().PlaySound(5, 0);
		yield return new WaitForSeconds(2.0f);
		
		// The cumulative login message is shown only when the server status sets TotalLoginFlag.
		if (login_bonus.TotalLoginFlag)
		{
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("login_total_msg", 0, null, new object[] {login_bonus.TotalLoginCount});
			AbstractManager<SoundManager>.GetInstance().PlaySound(5, 0);
			yield return new WaitForSeconds(2.0f); 
		}
		
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		
		Finish();
	}
	
	/// <summary>
	/// Lotteries the login effect.
	/// </summary>
	/// <returns>
	/// The login effect.
	/// </returns>
	/// <param name='model'>
	/// Model.
	/// </param>
	private string LotteryLoginEffect(LoginBonusLotteryModel[] model)
	{
		// A weighted pick over Percentage values. Example: weights 50, 30, 20 give a total of 100.
		// Random.Range(int, int) excludes its maximum, so the draw is 0–99. A draw of 65 passes
		// 50, then reaches 80 > 65, so the second entry's TriggerName is returned.
		int total = 0;
		
		for (int loop = 0; loop < model.Length; loop++)
		{
			total += model[loop].Percentage;
		}
		
		int result = 0;
		
		// With LotteryCount 1 the averaged result equals the single draw; larger counts would
		// average several draws toward the middle of the range.
		for (int loop = 0; loop < LoginBonusScreenController.LotteryCount; loop++)
		{
			result += UnityEngine.Random.Range(0, total);
		}
		
		result		= result / LoginBonusScreenController.LotteryCount;
		
		int sum		= 0;		
		for (int loop = 0; loop < model.Length; loop++)
		{
			sum += model[loop].Percentage;
			
			if (sum > result)
			{
				return model[loop].TriggerName;
			}
		}
		
		// Reached when the weights sum to zero, including an empty array, because Range(0, 0)
		// gives 0 and no running sum exceeds it.
		return string.Empty;
	}
	
	/// <summary>
	/// Waits the fade in.
	/// </summary>
	private void WaitFadeIn()
	{
		this.StartCoroutine(this.WaitFadeInCoroutine());
	}
	
	/// <summary>
	/// Waits the fade in coroutine.
	/// </summary>
	/// <returns>
	/// The fade in coroutine.
	/// </returns>
	private IEnumerator WaitFadeInCoroutine()
	{
		bool fade = true;
		AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal,
		delegate()
		{
			fade = false;
		});
		
		while (fade == true) yield return 0;
	}
	
	/// <summary>
	/// Destroies the controller.
	/// </summary>
	public void DestroyController()
	{
		// Each object is null-checked, so teardown tolerates a partly finished creation.
		// References are cleared so that a repeated call does nothing.
		AbstractManager<SoundManager>.GetInstance().StopSoundZSID(BGM_Number, 0);
		
		AbstractManager<Stage3DCutInManager>.GetInstance().CutInDestroy();
		
		if (this.YorihimeObj != null)
		{
			Destroy(this.YorihimeObj);
			this.YorihimeObj = null;
			this.YorihimeInfo = null;
		}
		
		if (this.ShipObj != null)
		{
			Destroy(this.ShipObj);
			this.ShipObj = null;
		}
		
		if (this.BikuObj != null)
		{
			Destroy(this.BikuObj);
			this.BikuObj = null;
		}
		
		if (this.LoginBonusScreen != null)
		{
			Destroy(this.LoginBonusScreen);
			this.LoginBonusScreen	= null;
			this.ScreenModel		= null;
		}
		
		if (this.LoginBonusFish != null)
		{
			// Handlers are detached before the fish object is destroyed, so the trigger components
			// no longer reference this controller.
			this.FishModel.SoundTrigger.PlaySoundDirectEvent	-= this.AnimationSoundPlayDirect;
			
			for (int loop = 0; loop < this.FishModel.DirectSoundTriggers.Length; loop++)
			{
				this.FishModel.DirectSoundTriggers[loop].PlaySoundDirectEvent -= this.AnimationSoundPlayDirect;
			}
			
			this.FishModel.SkipButton.ButtonDownEvent -= this.SkipDown;
			
			Destroy(this.LoginBonusFish);
			this.LoginBonusFish	= null;
			this.FishModel		= null;
		}
	}
	
	/// <summary>
	/// Fishes the animation finish.
	/// </summary>
	private void FishAnimationFinish()
	{
		this.FinishedAnimation = true;
	}
	
	/// <summary>
	/// Animations the sound play direct.
	/// </summary>
	/// <param name='play_Sound_id'>
	/// Play_ sound_id.
	/// </param>
	private void AnimationSoundPlayDirect(int play_Sound_id)
	{
		// Guards against a missing SoundManager instance, since animation events may still fire
		// while it is unavailable.
		if (AbstractManager<SoundManager>.GetInstance() != null)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(play_Sound_id, 0);
		}
	}
	
	/// <summary>
	/// Skips the down.
	/// </summary>
	/// <param name='button'>
	/// Button.
	/// </param>
	private void SkipDown(tk2dButton button)
	{
		// Skip can be toggled any number of times while selection is open. The SkipOn and SkipOff
		// objects mirror the current state, and ExecLoginBonusCoroutine reads skipOn once a fish
		// is touched.
		if (this.TouchFishIndex == -1)
		{
			AbstractManager<SoundManager>.GetInstance().PlaySound(2, 0);
			this.skipOn = !this.skipOn;
			
			if (this.skipOn == true)
			{
				this.FishModel.SkipOn.SetActive(true);
				this.FishModel.SkipOff.SetActive(false);
			}
			else
			{
				this.FishModel.SkipOn.SetActive(false);
				this.FishModel.SkipOff.SetActive(true);
			}
		}
	}
}
