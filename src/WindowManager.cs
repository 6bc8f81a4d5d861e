/*
 * Manages one base window and two extra copies of it. LoadWindowObject asks WindowFactory for the
 * window object, and its callback wraps that object and two clones in WindowScreenStatusInfo. The
 * open, close and anchor methods use those instances directly, so the callback must have run
 * before they are called. LastWindow records the window opened most recently, and the camera
 * queries follow it.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowManager : AbstractManager<WindowManager>
{

	WindowScreenStatusInfo WindowInfo;
	List<WindowScreenStatusInfo> AddWindowInfo;
	private WindowScreenStatusInfo LastWindow;

	private bool NowOpen;

	public bool NowOpenWindow{
		get{
			return NowOpen;
		}
	}

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	
	}

	public Camera GetInnerCamera(){
		return (LastWindow ?? WindowInfo).controller.InnerCamera;
	}

	public float GetInnerCameraViewPortY(){
		WindowScreenStatusInfo info = LastWindow;
		if(info == null){
			info = WindowInfo;
		}
		return info.controller.NowCameraViewPortY();
	}


	public void LoadWindowObject(){
		if(WindowInfo == null){
		AbstractManager<WindowFactory>.GetInstance().CreateWindow( new HandlerObject( (obj)=>{
				NowOpen = true;
				obj.SetActive(false);
				// The base window sits at z 0 at its initial depth and at -7 when raised. Both
				// extras use -7 and -20.
				WindowInfo = new WindowScreenStatusInfo(obj, 0f,-7f);
				AddWindowInfo = new List<WindowScreenStatusInfo>();
				AddWindowInfo.Add(new WindowScreenStatusInfo(UnityEngine.Object.Instantiate<GameObject>(obj),-7f,-20f));
				AddWindowInfo.Add(new WindowScreenStatusInfo(UnityEngine.Object.Instantiate<GameObject>(obj),-7f,-20f));
		}) );
		}
	}

	public void DestroyWindowObject(){
		if(WindowInfo != null){
			WindowInfo.Destroy();
		WindowInfo = null;
			for(int i=0; i<AddWindowInfo.Count; i++){
				AddWindowInfo[i].Destroy();
			}
			AddWindowInfo.Clear();
		}
		if(LastWindow != null){
			LastWindow.Destroy();
			LastWindow = null;
		}
	}
	
	public void OpenWindow(Vector3 ViewPosition, int num,Handler Finish1,Handler Finish2){
		WindowInfo.SetPosition( ViewPosition, num );
		WindowInfo.ViewEnable(true,Finish1,Finish2);
		LastWindow = WindowInfo;
	}

	public int OpenWindowExtra(Vector3 ViewPosition,int num,int depth, bool Animation,Handler Finish1,Handler Finish2){
		// Returns the index of the first extra window that is not open, or -1 when both are open.
		// Callers pass this index to CloseAddWindow.
		int id = -1;
		for(int i=0; i<AddWindowInfo.Count; i++){
			if(!AddWindowInfo[i].NowOpenWindow){
				AddWindowInfo[i].SetPosition(ViewPosition,num, (WindowScreenStatusInfo.WindowDepth)depth);
				AddWindowInfo[i].ViewEnable(Animation,Finish1,Finish2);
				LastWindow = AddWindowInfo[i];
				id = i;
				break;
			}
		}
		return id;
	}

	public GameObject GetBaseAnchor(){
		return WindowInfo.controller.InnerObjectAnchor;
	}
	/// <summary>
	/// Returns the anchor of the window that OpenWindowExtra would pick next, or null when every
	/// extra window is open.
	/// </summary>
	public GameObject GetNextExtraAnchor(){
		for(int i=0; i<AddWindowInfo.Count; i++){
			if(!AddWindowInfo[i].NowOpenWindow){
				return AddWindowInfo[i].controller.InnerObjectAnchor;
			}
		}
		return null;
	}

	public void CloseBaseWindow(Handler Finish){
		WindowInfo.ViewDisable();
		Finish();
	}
	
	public void CloseAddWindow(int num,int ID){
		// Indexes out of range, such as -1, and windows that are already closed are ignored.
		if(ID >= 0 && AddWindowInfo.Count > ID && AddWindowInfo[ID].NowOpenWindow){
			AddWindowInfo[ID].ViewDisable();
		}
	}
}
