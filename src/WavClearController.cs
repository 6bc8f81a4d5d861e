/*
 * Starts a wave-clear phase by shutting down the StageDropManager's creation, update and active
 * drops in turn, and reports the end through a callback.
 */
using UnityEngine;

public class WavClearController : MonoBehaviour 
{
	private bool ButtonAddUpdate;
	private bool PhaseUpdate = true;

	private void Awake()
	{
	}

	/// <summary>
	/// ひとつ大きいタグを開始する
	/// </summary>
	private void Start()
	{
	}
	
	/// <summary>
	/// フェーズ
	/// </summary>
	private void Update()
	{
	}

    /// <summary>
    /// クリアフェーズ開始
    /// </summary>
    public void StartPhase(Handler Finish)
    {
        ButtonAddUpdate = true;
        AbstractManager<StageDropManager>.GetInstance().CreateOff();
        AbstractManager<StageDropManager>.GetInstance().DownUpdateoff();
        // Finish runs only when DropActiveOff calls back.
        AbstractManager<StageDropManager>.GetInstance().DropActiveOff(delegate()
        {
            Finish();
        });
    }

    /// <summary>
    /// タップされた
    /// </summary>
    private void ButtonDown(int type, int id)
    {
    }


}
