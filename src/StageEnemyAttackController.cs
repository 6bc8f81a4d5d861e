/*
 * Runs the enemy phase through WavEnemyManager. StartEnemyPhase starts and executes the phase. If
 * that returns true, it picks an action and starts a coroutine that waits 52 frames, then polls
 * EnemyActionExec each frame and reports 7. Otherwise it reports 9 at once.
 */
using UnityEngine;
using System.Collections;

public class StageEnemyAttackController : MonoBehaviour
{
    bool ButtonAddUpdate;
	StageEnemyController En_Controller;
	private bool EnemyPhaseUpdate = true;

	// Use this for initialization
	void Awake () 
    {

		AbstractManager<ButtonManager>.GetInstance().ButtonDown += ButtonDown;
	}
	
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

	public void SetController(StageEnemyController En_Con)
	{
		En_Controller = En_Con;
	}

	//敵が行動する前の準備
	public bool StartEnemyPhase(HandlerINT Finish)
	{
        bool WindowFlg = false;
        ButtonAddUpdate = true;

		//敵のフェーズを始め、計算を開始する
		AbstractManager<WavEnemyManager>.GetInstance().EnemyPhaseStart();
		//敵のフェーズを実行する
		WindowFlg = AbstractManager<WavEnemyManager>.GetInstance().EnemyPhaseExec();
		if (WindowFlg)
		{
			int action = AbstractManager<WavEnemyManager>.GetInstance().EnemyActionThink();
			// An action of 0 only changes the returned value; the coroutine still starts.
			if (action == 0)
			{
				WindowFlg = false;
			}

			StartCoroutine(EnemyPhaseCoroutine(
				(int _num) =>
				{
					// ButtonAddUpdate is cleared before the caller's handler runs.
					ButtonAddUpdate = false;
					Finish(_num);
				}
				)
			);
		}
		else
		{
			// Runs synchronously, so the caller's handler fires before StartEnemyPhase returns.
			Finish(9);
		}
        
		return WindowFlg;
	}
    
    IEnumerator EnemyPhaseCoroutine(HandlerINT Finish)
	{
		// For example, 52 frames × 1 ÷ 60 fps ≈ 0.87 s.
		yield return new WaitForSeconds(
					52f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() / Application.targetFrameRate
					);

		while (true)
		{
			// EnemyActionExec is called only while EnemyPhaseUpdate is true, once per frame until
			// it returns true.
			if (EnemyPhaseUpdate && AbstractManager<WavEnemyManager>.GetInstance().EnemyActionExec())
			{
				Finish(7);
				break;
			}
			yield return 0;
		}
	}

	void ButtonDown(int type, int id)
	{
	}
}
