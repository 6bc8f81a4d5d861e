/*
 * Resizable window like SimpleWindowController, with control over rendering layers added. Update
 * picks the active preset by the same rules, but calls SetWindowSize only when the chosen index
 * differs from NowSelectWindowNum. SetWindowDepth moves the screen, inner and overlay roots
 * between two sets of layers. The overlay roots follow the active preset's
 * UpperDonwFrameInOverCamera flag. NowCameraViewPortY turns the last chosen preset's clip
 * rectangle into a world-space height.
 */
using UnityEngine;


[ExecuteInEditMode()]
public class WindowController : MonoBehaviour
{
	public WindowStatus[] Status;

	public WindowCenterController WindowCenterObject;
	public GameObject UpMoveRoot;
	public GameObject LowMoveRoot;
	public GameObject WindowRoot;
	public GameObject InnerObjectAnchor;

	public float DefaultHeight;

	public WindowSizeMoveValue MoveValue;
	private float NowHeight;
	private int lastChangeNum;


	public Camera InnerCamera;
	private tk2dClippedCamera InnerCliped;


	public GameObject[] OverLayerRoot;
    public GameObject[] ScreenLayerRoot;
    public GameObject[] InnerLayerRoot;

    /// <summary>
    /// Value 1 selects the second layer set; any other value behaves like 0.
    /// </summary>
    private int DepthType;

    /// <summary>
    /// Layers by DepthType: 1 gives screen 21, over 20 and inner 19; otherwise screen 10, over 18
    /// and inner 16.
    /// </summary>
    private int ScreenLayer
    {
        get
        {
            if(DepthType == 1)return 21;
            else return 10;
        }
    }

    private int OverLayer
    {
        get
        {
            if(DepthType == 1)return 20;
            else return 18;
        }
    }

    private int InnerLayer
    {
        get
        {
            if(DepthType == 1)return 19;
            else return 16;
        }
    }

    /// <summary>
    /// Index of the preset chosen last; NowCameraViewPortY reads its rectangle.
    /// </summary>
    public int LastChangeNum
    {
        get
        {
            return lastChangeNum;
        }
    }

    /// <summary>
    /// Stored by SetWindowSize so SetWindowDepth can pick the overlay layer; it is null until the
    /// first resize.
    /// </summary>
    private WindowStatus NowWindowStatus;

    /// <summary>
    /// -1 makes the first Update apply a preset.
    /// </summary>
    private int NowSelectWindowNum;

    public EffectTrigger Trigger;

	// Use this for initialization
	void Awake ()
	{
		if(WindowCenterObject == null){
			NowHeight = DefaultHeight;
		}else{
			NowHeight = WindowCenterObject.GetNowHeight();
		}

		WindowCenterObject.SetNowHeight(NowHeight);
		
		InnerCliped = InnerCamera.gameObject.GetComponent<tk2dClippedCamera>();

        DepthType = 0;

        NowSelectWindowNum = -1;
	}

	/// <summary>
	/// The rectangle's y values are given in a space ScreenMaxHeight tall and are turned into
	/// screen fractions, flipped because screen y grows upward. For example, ScreenMaxHeight 1280
	/// and a bottom y of 1230 give 0.96, which is a point 4% of the screen height above the bottom.
	/// The result is the world-space distance between the top and bottom edges.
	/// </summary>
	public float NowCameraViewPortY(){
		Camera cam = AbstractManager<ScreenManager>.GetInstance().NowScreenCamera;
		float ScreenHeight = AbstractManager<NewGameManager>.GetInstance().ScreenMaxHeight;
		
		float LeftDown = Status[this.lastChangeNum].InnerCameraBottomRight.y / ScreenHeight;
		float RightUp = Status[this.lastChangeNum].InnerCameraTopLeft.y / ScreenHeight;

		float ViewPortY = cam.ScreenToWorldPoint(new Vector3(0,
									Screen.height - ( Screen.height * LeftDown ),0)).y;

		float ViewPortY2 = cam.ScreenToWorldPoint(new Vector3(0,
									Screen.height - ( Screen.height * RightUp ),0)).y;
		
		float ViewPortHeight = ViewPortY2 - ViewPortY;

        return ViewPortHeight;
	}

	void Start ()
	{

	}

