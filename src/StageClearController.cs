/*
 * Runs the stage-clear phase. StartPhase ends the fever effect and builds the clear board hidden
 * on the 2D cut-in layer. A coroutine then plays the winner cut-in, shows the board, waits three
 * seconds and then for a touch release, destroys the board and finally calls the caller's Finish
 * after clearing ButtonAddUpdate.
 */
using UnityEngine;
using System.Collections;

public class StageClearController : MonoBehaviour {

	private bool PhaseUpdate = true;
	private bool ButtonAddUpdate;



	private GameObject	m_BoardGO = null;

	// Use this for initialization
	void Awake () {
	
	}

	void Start(){

	}
	

	// Update is called once per frame
	void Update () {

	}

	public void StartPhase(Handler Finish){

		// FEVER終了
		AbstractManager<StagePlayerManager>.GetInstance().EndFeverEffect();

		GameObject go = null;
		AbstractManager<StageBoardFactory>.GetInstance().CreateBoard( StageBoardFactory.BoardId.StageClear,
																	(obj) => {
																		go = obj;
																	});
		// go is read as soon as CreateBoard returns, so this needs the factory to run its callback
		// before returning.
		m_BoardGO = go;
		m_BoardGO.gameObject.ChangeLayer(AbstractManager<Stage3DCutInManager>.GetInstance().Stage2DCutLayer);
		m_BoardGO.gameObject.SetActive(false);
		ButtonAddUpdate = true;

		StartCoroutine(StageClearCoroutine(new Handler(()=>{
			ButtonAddUpdate = false;
			Finish();
		})));
	}

	IEnumerator StageClearCoroutine(Handler Finish)
	{
		// 3Dカットイン再生
		bool loop = true;
		AbstractManager<Stage3DCutInManager>.GetInstance().CutInStart(	Stage3DCutController.CutAnimationType.Winner,
																		new Handler(()=>{
																			loop = false;
																		}),
																		null);
		while(loop){	yield return 0;	}
		// Board表示
		m_BoardGO.gameObject.SetActive(true);
		// A release during these three seconds is ignored, because input is polled only
		// afterwards.
		yield return new WaitForSeconds(3.0f);
		// 入力待ち
		while(true){
			if(PhaseUpdate){
				InputManager.TouchStatus info = AbstractManager<InputManager>.GetInstance().TouchInfo;
				if(info.Released){
					break;
				}
			}
			yield return 0;
		}
		Destroy(m_BoardGO);
		m_BoardGO = null;
		Finish();

	}

	private void ButtonDown(int type, int id){
	}
}
