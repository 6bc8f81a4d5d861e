/*
 * Instantiates battle announcement boards from BoardPrefab by BoardId, starts their sound
 * triggers, fills texts for the stage-start board and digit sprites for the wave-start board, then
 * passes the object to the finish callback. SetLayerRecursively applies a layer to an object and
 * all its descendants.
 */
using UnityEngine;
using System.Collections;

public class StageBoardFactory : AbstractManager<StageBoardFactory>
{
    public enum BoardId
	{
		WaveStart = 0,
		YorihimeTurn,
		EnemyTurn,
		WaveClear,
		StageClear,
		GameOver,
		FeverMode,
		StageStart,
		BossWave,
		BattleMenu,
        BattleMenuTips,
		EventBigBossWave,
		BattleStoneStore,
        BattleAgeReg,
	}

	/// <summary>
	/// Indexed by the integer value of BoardId, so entries must follow the enum order, WaveStart at
	/// 0 through BattleAgeReg at 13.
	/// </summary>
	public GameObject[] BoardPrefab;

    /// <summary>
    /// Indices 0 to 9 name the digit sprites, index 10 the "wave no" sprite.
    /// </summary>
    private string[] NumSpriteNames = new string[]{
        "wave0", "wave1", "wave2", "wave3", "wave4", "wave5", "wave6", "wave7", "wave8", "wave9",
        "wave no",
    };


	/// <summary>
	/// p1, p2, text1 and text2 are read only for StageStart and WaveStart.
	/// </summary>
	public void CreateBoard(StageBoardFactory.BoardId boardId, HandlerObject finish, 
        int p1=-1, int p2=-1, string text1=null, string text2=null)
	{
		StartCoroutine(_CreateBoardCoroutine(boardId, finish, p1, p2, text1, text2));
	}

	IEnumerator _CreateBoardCoroutine(StageBoardFactory.BoardId boardId, HandlerObject finish,int p1, int p2,
        string text1, string text2)
	{
		GameObject obj = null;
		obj = Instantiate(BoardPrefab[(int)boardId]);

		if (obj != null) {
			AbstractManager<SoundManager>.GetInstance().StartupSoundTriggers(obj);	
			
			switch (boardId) {
			case StageBoardFactory.BoardId.StageStart: {
					// StageStart builds its count label from p2 and puts text1 and text2 into the
					// area and quest labels; p1 is not used here.
					string newtext11= "全 " + p2.ToString() + " の乱";
					GameObject obj11 = obj.transform.FindChild("font_battle").gameObject;
					tk2dTextMesh tm11 = obj11.GetComponent<tk2dTextMesh>();
					tm11.text = newtext11;
					tm11.Commit();

					string newtext21 = text1;
					GameObject obj21 = obj.transform.FindChild("font_elia").gameObject;
					tk2dTextMesh tm21 = obj21.GetComponent<tk2dTextMesh>();
					tm21.text = newtext21;
					tm21.Commit();

					string newtext31 = text2;
					GameObject obj31 =  obj.transform.FindChild("font_quest").gameObject;
					tk2dTextMesh tm31 = obj31.GetComponent<tk2dTextMesh>();
					tm31.text = newtext31;
					tm31.Commit();
				}
				break;
			case StageBoardFactory.BoardId.WaveStart: {
					tk2dSprite spr;
                    spr = obj.transform.GetChild(0).Find("Wave object1").GetChild(0).GetComponent<tk2dSprite>();
                    // p1 and p2 index NumSpriteNames, so they must be 0 to 10 for WaveStart; the
                    // default -1 would be out of range. For example, p1 = 3 selects "wave3".
                    spr.spriteId = spr.Collection.GetSpriteIdByName(NumSpriteNames[p1]);
                    spr = obj.transform.GetChild(0).Find("Wave object4").GetChild(0).GetComponent<tk2dSprite>();
                    spr.spriteId = spr.Collection.GetSpriteIdByName(NumSpriteNames[p2]);
				}
				break;
			}
		}

		bool loop = false;
		while (loop) {
			yield return 0;
		}
		// With loop false the coroutine never yields, so finish runs inside the StartCoroutine
		// call made by CreateBoard.
		finish(obj);
	}

    public void SetLayerRecursively(GameObject self, int layer)
    {
        self.layer = layer;
        // Enumerating a Transform yields only direct children; the recursion reaches deeper
        // levels.
        foreach (Transform child in self.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }
}