	void Update ()
	{
		if(Status != null)
		{
			// Status[0] is the default when no preset is InnerVisible.
			WindowStatus NowWindowStatus = Status.Length > 0 ? Status[0] : null;
			
			int TargetType = 0;
			if(Status.Length > 0){
			
				bool Change = false;
				for(int i = 0;i < Status.Length;i++)
				{
					if(Change){
						Status[i].Visible = false;
						Status[i].InnerVisible = false;
					}
					
					if(Status[i].Visible && !Status[i].InnerVisible){
						Status[i].InnerVisible = true;
						Change = true;
						lastChangeNum = i;
						
						for(int j = (i-1);j >= 0;j--){
							Status[j].Visible = false;
							Status[j].InnerVisible = false;
						}
					}
				}
				
				if(!Change){
					for(int i = 1;i < Status.Length;i++){
						if(i == lastChangeNum){
							Status[i].Visible = true;
							Status[i].InnerVisible = true;
						}else{
							Status[i].Visible = false;
							Status[i].InnerVisible = false;
						}
					}
				}

				Change = false;
				for(int i = 0;i < Status.Length;i++){
					if(Status[i].InnerVisible){
						NowWindowStatus = Status[i];
						TargetType = i;
						Change = true;
						break;
					}
				}
				
				if(!Change){
					Status[0].Visible = true;
					Status[0].InnerVisible = true;
					lastChangeNum = 0;
				}
				
				// Resizes only when the active index changes, or the first time.
				if(NowSelectWindowNum == -1 || TargetType != NowSelectWindowNum)
				{
					NowSelectWindowNum = TargetType;
					SetWindowSize(NowWindowStatus);
				}
			}
		}
	}

    
	public void SelectWindowSize(int num)
	{
		if(Status.Length <= num)return;

		for(int i = 0;i < Status.Length;i++){
			if(i == num){
				Status[num].Visible = true;
				// InnerVisible stays false, so the next Update treats num as a fresh pick and
				// clears the others; the index already matches, so it does not resize twice.
				Status[num].InnerVisible = false;
				lastChangeNum = num;
			}else{
				Status[i].Visible = false;
				Status[i].InnerVisible = false;
			}
		}

        NowSelectWindowNum = num;
        
		
        
		SetWindowSize(Status[num]);
	}

    public void SetWindowDepth(int depth)
    {
        DepthType = depth;

        // Null entries are skipped.
        for(int i = 0;i < ScreenLayerRoot.Length;i++){
            if(ScreenLayerRoot[i] != null){
                GameObjectExtension.ChangeLayer(ScreenLayerRoot[i],ScreenLayer);
            }
        }

        for(int i = 0;i < InnerLayerRoot.Length;i++){
            if(InnerLayerRoot[i] != null){
                GameObjectExtension.ChangeLayer(InnerLayerRoot[i],InnerLayer);
            }
        }

        // Overlay roots move only once a preset has been applied; the preset's flag chooses the
        // over layer or the screen layer.
        if(NowWindowStatus != null)
        {
            if(NowWindowStatus.UpperDonwFrameInOverCamera){
                SetObjectLayer(OverLayer);
            }else{
                SetObjectLayer(ScreenLayer);
            }
        }
    }
	
	private void SetWindowSize(WindowStatus status)
	{
        NowWindowStatus = status;

		NowHeight = status.WindowHeight;

		float OldNowHeight = WindowCenterObject.GetNowHeight();
		// Unlike SimpleWindowController, this always sets the height and moves the roots.
		WindowCenterObject.SetNowHeight(NowHeight);
			float HeightTransY = (NowHeight - DefaultHeight) / MoveValue.MoveWidth * MoveValue.MoveTransformX;
			SetUpLowRootTransY(HeightTransY/2);

		if(InnerCliped == null)
		{
			InnerCliped = InnerCamera.gameObject.GetComponent<tk2dClippedCamera>();
		}

		InnerCliped.SetPositions(status.InnerCameraTopLeft,status.InnerCameraBottomRight);
	}

    /// <summary>
    /// Moves each non-null overlay root to the given layer.
    /// </summary>
    public void SetObjectLayer(int layer)
    {
        if(OverLayerRoot != null)
        {
            for(int i = 0;i < OverLayerRoot.Length;i++){
                if(OverLayerRoot[i] != null){
                    GameObjectExtension.ChangeLayer(OverLayerRoot[i],layer);
                }
            }
        }
    }

	/// <summary>
	/// Sets absolute y positions: the top root goes to +TransY and the low root to -TransY.
	/// </summary>
	private void SetUpLowRootTransY(float TransY)
	{
		Vector3 pos = UpMoveRoot.transform.localPosition;
		pos.y = TransY;
		UpMoveRoot.transform.localPosition = pos;
        
		pos = LowMoveRoot.transform.localPosition;
		pos.y = -TransY;
		LowMoveRoot.transform.localPosition = pos;

	}

}
