/*
 * Describes one scroll area: the collider that takes touches, the camera that maps screen points
 * to the world, the root object it moves, and an optional scroll bar. Positions passed to and from
 * callers are offsets from the root's start position in x and y, but absolute in z. MinPosition
 * and MaxPosition bound those offsets. Each SetMoveRootPosition also places the bar to show where
 * the offset lies between min and max.
 */
using UnityEngine;

public class ScrollTouchStatus
{
	#region member variables
	// タッチしているかどうか
	public bool DownFlg = false;

	Camera m_viewCamera = null;

	// 判定に使われるコライダー
	public BoxCollider Collider = null;

	// スクロールするオブジェクト
	GameObject MoveRoot = null;

	// 移動限界（下）
	public Vector3 MinPosition;

	// 移動限界（上）
	public Vector3 MaxPosition;

	public HomeScrollBarModel BarModel;

	// スクロールするオブジェクトの初期位置
	Vector3 MoveRootStartPos;

	/// <summary>
	/// Holds ScrollManager's running ScrollCheck for this area, or null; while it is set, no second
	/// check is started.
	/// </summary>
	public Coroutine CheckCoroutine;
	#endregion

	#region logic

	//
	//	クラスの初期化
	//	param: collider,判定に使われるコライダー
	//	param: viewCamera
	//	param: root,スクロールするオブジェクト
	//
	public ScrollTouchStatus(BoxCollider collider,Camera viewCamera,GameObject root,GameObject barRootObj)
	{
		this.Collider = collider;
		this.m_viewCamera = viewCamera;
		this.MoveRoot = root;

		// Because the root has not moved yet, MinPosition comes out as (0, 0, root z). MaxPosition
		// starts equal to it, a zero range, until SetMoveMaxPosition raises its y.
		MoveRootStartPos = root.transform.position;
		// 順番に気を付ける
		// 一番下を設定
		MinPosition = GetMoveRootPosition();

		// ↑の位置で移動限界値を固定
		MaxPosition = MinPosition;
		if (barRootObj != null)
		{
			BarModel = barRootObj.GetComponent<HomeScrollBarModel>();
			// With the range still zero, this sets the bar to 0 and hides it.
			SetMoveRootPosition(MinPosition);
		}
	}
	#endregion

	//
	//	移動するオブジェクトを取得(初期位置からの指定になる（Z軸はそのまま代入される）)
	//	return：Vector3
	// 
	public Vector3 GetMoveRootPosition()
	{
		// 移動しているオブジェクト⇒スクロール開始時の差をとる
		Vector3 ret = MoveRoot.transform.position - MoveRootStartPos;
		// 差をとったZ軸は意味がないので更新前の代入
		ret.z = MoveRoot.transform.position.z;
		// Example: start (2, 5, 1) and current (2, 8, 3) give (0, 3, 3).
		return ret;
	}

	//
	//	移動するオブジェクトのセットする座標を指定(初期位置からの指定になる（Z軸はそのまま代入される）)
	// param : Vector3 初期位置からし指定座標
	public void SetMoveRootPosition(Vector3 pos)
	{
		// 代入
		Vector3 setPos = new Vector3(MoveRootStartPos.x, MoveRootStartPos.y, MoveRootStartPos.z);
		// 初期位置に今のスクロール量を足す
		setPos.y += pos.y;
		setPos.x += pos.x;
		setPos.z = pos.z;
		MoveRoot.transform.position = setPos;

		// The bar ratio is (Min.y - pos.y) / (Min.y - Max.y); with Min 0, Max 4.8 and pos.y 2.4 it
		// is -2.4 / -4.8 = 0.5.
		Vector3 barDist = MinPosition - pos;
		// 現在の位置
		float setY = barDist.y;

		barDist = MinPosition - MaxPosition;
		// 最大下からの地点
		float MaxDist = barDist.y;

		if (MaxDist != 0.0f)
		{

			SetBarActive(true);
			// スクロールの計算 // 今スクロールしているのが最大スクロール時の何パーセントになるか
			SetBarUpdate(setY / MaxDist);
		}
		else
		{
			SetBarUpdate(0.0f);
			SetBarActive(false);
		}
	}

	// 移動できる最大位置を指定
	public void SetMoveMaxPosition(float height)
	{
		// スクロール限界地点を更新
		MaxPosition.y = height;

		// The bar is shown only when the range is positive.
		if (MinPosition.y >= MaxPosition.y)
		{
			SetBarActive(false);
		}
		else
		{
			SetBarActive(true);
		}

		// スクロール位置がすでに最大値を超えていたら、スクロール位置を最大高さまで下げて更新する
		if (GetMoveRootPosition().y > MaxPosition.y)
		{
			// Only an offset above the new maximum is pulled back; one below MinPosition is left
			// as it is.
			SetMoveRootPosition(MaxPosition);
		}
	}

	// 現在触っている対象がコライダーを触れているかを確認
	public bool OnColliderCheck()
	{
		// Touches count for nothing while HomeInnerScreenManager reports GetBaseOrInnerUpdate as
		// false.
		if (AbstractManager<HomeInnerScreenManager>.GetInstance().GetBaseOrInnerUpdate == false)
		{
			return false;
		}
		if (Input.GetMouseButton(0) && Collider != null)
		{
			Ray ray = m_viewCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Collider.Raycast(ray, out hit, 1000))
			{
				return true;
			}
		}
		return false;
	}

	public void Clear()
	{
		// With the collider gone, OnColliderCheck returns false, which ends a running ScrollCheck.
		this.m_viewCamera = null;
		this.Collider = null;
	}

	// スクロールした長さを取得
	// param startpos 最初に押した時の座標
	// param endpos 今現在の座標
	// return スクロールした長さ
	public float GetScrollLength(Vector3 startpos, Vector3 endpos)
	{
		// Signed y change in world space; positive means the pointer moved up in world y.
		Vector3 start = m_viewCamera.ScreenToWorldPoint(startpos);
		Vector3 end = m_viewCamera.ScreenToWorldPoint(endpos);
		Vector3 length = end - start;
		return length.y;
	}

	public float GetDistance(Vector3 before, Vector3 now)
	{
		Vector3 start = m_viewCamera.ScreenToWorldPoint(before);
		Vector3 end = m_viewCamera.ScreenToWorldPoint(now);
		// Unsigned full 3D distance, unlike GetScrollLength.
		return Vector3.Distance(start, end);
	}

	public void SetBarActive(bool Active)
	{
		if (BarModel != null)
		{
			BarModel.gameObject.SetActive(Active);
		}
	}

	public void SetBarUpdate(float parcent)
	{
		if (BarModel != null)
		{
			// A ratio of 0 puts the bar at StartPos y and 1 puts it at EndPos y. Example: StartPos
			// 2, EndPos -2 and 0.5 give 4 × 0.5 + (-2) = 0.
			float dist = BarModel.StartPos.transform.position.y - BarModel.EndPos.transform.position.y;
			dist *= (1.0f - parcent);
			dist += BarModel.EndPos.transform.position.y;
			Vector3 setPos = BarModel.Bar.transform.position;
			setPos.y = dist;
			BarModel.Bar.transform.position = setPos;
		}
	}
}
