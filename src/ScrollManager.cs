/*
 * Drives vertical drag-scrolling, with inertia after release, for up to ten scroll areas, each a
 * ScrollTouchStatus stored under a reused integer ID. AddScroll takes the ID at the front of the
 * free list, and ClearScrollDict puts IDs back. FixedUpdate runs only while both the
 * SetScrollUpdate and SetScroll flags are on. While the button is held over latestID's collider,
 * it starts a ScrollCheck coroutine that moves that area by each frame's drag and builds up
 * move_vector. After release, FixedUpdate spends move_vector as decaying inertia. Awake must run
 * before any other member.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollManager : AbstractManager<ScrollManager>
{
	// 慣性停止するフレーム数
	public float InertiaResetFrame;

	// 減速の割合
	public float Deceleration;

	#region member variables

	// スクロール出来るかどうか
	bool mScroll = false;

	// スクロールで触れているオブジェクトを取得するかどうか
	bool ScrollUpdate = false;

	// スクロールクラスのオブジェクト
	Dictionary<int, ScrollTouchStatus> ScrollTouchDict;

	// 使われていないIDのリスト
	List<int> NoUseIDs;

	// 一番最後に追加されたID
	int latestID;

	// タッチしていた時間をカウント
	float MoveTime;

	// スクロールした量
	float MoveLength;

	// 慣性の計算用変数
	Vector3 beforeMousePos = Vector3.zero;
	Vector3 lastMousePos = Vector3.zero;
	/// <summary>
	/// True between touches, so the first held frame resets the per-gesture state.
	/// </summary>
	bool first;
	bool ScrollUse;
	bool isInertia;
	/// <summary>
	/// Counts frames with nonzero drag since the last reset; on release, move_vector is divided by
	/// it to get an average speed per frame.
	/// </summary>
	float frame_counter;
	/// <summary>
	/// During a touch this is the summed per-frame drag in y; from the first released frame on it
	/// is a per-frame velocity.
	/// </summary>
	float move_vector;
	/// <summary>
	/// Makes sure the division by frame_counter happens only once per release.
	/// </summary>
	bool first_out;
	
	#endregion
	
	#region public method

	//
	//	スクロール有効化
	//
	public void SetScroll(bool flg)
	{
		this.mScroll = flg;
	}

	//
	//	スクロール判定をとる有効化
	//
	public void SetScrollUpdate(bool flg)
	{
		this.ScrollUpdate = flg;
	}

	// 初期化
	public void Awake()
	{
		ScrollTouchDict = new Dictionary<int, ScrollTouchStatus>();
		NoUseIDs = new List<int>();

		// 今後入れていくIDを先に入れておく
		for (int i = 0; i < 10; i++)
		{
			NoUseIDs.Add(i);
		}

		MoveTime = 0.0f;
		MoveLength = 0;
		beforeMousePos = Vector3.zero;
		first = true;
		ScrollUse = false;
		mScroll = false;
		latestID = 0;
	}

	//	スクロール判定を追加
	// param : BoxCollider,Boxのコライダー
	// param : Camera,コライダーを配置しているカメラ
	// param : GameObject,スクロールで動かす親オブジェクト
	// param : GameObject,バーを動かす親オブジェクト
	//
	// return : ID,スクロールクラスにアクセスするためのID(-1はスクロールを追加できない)
	//
	public int AddScroll(BoxCollider collider, Camera viewCamera, GameObject root, GameObject barRootObj)
	{
		// Each new area starts with a maximum offset of 4.8 above its start. UpdateLatestId then
		// re-picks the active area, so adding an area can change which one responds. Returns -1
		// when all ten IDs are taken.
		if (NoUseIDs.Count > 0)
		{
			// 先頭のデータを使用（IDが被らない仕組み）
			int ID = NoUseIDs[0];
			NoUseIDs.RemoveAt(0);

			ScrollTouchDict.Add(ID, new ScrollTouchStatus(collider, viewCamera, root, barRootObj));
			ScrollTouchDict[ID].SetMoveMaxPosition(4.8f);

			UpdateLatestId();

			return ID;
		}
		else
		{
			return -1;
		}
	}

	// ボタンを押しても動かないかどうか
	public bool ButtonTouchPossibleFlg()
	{
		// Returns false once the current or last gesture has moved 0.2 world units or more.
		// MoveLength is zeroed only at the next touch-down or when inertia ends.
		if (MoveLength >= 0.2f)
		{
			return false;
		}

		// A true result also cancels any pending inertia.
		move_vector = 0;

		return true;
	}

	// スクロールしているかどうか
	public bool GetScrollUse()
	{
		return ScrollUse;
	}

	// 移動最大高さを変える
	public void SetMoveMaxPosition(int ID, float Height)
	{
		// Ignores -1, the value AddScroll returns on failure; any other ID also becomes latestID
		// whatever its depth.
		if (ID != -1)
		{
			ScrollTouchDict[ID].SetMoveMaxPosition(Height);
			latestID = ID;
		}
	}

	#endregion
	
	#region logic

	void FixedUpdate()
	{
		// フラグがたっていたらコライダーを対象のスクロールで判定する
		if (ScrollUpdate == false) return;
		if (mScroll)
		{
			// タッチしている時かつスクロールのシンスタンスを所持していたら
			if (Input.GetMouseButton(0) && ScrollTouchDict != null)
			{
				bool result = false;
				// 初めてタッチされた
				if (first)
				{
					// 値を初期化
					MoveTime = 0;
					MoveLength = 0;
					// This touch-down point stays the reference for MoveLength for the whole
					// gesture.
					beforeMousePos = Input.mousePosition;
					first = false;
					ScrollUse = false;
					move_vector = 0;
					frame_counter = 0;
					first_out = false;

				}

				Dictionary<int, ScrollTouchStatus>.KeyCollection keys = ScrollTouchDict.Keys;
				// Only latestID is tested, so other registered areas do not scroll by touch even
				// when under the pointer.
				if (ScrollTouchDict.ContainsKey(latestID) && ScrollTouchDict[latestID].OnColliderCheck())
				{
					result = true;
					MoveLength = ScrollTouchDict[latestID].GetDistance(beforeMousePos, Input.mousePosition);

					if (MoveLength != 0)
					{
						isInertia = true;
					}

					// Allows one ScrollCheck per area. Its callback clears DownFlg and
					// CheckCoroutine when it ends, so the next touch can start a new one.
					if (ScrollTouchDict[latestID].CheckCoroutine == null)
					{
						ScrollTouchDict[latestID].DownFlg = true;
						ScrollTouchDict[latestID].CheckCoroutine = StartCoroutine(ScrollCheck(latestID, (int IdData) => { 
							ScrollTouchDict[IdData].DownFlg = false; 
							ScrollTouchDict[IdData].CheckCoroutine = null;
							}));
					}
				}

				if (result)
				{
					ScrollUse = true;
				}
				lastMousePos = Input.mousePosition;
			}
			else
			{

				first = true;

				if (isInertia)
				{
					// 慣性処理
					if (move_vector != 0)
					{

						if (ScrollTouchDict.ContainsKey(latestID))
						{
							Vector3 MaxPos = ScrollTouchDict[latestID].MaxPosition;
							Vector3 MinPos = ScrollTouchDict[latestID].MinPosition;
							Vector3 checkPos = ScrollTouchDict[latestID].GetMoveRootPosition();

							if (!first_out)
							{
								// Example: a drag that added 3.0 world units over 10 moving frames
								// leaves 3.0 and 10 here, giving 0.3 on the first released frame;
								// Deceleration then scales that down each frame.
								move_vector /= frame_counter;
								first_out = true;
							}

							move_vector *= Deceleration;

							checkPos.y += move_vector;

							// Clamps in offset-from-start space, the same bounds ScrollCheck uses.
							if (checkPos.y > MaxPos.y)
							{
								checkPos.y = MaxPos.y;
							}
							else if (checkPos.y < MinPos.y)
							{
								checkPos.y = MinPos.y;
							}

							ScrollTouchDict[latestID].SetMoveRootPosition(checkPos);

							// Snapping tiny speeds to zero lets the else branch end inertia on the
							// next frame.
							if (Mathf.Abs(move_vector) < 0.00001f)
							{
								move_vector = 0;
							}
						}
					}
					else
					{
						isInertia = false;
						first_out = false;
						MoveLength = 0;
					}
				}
			}
		}
	}

	//
	//	スクロールタッチ中フレームごとに呼ばれるコールチン
	//
	IEnumerator ScrollCheck(int ID, HandlerINT Finish)
	{
		// Bounds are read once, so a SetMoveMaxPosition during a drag only affects later drags.
		// rootPos is kept locally and written back each frame.
		Vector3 beforeTouchPos = Input.mousePosition;
		Vector3 NowTouchPos = Input.mousePosition;
		Vector3 rootPos = ScrollTouchDict[ID].GetMoveRootPosition();
		Vector3 max = ScrollTouchDict[ID].MaxPosition;
		Vector3 min = ScrollTouchDict[ID].MinPosition;

		while (ScrollTouchDict[ID].OnColliderCheck())
		{
			NowTouchPos = Input.mousePosition;

			float wLength = ScrollTouchDict[ID].GetScrollLength(beforeTouchPos, NowTouchPos);

			move_vector += wLength;

			rootPos.y += wLength;

			if (wLength != 0)
			{
				frame_counter++;

				// Restarting here keeps inertia from building up across a long drag.
				if (frame_counter > InertiaResetFrame)
				{
					frame_counter = 0;
					move_vector = 0;
				}
			}

			if (rootPos.y > max.y)
			{
				rootPos.y = max.y;
			}
			else if (rootPos.y < min.y)
			{
				rootPos.y = min.y;
			}
			ScrollTouchDict[ID].SetMoveRootPosition(rootPos);

			beforeTouchPos = NowTouchPos;

			// Steps in time with FixedUpdate, so the drag and the inertia use the same frame rate.
			yield return new WaitForFixedUpdate();
		}
		Finish(ID);
	}
	#endregion

	//
	//	使用が終わったスクロールオブジェクトを解放する
	//	param : ID[],終わったスクロールのIDが入っているIDの配列
	public void ClearScrollDict(int[] IDs)
	{
		// Stopping the coroutine first means its Finish callback never runs for a removed ID.
		// Freed IDs join the back of the queue. latestID is not re-picked here; FixedUpdate's
		// ContainsKey checks skip a removed ID.
		Dictionary<int, ScrollTouchStatus>.KeyCollection keys = ScrollTouchDict.Keys;
		for (int i = 0; i < IDs.Length; i++)
		{
			if (ScrollTouchDict[IDs[i]].CheckCoroutine != null)
			{
				StopCoroutine(ScrollTouchDict[IDs[i]].CheckCoroutine);
			}
			ScrollTouchDict[IDs[i]].Clear();
			ScrollTouchDict.Remove(IDs[i]);
			NoUseIDs.Add(IDs[i]);
		}

		ScrollUse = false;
	}

	public void UpdateLatestId()
	{
		// Picks the active collider with the smallest world z below 100; with z values 10 and 5
		// the second wins. If none qualifies, latestID is left unchanged.
		float distance = 100;

		foreach(int key in ScrollTouchDict.Keys)
		{
			if (ScrollTouchDict[key].Collider != null && ScrollTouchDict[key].Collider.gameObject.activeInHierarchy)
			{
				if (distance > ScrollTouchDict[key].Collider.transform.position.z)
				{
					distance = ScrollTouchDict[key].Collider.transform.position.z;
					latestID = key;
				}
			}
		}
	}

	/// <summary>
	/// MinPosition is a zero x,y offset, so this returns the root to its start position.
	/// </summary>
	public void InitScrollPosition(int ID)
	{
		if (ID != -1)
		{
			ScrollTouchDict[ID].SetMoveRootPosition(ScrollTouchDict[ID].MinPosition);
		}
	}

	/// <summary>
	/// The height is measured up from the start position and is not clamped to MaxPosition here.
	/// </summary>
	public void SetScrollPosition(int ID, float height)
	{
		if (ID != -1)
		{
			Vector3 wMinPos = ScrollTouchDict[ID].MinPosition;

			wMinPos.y += height;

			ScrollTouchDict[ID].SetMoveRootPosition(wMinPos);
		}
	}
}
