/*
 * Shows animation objects by number under this object, creating each through AdventureFactory on
 * first use and caching it in animationDict for reuse. Play runs a coroutine that activates the
 * object and calls Finish one frame later; PlayFinish deactivates the object without destroying
 * it, and Clear destroys every cached object and empties the table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// アニメーション管理クラス
/// </summary>
public class AdvAnimationController : MonoBehaviour
{

    /// <summary>
    /// メインカメラ上の最前面手前位置
    /// </summary>
    private const float depth = -5.0f;
    /// <summary>
    /// アニメーションイベントトリガー
    /// </summary>
    EffectTrigger trigger = null;
    /// <summary>
    /// 表示中のアニメーション管理テーブル
    /// </summary>
    private Dictionary<int, GameObject> animationDict = null;

    #region system functions
    /// <summary>
    /// 管理テーブルの初期化
    /// </summary>
    void Awake()
    {
        animationDict = new Dictionary<int, GameObject>();
    }
    #endregion

    /// <summary>
    /// アニメーションを再生
    /// </summary>
    /// <param name="val">アニメーション番号</param>
    /// <param name="loop">再生モード true->ループ false->一回のみ</param>
    /// <param name="Finish">終わったら実行</param>
    public void Play(int val, bool loop, Handler Finish)
    {
        // Runs as a coroutine so that Finish can be delayed by a frame.
        StartCoroutine(PlayCoroutine(val, loop,()=>{Finish();}));
    }

    private IEnumerator PlayCoroutine(int val, bool loop, Handler Finish)
    {
        var isWait = false;
        // Recreates the table in case Play runs before Awake.
        if (animationDict == null)
        {
            animationDict = new Dictionary<int, GameObject>();
        }
        GameObject go;
        if (animationDict.ContainsKey(val) == false)
        {
            go = AbstractManager<AdventureFactory>.GetInstance().CreateAnimationModel(val);
            // When no model exists for the number, the coroutine ends without calling Finish, so a
            // caller waiting on it gets no callback.
            if (go == null)
            {
                //何もしない
                yield break;
            }
            go.transform.parent = this.transform;
            var pos = go.transform.position;
            // Keeps the model's x and y and moves it to world z -5, the front-most position named
            // by depth.
            pos.z = depth;
            go.transform.position = pos;
            animationDict.Add(val, go);
        }
        else
        {
            // A cached object is reused, so replaying a number shows the same instance.
            go = animationDict[val];
        }
        go.SetActive(true);
        // Waits one frame before reporting completion.
        yield return 0;
        Finish();
    }

    /// <summary>
    /// アニメーション終了
    /// </summary>
    /// <param name="val">終了させたいアニメーション番号</param>
    public void PlayFinish(int val)
    {
        // Numbers that were never played are ignored.
        if (animationDict.ContainsKey(val) == false)
        {
            return;
        }
        animationDict[val].SetActive(false);
    }

    /// <summary>
    /// 演出の破棄
    /// </summary>
    public void Clear()
    {
        foreach (var key in animationDict.Keys)
        {
            Destroy(animationDict[key]);
        }
        // Emptying the table after destroying the objects makes the next Play create a fresh
        // model.
        animationDict.Clear();
    }
}
