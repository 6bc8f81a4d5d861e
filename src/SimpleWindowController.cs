/*
 * Controls a resizable dialog with preset sizes in Status. Each frame, Update decides which preset
 * is active. A preset newly marked Visible, but not yet InnerVisible, wins and clears the others;
 * otherwise the last chosen preset is kept; if none is left, preset 0 is restored. The active
 * preset sets the frame height, moves the top and bottom roots apart in proportion to the height,
 * and sets the inner clip camera's rectangle. SelectWindowSize picks a preset from code, and the
 * yes/no buttons forward to YESEvent and NoEvent. ExecuteInEditMode makes this run in the editor
 * as well.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class SimpleWindowController : MonoBehaviour
{
	public GameObject WindowRoot;

	public SimpleWindowStatus[] Status;

	public SimpleWindowCenterController WindowCenterObject;
	public GameObject UpMoveRoot;
	public GameObject BottomMoveRoot;
	public GameObject InnerObjectAnchor;

	public float DefaultHeight;

	public WindowSizeMoveValue MoveValue;
	private float NowHeight;
	/// <summary>
	/// Index of the preset chosen last; Update reapplies it when no new pick appears.
	/// </summary>
	private int LastChangeNum;

	public Camera InnerCamera;
	private tk2dClippedCamera InnerCliped;

	public GameObject SingleButtonRoot;
	private SimpleWindowButtonModel SingleButtonModel;
	public GameObject DoubleButtonRoot;
	private SimpleWindowButtonModel DoubleButtonModel;
	public GameObject DoubleButtonRoot_NoYes;
	private SimpleWindowButtonModel DoubleButtonModel_NoYes;
	
	public tk2dTextMesh UpText;
	public tk2dTextMesh MidleText;

	public Handler YESEvent;
	public Handler NoEvent;

	public GameObject ConnectIconRoot;

	// Use this for initialization
	void Awake ()
	{
		LastChangeNum = 0;
		// Preset 0 is the starting preset, so Status needs at least one entry.
		Status[LastChangeNum].Visible = true;
		Status[LastChangeNum].InnerVisible = true;

		if(WindowCenterObject == null){
			NowHeight = DefaultHeight;
		}else{
			// Starts from the center object's remembered height, or its background height if none
			// is set.
			NowHeight = WindowCenterObject.GetNowHeight();
		}

		WindowCenterObject.SetNowHeight(NowHeight);
		
		InnerCliped = InnerCamera.gameObject.GetComponent<tk2dClippedCamera>();

		SingleButtonModel = SingleButtonRoot.GetComponent<SimpleWindowButtonModel>();
		// The single layout's only button means yes; in both double layouts, button 0 means yes
		// and button 1 means no.
		SingleButtonModel.Buttons[0].ButtonDownEvent += YesDonwEvent;

		DoubleButtonModel = DoubleButtonRoot.GetComponent<SimpleWindowButtonModel>();
		DoubleButtonModel.Buttons[0].ButtonDownEvent += YesDonwEvent;
		DoubleButtonModel.Buttons[1].ButtonDownEvent += NoDownEvent;
		
		DoubleButtonModel_NoYes = DoubleButtonRoot_NoYes.GetComponent<SimpleWindowButtonModel>();
		DoubleButtonModel_NoYes.Buttons[0].ButtonDownEvent += YesDonwEvent;
		DoubleButtonModel_NoYes.Buttons[1].ButtonDownEvent += NoDownEvent;
		
		ConnectIconRoot.SetActive(false);


	}

	void YesDonwEvent (tk2dButton button)
	{
		if(YESEvent != null){
			YESEvent();
		}
	}

	void NoDownEvent (tk2dButton button)
	{
		if(NoEvent != null){
			NoEvent();
		}
	}
	
	void Start ()
	{
	}

	void Update ()
	{
		if(Status != null && Status.Length > 0)
		{
			SimpleWindowStatus NowWindowStatus = Status[0];
			
			bool Change = false;
			for(int i = 0;i < Status.Length;i++)
			{
				// Once a fresh pick is found, every later preset is cleared before it is checked,
				// so the lowest-index pick wins.
				if(Change){
					Status[i].Visible = false;
					Status[i].InnerVisible = false;
				}
				
				// Visible without InnerVisible marks a fresh request, such as ticking Visible on
				// preset 2 in the inspector.
				if(Status[i].Visible && !Status[i].InnerVisible){
					Status[i].InnerVisible = true;
					Change = true;
					LastChangeNum = i;
					
					// Clears every preset before the new pick.
					for(int j = (i-1);j >= 0;j--){
						Status[j].Visible = false;
						Status[j].InnerVisible = false;
					}
				}
			}
			
			if(!Change){
				// Starts at 1, so preset 0 is left as it is here; the fallback below restores it
				// if nothing else is on.
				for(int i = 1;i < Status.Length;i++){
					if(i == LastChangeNum){
						Status[i].Visible = true;
						Status[i].InnerVisible = true;
					}else{
						Status[i].Visible = false;
						Status[i].InnerVisible = false;
					}
				}
			}

			Change = false;
			// The first InnerVisible preset becomes the active one.
			for(int i = 0;i < Status.Length;i++){
				if(Status[i].InnerVisible){
					NowWindowStatus = Status[i];
					Change = true;
					break;
				}
			}
			
			if(!Change){
				Status[0].Visible = true;
				Status[0].InnerVisible = true;
				LastChangeNum = 0;
			}
			
			// Runs every frame; SetWindowSize moves the frame only when the height differs.
			SetWindowSize(NowWindowStatus);
		}
	}

	public void SelectWindowSize(int num,bool ConnectIcon = false)
	{
		// An index past the end is ignored.
		if(Status.Length <= num)return;

		for(int i = 0;i < Status.Length;i++){
			if(i == num){
				// Sets both flags, so the next Update sees no fresh pick and keeps LastChangeNum.
				Status[i].Visible = true;
				Status[i].InnerVisible = true;
			}else{
				Status[i].Visible = false;
				Status[i].InnerVisible = false;
			}
		}

		LastChangeNum = num;

		SetWindowSize(Status[num]);

		// The connect icon is shown only through this call; Awake hides it.
		ConnectIconRoot.SetActive(ConnectIcon);
	}
	
	private void SetWindowSize(SimpleWindowStatus status)
	{
		NowHeight = status.WindowHeight;

		float OldNowHeight = WindowCenterObject.GetNowHeight();
		if(OldNowHeight != NowHeight){
			WindowCenterObject.SetNowHeight(NowHeight);
			// Example: DefaultHeight 220, NowHeight 320, MoveWidth 100 and MoveTransformX 50 give
			// 50, so each root moves 25.
			float HeightTransY = (NowHeight - DefaultHeight) / MoveValue.MoveWidth * MoveValue.MoveTransformX;
			SetUpLowRootTransY(HeightTransY/2);
		}

		if(InnerCliped == null)
		{
			// Fetched here if it was not cached yet.
			InnerCliped = InnerCamera.gameObject.GetComponent<tk2dClippedCamera>();
		}

		InnerCliped.SetPositions(status.InnerCameraTopLeft,status.InnerCameraBottomRight);
	}

	/// <summary>
	/// Sets absolute y positions: the top root goes to +TransY and the bottom root to -TransY.
	/// </summary>
	private void SetUpLowRootTransY(float TransY)
	{
		Vector3 pos = UpMoveRoot.transform.localPosition;
		pos.y = TransY;
		UpMoveRoot.transform.localPosition = pos;
        
		pos = BottomMoveRoot.transform.localPosition;
		pos.y = -TransY;
		BottomMoveRoot.transform.localPosition = pos;

	}

}
