using UnityEngine;
using System.Collections;

public class TextUIController : MonoBehaviour {
    /// <summary>
    /// こんなウィンドウ
    /// </summary>
    public GameObject WindowModel;
    /// <summary>
    /// 表示するタックスメッシュ
    /// </summary>
    public tk2dTextMesh TextMesh;
    /// <summary>
    /// 受信中だという表示ウィンドウ
    /// </summary>
    public GameObject SendIcon;
    /// <summary>
    /// ストップボタンを押してるときtrue
    /// </summary>
    private bool stopAnim;
	// Use this for initialization
	void Start ()
    {
        stopAnim = false;
	}
    /// <summary>
    /// 与えられたテキストをアニメーションして渡す
    /// </summary>
    /// <param name="mesh">テキストメッシュ</param>
    /// <param name="text">文字列</param>
    public void SetText(tk2dTextMesh mesh, string text,bool anim,Handler finish)
    {
        StartCoroutine(TextAnimation(mesh, text, delegate()
        {
            finish();
        }));
    }
    /// <summary>
    /// テキストアニメーション
    /// </summary>
    /// <returns></returns>
    private IEnumerator TextAnimation(tk2dTextMesh mesh, string text, Handler Finish)
    {
        mesh.text = text;

        // The one-frame wait lets the mesh update before finish runs.
        yield return 0;
        Finish();
    }
    public void DisableText()
    {
        TextMesh.text=string.Empty;
    }
}
