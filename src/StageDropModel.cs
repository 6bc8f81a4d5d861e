using UnityEngine;

/// <summary>
/// ステージ開始時の落下物演出モデル
/// </summary>
public class StageDropModel : MonoBehaviour
{
	// OnTriggerEnterで接触した情報を外部に伝えるための通知イベント
	public HandlerCollider OnTriggerEvent;
	
	// 落とす物のスプライト
	public tk2dSprite DropGraphic;
	// 落とす物の土台
	public tk2dSprite PanelGraphic;
	
	// 数種類あるのでそれのリスト ※0:デフォルト　1:検証中の何か
	public string[] AnimationName;
	
    //アニメーター
	public Animator Anima;
	
	
	/// <summary>
	/// Throws NullReferenceException if no handler is assigned before a collision happens.
	/// </summary>
	void OnTriggerEnter( Collider other )
	{
        //モデルのスクリプトに対して、直接触れさせている
		OnTriggerEvent( other );
	}	
}
