/*
 * Runs a horizontal carousel: a main object with two clones placed addWidth to its right and left,
 * all moved together. Update either starts a drag coroutine when the mouse button is held over the
 * swipe collider, or eases the row back to x = 0. With AutoSwipe on, it also counts idle frames
 * and then slides the row left on its own. When the offset passes ChegeSwipeWidth either way, the
 * handler picked by SetFinishHandler steps a page or index in another manager and asks for a
 * redraw. SetViewController and InitSwipeCollider must run before InitSwipeModel, which registers
 * the clones and falls back to m_BaseCollider.
 */
using System.Collections;
using UnityEngine;

public class HomeSwipeManager : AbstractManager<HomeSwipeManager>
{

	/// <summary>
	/// Chosen per screen type by SetFinishHandler and called with 0 when the row passes
	/// ChegeSwipeWidth to the right, 1 when it passes to the left.
	/// </summary>
	private HandlerINT SwipeFinish;

	private int MainID;
	private GameObject MainObject;
	private int Sub_RID;
	private GameObject SubObject_R;
	private int Sub_LID;
	private GameObject SubObject_L;


	private BoxCollider m_SwipeCollider;
	private BoxCollider m_BaseCollider;
	private Camera m_SwipeCamera;


	public float HomeBannerSwipeWidth = 4.0f;
	public float SwipeWidth;
	public float ButtonPossibleWidth = 0.1f;
	public float ChegeSwipeWidth;
	public float ChangeAutoTime = 300.0f;

	/// <summary>
	/// Number of steps NextObjAutoMove splits ChegeSwipeWidth into; with ChegeSwipeWidth 2 and
	/// MoveTime 10 the row moves 0.2 per frame and passes -2 after about 11 frames.
	/// </summary>
	public float MoveTime = 10.0f;
	private HomeInnerViewController InnerViewController;


	private bool UpdateFlg;
	private Coroutine SwipeCheck;

	private bool AutoSwipe;
	private float WaitTime;

	private bool isAutoRunning;

	/// <summary>
	/// Only ever set to 1, so auto slide always moves the row toward negative x and lands on the
	/// right-hand neighbour.
	/// </summary>
	private int slideDir;

	private float addWidth;

	/// <summary>
	/// Sum of per-frame world x deltas of the current drag, reset when a drag starts and every idle
	/// frame.
	/// </summary>
	private float swipeLengthx;
	public float SwipeLength_X
	{
		get { return swipeLengthx; }
	}

	public bool SwipeFlg
	{
		// True while the drag coroutine is running; its finish callback clears SwipeCheck.
		get { return (SwipeCheck != null); }
	}
	void Awake()
	{
		UpdateFlg		= false;
		AutoSwipe		= false;
		isAutoRunning	= false;
		slideDir = 1;
	}

	///======================================================
	/// View Controller
	///======================================================
	public void SetViewController(HomeInnerViewController controller)
	{
		InnerViewController = controller;
	}

	public void InitSwipeCollider(BoxCollider collider, Camera camera)
	{
		m_BaseCollider = collider;
		m_SwipeCollider = collider;
		m_SwipeCamera = camera;
	}

	public void InitSwipeModel(GameObject o, int mainID, HomeFactory.HomeScreenType type, int stateID, bool auto, BoxCollider collider)
	{
		// Destroys the previous clones but not the previous main object, which the caller still
		// owns.
		SwipeClear();

		MainID			= mainID;
		MainObject		= o;

		SubObject_R = (GameObject)GameObject.Instantiate(o);
		SubObject_R.name = "SubObject_R";

		SubObject_L = (GameObject)GameObject.Instantiate(o);
		SubObject_L.name = "SubObject_L";

		// The Home screen uses HomeBannerSwipeWidth; every other type uses SwipeWidth.
		addWidth = (type == HomeFactory.HomeScreenType.Home) ? HomeBannerSwipeWidth : SwipeWidth;

		Vector3 np = MainObject.transform.position;
		np.x = np.x + addWidth;
		SubObject_R.transform.position = np;
		Sub_RID = InnerViewController.AddModel(SubObject_R.GetComponent<HomeInnerModel_Move>(), type, stateID);

		np = MainObject.transform.position;
		np.x = np.x - addWidth;
		SubObject_L.transform.position = np;
		Sub_LID = InnerViewController.AddModel(SubObject_L.GetComponent<HomeInnerModel_Move>(), type, stateID);

		SetFinishHandler(type, stateID);

		m_SwipeCollider = (collider != null) ? collider : m_BaseCollider;

		AutoSwipe = auto;
		isAutoRunning = false;
		WaitTime = 0;
	}

