/*
 * Wraps one window GameObject and its WindowController, and switches it between an initial and a
 * top draw layer and between open and closed. Opening activates the object and runs one callback
 * at once, then runs another after the controller's trigger raises AnimationFinish. Closing puts
 * the window back on the initial layer and deactivates it.
 */
using UnityEngine;
using System.Collections;

public class WindowScreenStatusInfo
{
	private const int InnerLayer = 16;
	private const int Inner2Layer = 19;
	private const int InnerDepth = 5;
	private const int Inner2Depth = 8;

	public enum WindowDepth{
		Init = 0,
		Top,
	};

	public GameObject Window;
	public GameObject WindowRoot;
	public WindowController controller;

	private bool nowOpen;
	public bool NowOpenWindow{
		get{
			return nowOpen;
		}
	}

	private float DepthOne;
	private float DepthTwo;

	private bool AnimationFlg;

	public WindowScreenStatusInfo(GameObject obj, float depth1, float depth2){
		Window = obj;
		DepthOne = depth1;
		DepthTwo = depth2;
		controller = obj.GetComponent<WindowController>();
		// controller must be assigned before this call because SetDepth reads its camera.
		SetDepth(WindowDepth.Init);
		WindowRoot = controller.WindowRoot;
		controller.Trigger.AnimationFinish += AnimationEnd;
	}

	public void Destroy(){
		controller = null;
		WindowRoot = null;
		UnityEngine.Object.Destroy(Window);
		Window = null;
	}

		void SetDepth(WindowDepth depth){
			Vector3 pos = Window.transform.position;
			switch(depth){
			case WindowDepth.Init:
				// 65536 is 1<<16, the bit for InnerLayer, so the inner camera draws only that
				// layer. The Top case uses 524288, which is 1<<19, the bit for Inner2Layer.
				controller.InnerCamera.cullingMask = 65536;
				controller.InnerCamera.depth = InnerDepth;
				controller.SetWindowDepth(0);
				pos.z = DepthOne;
				break;
			case WindowDepth.Top:
				controller.InnerCamera.cullingMask = 524288;
				controller.InnerCamera.depth = Inner2Depth;
				controller.SetWindowDepth(1);
				pos.z = DepthTwo;
				break;
			}
			Window.transform.position = pos;

		}

		public void SetPosition(Vector3 ViewPosition,int num,WindowDepth depth=0){
			Vector3 pos = WindowRoot.transform.position;
			pos.x = ViewPosition.x;
			pos.y = ViewPosition.y;
			WindowRoot.transform.position = pos;
			controller.SelectWindowSize(num);
			SetDepth(depth);
		}

		public void ViewEnable(bool Animation,Handler Finish1 = null,Handler Finish2 = null){
			nowOpen = true;
			Window.SetActive(true);
			AnimationFlg = true;
			if(Finish1 != null){
			Finish1();
			}
			controller.StartCoroutine( ViewAnimeCoroutine(Finish2) );
		}

		/// <summary>
		/// Checks AnimationFlg once per frame until AnimationEnd clears it, then runs Finish.
		/// </summary>
		IEnumerator ViewAnimeCoroutine(Handler Finish){
			while(AnimationFlg){
				yield return 0;
			}
			if(Finish != null){
			Finish();
			}
		}

		public void ViewDisable(){
			nowOpen = false;
			// Resetting to Init means the next open starts on the initial layer unless SetPosition
			// passes Top.
			SetDepth(WindowDepth.Init);
			Window.SetActive(false);
		}

		void AnimationEnd(){
			AnimationFlg = false;
		}
}
