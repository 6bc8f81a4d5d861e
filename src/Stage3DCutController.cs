using UnityEngine;
using System.Collections;

/// <summary>
/// Stage3 d cut controller.
/// </summary>
public class Stage3DCutController : MonoBehaviour
{
	/// <summary>
	/// The ship anchor.
	/// </summary>
	public GameObject ShipAnchor;
	
	/// <summary>
	/// The yorihime anchor.
	/// </summary>
	public GameObject YorihimeAnchor;
	
	/// <summary>
	/// The ship object.
	/// </summary>
	private GameObject	ShipObject;
	
	/// <summary>
	/// The yorihime model object.
	/// </summary>
	private GameObject	YorihimeModelObject;
	
	/// <summary>
	/// The yorihime model.
	/// </summary>
	private YORIHIMEModel YorihimeModel;
	
	/// <summary>
	/// The yorihime info.
	/// </summary>
	private YORIHIMEInfoModel YorihimeInfo;
	
	/// <summary>
	/// The camera animator.
	/// </summary>
	public Animator CameraAnimator;
	
	/// <summary>
	/// The animation status.
	/// </summary>
	public Stage3DCutInStatus[] AnimationStatus;
	
	/// <summary>
	/// The m_ camera animtion triiger.
	/// </summary>
	private CameraAnimtionTrigger m_CameraAnimationTriiger = null;
	
	/// <summary>
	/// The animation start.
	/// </summary>
	private bool AnimationStart;
	
	/// <summary>
	/// The animation end.
	/// </summary>
	private bool AnimationEnd;
	
	/// <summary>
	/// The type of the cut animation.
	/// </summary>
	public enum CutAnimationType
	{
		/// <summary>
		/// Values are cast to int to index AnimationStatus, so the inspector array must keep one
		/// entry per member in this exact order; inserting or reordering members shifts every
		/// lookup.
		/// </summary>
		Winner,
		Fiver,
		LoginStart,
		LoginFish1,
		LoginFish2,
		LoginFish3,
		LoginFish4,
		LoginFishSkip,
	}
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		// The camera animator's object must carry a CameraAnimtionTrigger; its play and finish
		// events drive the AnimationStart and AnimationEnd flags the playback coroutine waits on.
		this.m_CameraAnimationTriiger = this.CameraAnimator.gameObject.GetComponent<CameraAnimtionTrigger>();
		this.m_CameraAnimationTriiger.AnimationPlay += this.AnimationStartEvent;
		this.m_CameraAnimationTriiger.AnimationFinish += this.AnimationEndEvent;
		