	private void SetFinishHandler(HomeFactory.HomeScreenType type, int stateID)
	{
		// Types without a case leave SwipeFinish null from SwipeClear, so passing the threshold
		// only plays the sound.
		switch(type)
		{
			case HomeFactory.HomeScreenType.Team:
				SwipeFinish = SwipeFinish_UnitSelect;
				break;
			case HomeFactory.HomeScreenType.Quest:
				SwipeFinish = SwipeFinish_UnitSelect;
				break;
			case HomeFactory.HomeScreenType.Gatya:
				// Gatya state 0 steps the banner index; any other state steps the page index.
				if(stateID != 0)
				{
					SwipeFinish = SwipeFinish_Gatya;
				}
				else
				{
					SwipeFinish = SwipeFinish_Gatya01;
				}
				break;
			case HomeFactory.HomeScreenType.Shop:
				SwipeFinish = SwipeFinish_Shop01;
				break;
			case HomeFactory.HomeScreenType.Home:
				SwipeFinish = SwipeFinish_Home;
				break;
		}
	}

	/// <summary>
	/// Thresholds are strict, so x equal to ChegeSwipeWidth does not switch. Example:
	/// ChegeSwipeWidth 1.5, addWidth 4, x = 1.6 calls SwipeFinish(0), which moves main to 1.6 - 4 =
	/// -2.4, and centering then eases it back to 0.
	/// </summary>
	private bool SetNowPos(float x, bool sound = true)
	{
		SetObjectPosition(x);

		if(x > ChegeSwipeWidth)	
		{
			if(SwipeFinish != null)
			{
				SwipeFinish(0);
			}
			if(sound) AbstractManager<SoundManager>.GetInstance().PlaySound(6, 0);
			return true;
		}
		else if(x < -ChegeSwipeWidth)	
		{
			if(SwipeFinish != null)
			{
				SwipeFinish(1);
			}
			if(sound) AbstractManager<SoundManager>.GetInstance().PlaySound(6, 0);
			return true;
		}

		return false;
	}

	private void SetObjectPosition(float x)
	{
		
		if(MainObject != null)
		{
			Vector3 np = MainObject.transform.position;
			np.x = x;
			MainObject.transform.position = np;

			np = SubObject_R.transform.position;
			np.x = x + addWidth;
			SubObject_R.transform.position = np;

			np = SubObject_L.transform.position;
			np.x = x - addWidth;
			SubObject_L.transform.position = np;
		}
	}

	public void SetUpdateFlg(bool updateFlg)
	{
		UpdateFlg = updateFlg;
	}

	/// <summary>
	/// p stays at the press point, so nowp is the total offset and the row tracks the pointer
	/// directly, while np gives the frame delta added to swipeLengthx. The loop ends on release,
	/// leaving the collider, either update flag turning off, or a switch. After a switch it keeps
	/// centering until main sits exactly at 0.
	/// </summary>
	private IEnumerator SwipeCheckCoroutine(Handler Finish)
	{
		float nowp;
		Vector3 p = Input.mousePosition;
		Vector3 np = Input.mousePosition;

		bool ChengeScreen = false;

		while(OnColliderCheck())
		{
			if(UpdateFlg)
			{
				if(AbstractManager<HomeInnerScreenManager>.GetInstance().GetInnerUpdateFlg())
				{
					nowp = GetSwipeLength(p, Input.mousePosition);
					swipeLengthx += GetSwipeLength(np, Input.mousePosition);
					np = Input.mousePosition;
					if(SetNowPos(nowp))
					{
						ChengeScreen = true;
						break;
					}
					yield return 0;
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}

		if(ChengeScreen)
		{
			while(true)
			{
				CheckCentering();
				if(MainObject != null)
				{
					Vector3 pos = MainObject.transform.position;
					// The exact comparison terminates because CheckCentering snaps to 0.0f once
					// the remaining step is tiny.
					if(pos.x == 0.0f)
					{
						break;
					}
					else
					{
						yield return 0;
					}
				}
				else
				{
					break;
				}
			}
		}

		Finish();
	}

	void Update()
	{
		if(UpdateFlg && AbstractManager<HomeInnerScreenManager>.GetInstance().GetInnerUpdateFlg())
		{
			if(SwipeCheck == null)
			{
				if(OnColliderCheck())
				{
					// A new press cancels any auto slide and restarts the idle count.
					swipeLengthx = 0.0f;
					isAutoRunning = false;
					WaitTime = 0;
					SwipeCheck = StartCoroutine(SwipeCheckCoroutine(delegate
					{
						SwipeCheck = null;
					}));
				}
				else
				{
					swipeLengthx = 0.0f;
					if(!isAutoRunning)
					{
						CheckCentering();
					}
					else
					{
						NextObjAutoMove();
					}
					if(AutoSwipe)
					{
						// WaitTime is reset only by a new drag or a finished auto slide, so it
						// keeps growing while the slide runs.
						WaitTime += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRate();
						if(WaitTime > ChangeAutoTime)
						{
							slideDir = 1;
							isAutoRunning = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Each call closes a third of the gap to 0: x = 3 becomes 2, then about 1.33; once the step is
	/// under 0.01 (|x| under 0.03) it snaps to 0.
	/// </summary>
	private void CheckCentering()
	{
		if(MainObject != null)
		{
			Vector3 pos = MainObject.transform.position;
			if(pos.x != 0.0f)
			{
				float taa = (-pos.x) / 3.0f;
				float valm;
				if(Mathf.Abs(taa) < 0.01)
				{
					valm = 0.0f;
				}
				else
				{
					valm = pos.x + taa;
				}
				SetObjectPosition(valm);
			}
		}
	}

	private void NextObjAutoMove()
	{
		if(MainObject != null && SubObject_R != null)
		{
			Vector3 pos = MainObject.transform.position;
			// Constant step per frame; a switch ends the slide and restarts the idle count.
			float p = ChegeSwipeWidth / MoveTime;
			float valm = pos.x - (p * slideDir);
			bool ret = SetNowPos(valm, false);
			if(ret == true)
			{
				isAutoRunning = false;
				WaitTime = 0;
			}
		}
	}

	/// <summary>
	/// True only while the left button is held and a ray from m_SwipeCamera hits m_SwipeCollider
	/// within 150 units.
	/// </summary>
	private bool OnColliderCheck()
	{
		if(m_SwipeCollider != null && Input.GetMouseButton(0))
		{
			Ray r = m_SwipeCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(m_SwipeCollider.Raycast(r, out hit, 150.0f))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Converts both screen points through the swipe camera and returns only the world-space x
	/// difference; positive means movement toward +x.
	/// </summary>
	public float GetSwipeLength(Vector3 startpos,Vector3 endpos)
	{
		Vector3 p1= m_SwipeCamera.ScreenToWorldPoint(startpos);
		Vector3 p2= m_SwipeCamera.ScreenToWorldPoint(endpos);

		Vector3 resut = p2-p1;
		return resut.x;
	}

	/// <summary>
	/// Also turns UpdateFlg off, so SetUpdateFlg(true) is needed before swiping works again.
	/// </summary>
	public void SwipeClear()
	{
		if(SwipeCheck != null)
		{
			StopCoroutine(SwipeCheck);
			SwipeCheck = null;
		}
		
		if(MainObject != null)
		{
			MainObject = null;
		}

		if(SubObject_R != null)
		{
			InnerViewController.RemoveModel(Sub_RID);
			GameObject.Destroy(SubObject_R);
			SubObject_R = null;
		}

		if(SubObject_L != null)
		{
			InnerViewController.RemoveModel(Sub_LID);
			GameObject.Destroy(SubObject_L);
			SubObject_L = null;
		}

		UpdateFlg = false;
		SwipeFinish = null;
	}

	public int GetSwipeScreen_R_ID()
	{
		return Sub_RID;
	}

	public int GetSwipeScreen_L_ID()
	{
		return Sub_LID;
	}

	/// <summary>
	/// Lets a press count as a tap only when the drag stayed small: with the default 0.1, a total
	/// of 0.05 passes and 0.2 does not.
	/// </summary>
	public bool ButtonDownPossible()
	{
		if(Mathf.Abs(swipeLengthx) < ButtonPossibleWidth)
		{
			return true;
		}
		return false;
	}

	public void NextObject(int dir, Handler Finish)
	{
		StartCoroutine(MoveNextCoroutine(dir, Finish));
	}

	/// <summary>
	/// When updates are on, jumps the row to addWidth * dir; with addWidth above ChegeSwipeWidth,
	/// dir 1 triggers SwipeFinish(0) and dir -1 triggers SwipeFinish(1). Finish runs one frame
	/// later, or at once when updates are off.
	/// </summary>
	private IEnumerator MoveNextCoroutine(int dir, Handler Finish)
	{
		float move = 0.0f;
		if(UpdateFlg)
		{
			move = addWidth * dir;
			SetNowPos(move);
			yield return 0;
		}

		Finish();
	}

	/// <summary>
	/// Each handler steps back for id 0 and forward for id 1, then moves main to where the matching
	/// clone stood, shifting the row one spacing so centering eases it back.
	/// </summary>
	private void SwipeFinish_UnitSelect(int id)
	{
		if(id == 0)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().AddNowSelectUnitNumber(-1);
			SetObjectPosition(SubObject_L.transform.position.x);
		}
		else
		{
			AbstractManager<PlayerInfoManager>.GetInstance().AddNowSelectUnitNumber(1);
			SetObjectPosition(SubObject_R.transform.position.x);
		}
		AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.none, 0, 0 , new int[]{0}, null, delegate{});
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(true, true);

	}

	private void SwipeFinish_Gatya(int id)
	{
		if(id == 0)
		{
			AbstractManager<GatyaManager>.GetInstance().AddPageIndex(-1);
			SetObjectPosition(SubObject_L.transform.position.x);
		}
		else
		{
			AbstractManager<GatyaManager>.GetInstance().AddPageIndex(1);
			SetObjectPosition(SubObject_R.transform.position.x);
		}

		// Unlike the other handlers, this one passes false as the first redraw argument.
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true);
	}

	private void SwipeFinish_Gatya01(int id)
	{
		if(id == 0)
		{
			AbstractManager<GatyaManager>.GetInstance().AddBannerIndex(-1);
			SetObjectPosition(SubObject_L.transform.position.x);
		}
		else
		{
			AbstractManager<GatyaManager>.GetInstance().AddBannerIndex(1);
			SetObjectPosition(SubObject_R.transform.position.x);
		}

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(true, true);
	}

	private void SwipeFinish_Shop01(int id)
	{
		if(id == 0)
		{
			AbstractManager<ShopManager>.GetInstance().AddPageIndex(-1);
			SetObjectPosition(SubObject_L.transform.position.x);
		}
		else
		{
			AbstractManager<ShopManager>.GetInstance().AddPageIndex(1);
			SetObjectPosition(SubObject_R.transform.position.x);
		}

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(true, true);
	}

	private void SwipeFinish_Home(int id)
	{
		if(id == 0)
		{
			AbstractManager<HomeBannerManager>.GetInstance().Index--;
			SetObjectPosition(SubObject_L.transform.position.x);
		}
		else
		{
			AbstractManager<HomeBannerManager>.GetInstance().Index++;
			SetObjectPosition(SubObject_R.transform.position.x);
		}

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(true, true);
	}

	void OnDisable()
	{
		// Stops Update's swipe handling and makes a running drag loop exit on its next frame.
		UpdateFlg = false;
	}
}