		this.AnimationEnd = false;
	}
	
	/// <summary>
	/// Animations the start event.
	/// </summary>
	private void AnimationStartEvent()
	{
		this.AnimationStart = true;
	}
	
	/// <summary>
	/// Animations the end event.
	/// </summary>
	private void AnimationEndEvent()
	{
		this.AnimationEnd = true;
	}
	
	/// <summary>
	/// Models the load.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void ModelLoad(CutAnimationType type, Handler Finish)
	{
		this.StartCoroutine(this.ModelLoadCoroutine(type, Finish));
	}
	
	/// <summary>
	/// Models the load coroutine.
	/// </summary>
	/// <returns>
	/// The load coroutine.
	/// </returns>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	private IEnumerator ModelLoadCoroutine(CutAnimationType type, Handler Finish)
	{
		// The factory reports completion through a callback, so this flag is polled once per frame
		// until the model arrives; if the callback never fires, Finish is never called.
		bool loop = true;
		
		if (AnimationStatus[(int)type].YorihimeModelEnable == true)
		{
			AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.YORIHIME,
			delegate(GameObject obj){
				YorihimeModelObject = obj;
				loop = false;
			});
			while (loop == true) yield return 0;
			
			// YorihimeInfo and YorihimeModel are only set when the status enables the Yorihime
			// model; PlayCameraAnimation reads YorihimeInfo whenever a Yorihime trigger name is
			// set, so the two settings must agree.
			YorihimeInfo							= YorihimeModelObject.GetComponent<YORIHIMEInfoModel>();
			
			YorihimeModelObject.transform.parent 	= this.YorihimeAnchor.transform;
			YorihimeModelObject.transform.localScale 		= Vector3.one;
			YorihimeModelObject.transform.localPosition 	= Vector3.zero;
			YorihimeModelObject.transform.localRotation 	= Quaternion.Euler(Vector3.zero);
			YorihimeModel							= YorihimeInfo.YorihimeModel;
			// Moving the model onto the cut-in layer lets the cut-in camera render it.
			YorihimeModelObject.gameObject.ChangeLayer(AbstractManager<Stage3DCutInManager>.GetInstance().Stage3DCutLayer);
			
			// Puts the character and rod into the cut-in's starting pose before any camera trigger
			// fires.
			YorihimeInfo.YorihimeAnima.SetTrigger(this.YorihimeModel.AnimationTriggerName[this.YorihimeModel.CutInInitTriggerNum]);
			if (YorihimeInfo.RodAnima != null)
			{
				YorihimeInfo.RodAnima.SetTrigger(this.YorihimeModel.AnimationTriggerName[this.YorihimeModel.CutInInitTriggerNum]);
			}
		}
		
		if (AnimationStatus[(int)type].ShipModelEnable == true)
		{
			// The flag is reused, so it is reset here; when the Yorihime step was skipped it is
			// still true from its declaration.
			loop = true;
			AbstractManager<PlayerModelFactory>.GetInstance().CreatePlayerModel(PlayerModelFactory.PlayerModelType.Ship,
			delegate(GameObject obj){
				this.ShipObject = obj;
				loop = false;
			});
			while (loop == true) yield return 0;
			
			this.ShipObject.transform.parent 		= this.ShipAnchor.transform;
			this.ShipObject.transform.localScale 	= Vector3.one;
			this.ShipObject.transform.localPosition = Vector3.zero;
			this.ShipObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			this.ShipObject.gameObject.ChangeLayer(AbstractManager<Stage3DCutInManager>.GetInstance().Stage3DCutLayer);
		}
		
		// Finish runs after every enabled model is parented and layered, or at once when neither
		// model is enabled.
		Finish();
	}
	
	/// <summary>
	/// Models the destroy.
	/// </summary>
	public void ModelDestroy()
	{
		if (this.YorihimeModelObject != null)
		{
			// The ship has no cached component to clear, so only the Yorihime reference is nulled
			// here; both object fields keep pointing at destroyed objects, which Unity's null
			// check then treats as null.
			this.YorihimeModel = null;
			Destroy(this.YorihimeModelObject);
		}
		
		if (this.ShipObject != null)
		{
			Destroy(this.ShipObject);
		}
	}
	
	/// <summary>
	/// Starts the CutInAnimation.
	/// </summary>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	public void Start3DCutAnimation(CutAnimationType type, Handler Finish)
	{
		this.StartCoroutine(this.PlayCameraAnimation(type, Finish));
	}
	
	/// <summary>
	/// Plaies the camera animation.
	/// </summary>
	/// <returns>
	/// The camera animation.
	/// </returns>
	/// <param name='type'>
	/// Type.
	/// </param>
	/// <param name='Finish'>
	/// Finish.
	/// </param>
	private IEnumerator PlayCameraAnimation(CutAnimationType type, Handler Finish)
	{
		// Cleared first so that an end event left over from an earlier cut-in cannot end this wait
		// early.
		this.AnimationEnd	= false;
		
		//YorihimeAnimation
		if (AnimationStatus[(int)type].PlayYorihimeTriggerName != string.Empty)
		{
			YorihimeInfo.YorihimeAnima.SetTrigger(AnimationStatus[(int)type].PlayYorihimeTriggerName);
			if (YorihimeInfo.RodAnima != null)
			{
				YorihimeInfo.RodAnima.SetTrigger(AnimationStatus[(int)type].PlayYorihimeTriggerName);
			}
		}
		
		this.CameraAnimator.SetTrigger(AnimationStatus[(int)type].PlayCameraTriggerName);
		
		while (this.AnimationEnd == false) yield return 0;
		
		// Each inner step may fade to black, swap the camera clip while the screen is black, and
		// fade back in once the new clip has begun; with an empty InnerStatus only the main clip
		// plays.
		for (int loop = 0; loop < AnimationStatus[(int)type].InnerStatus.Length; loop++)
		{
			bool FadeLoop = false;
			if (AnimationStatus[(int)type].InnerStatus[loop].FadeChage == true)
			{
				FadeLoop = true;
				
				AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, AnimationStatus[(int)type].InnerStatus[loop].FadeOutFrame,
				delegate(){
					FadeLoop = false;
				});
			}
			
			while (FadeLoop == true) yield return 0;
			
			// Both flags are cleared before the trigger so that only events from the clip started
			// here count.
			this.AnimationStart	= false;
			this.AnimationEnd	= false;
			
			this.CameraAnimator.SetTrigger(AnimationStatus[(int)type].InnerStatus[loop].PlayTriggerName);
			
			while (this.AnimationStart == false) yield return 0;
			
			// The fade-in starts only after the new clip reports that it has started, so the cut
			// stays hidden behind black.
			if (AnimationStatus[(int)type].InnerStatus[loop].FadeChage == true)
			{
				AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, AnimationStatus[(int)type].InnerStatus[loop].FadeInFrame, delegate() {});
			}
			
			while (this.AnimationEnd == false) yield return 0;
		}
		
		Finish();
	}
	
	// Use this for initialization
	private void Start()
	{

	}
	
	// Update is called once per frame
	private void Update()
	{
	}
}

/// <summary>
/// Stage3 d cut in status.
/// </summary>
[System.Serializable]
public class Stage3DCutInStatus
{
	/// <summary>
	/// The animation status.
	/// </summary>
	[System.Serializable]
	public struct Stage3DCutInInnerStatus
	{
		/// <summary>
		/// The name of the play trigger.
		/// </summary>
		public string PlayTriggerName;
		
		/// <summary>
		/// The fade chage.
		/// </summary>
		public bool FadeChage;
		
		/// <summary>
		/// The fade out frame.
		/// </summary>
		public float FadeOutFrame;
		
		/// <summary>
		/// The fade in frame.
		/// </summary>
		public float FadeInFrame;
	}
	
	/// <summary>
	/// The yorihime model enable.
	/// </summary>
	public bool	YorihimeModelEnable;
	
	/// <summary>
	/// The ship model enable.
	/// </summary>
	public bool	ShipModelEnable;
	
	/// <summary>
	/// The name of the play camera trigger.
	/// </summary>
	public string PlayCameraTriggerName;
	
	/// <summary>
	/// The name of the play yorihime trigger.
	/// </summary>
	public string PlayYorihimeTriggerName;
	
	/// <summary>
	/// The inner status.
	/// </summary>
	public Stage3DCutInInnerStatus[] InnerStatus;
}
