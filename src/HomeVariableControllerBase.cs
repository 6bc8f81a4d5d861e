/*
 * Builds and runs a pooled, scrollable list of anchor GameObjects for home-screen views. It works
 * out one world position per entry (a grid, a two-column area, or banners with uneven spacing)
 * from reference objects on the model, and stores each as an AnchorInfo slot. Only a capped number
 * of real GameObjects is created. ActiveUpdate projects each slot through a camera and lends the
 * pooled GameObjects, in order, to the slots inside a viewport rectangle. The scroll length comes
 * from the same spacing and is read with GetNowVariableModelHeight. Coroutines load thumbnails,
 * icons and banners through factory singletons and attach them to ViewObject entries, dropping
 * results whose slot went inactive or whose entry no longer exists. Expected order: construct,
 * SetActiveCheckCamera, an AnchorCreate variant, then ActiveUpdate whenever positions change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ホームのベースコントローラです。
/// </summary>
public class HomeVariableControllerBase {

	/// <summary>
	/// コルーチン実行用のオブジェクトです。
	/// </summary>
	protected MonoBehaviour CoroutineObject;

	/// <summary>
	/// ホーム系のモデルクラスです
	/// </summary>
	protected HomeVariableModel model;

    /// <summary>
    /// ゲーム上に作ったAnchorのリストです。
    /// </summary>
	protected List<GameObject> AnchorList;

    /// <summary>
    /// ゲーム上に作ったAnchorの辞書です。
    /// </summary>
	protected Dictionary<int, GameObject> AnchorDict;

    /// <summary>
    /// このモデルで管理しているアンカーリストです。
    /// </summary>
    protected List<AnchorInfo> AnchorPositionList;

    /// <summary>
    /// 現在管理しているモンスターデータです
    /// </summary>
    protected List<VariableObjectStatus> ViewObject;

	/// <summary>
	/// アンカー表示更新用のコルーチンデータです。
	/// </summary>
	protected Coroutine CreateCoroutineData;

	/// <summary>
	/// 現在のスクロールの取得
	/// </summary>
	private float height;
	/// <summary>
	/// １つアンカーを引いた際の横幅
	/// </summary>
	private float anchorWidth;
	/// <summary>
	/// 一つアンカーを引いた際の縦幅
	/// </summary>
	private float anchorHeight;

    /// <summary>
    /// モンスター図鑑用 横の始点
    /// </summary>
    private float AreaLeftWidth;
    /// <summary>
    /// モンスター図鑑用 横の終点
    /// </summary>
    private float AreaRightWidth;

    /// <summary>
    /// 作成しているView数
    /// </summary>
    private int ViewCount;

    /// <summary>
    /// 現在アクティブ管理を行っているカメラです。
    /// </summary>
    Camera ActiveCheckCamera;

	/// <summary>
	/// コンストラクタ
	/// モデルとホームのコントローラーで使用するものを設定します。
	/// </summary>
	/// <param name="m">モデルデータです。</param>
	/// <param name="CoroutineObj">コルーチン実行用のオブジェクトです。</param>
	public HomeVariableControllerBase(HomeVariableModel m, MonoBehaviour CoroutineObj)
	{
		// Reference offsets are measured once here, in world space. Moving StartPositionObject or
		// its neighbours later does not change the spacing that the anchor builders use.
		CoroutineObject = CoroutineObj;

        model = m;

        // ViewObject starts empty, but the three anchor collections stay null until an
        // AnchorCreate variant runs. Until then GetAnchors returns null, SetViewCount skips its
        // teardown and ActiveUpdate returns at once.
        ViewObject = new List<VariableObjectStatus>();

		//スクロールで使用するデータを初期化
		height = 0;

        // The start object's x is the left column used by AnchorCreate_Area. When the start object
        // is missing, that column falls back to x = 0.
        if (m.StartPositionObject != null)
        {
            AreaLeftWidth = m.StartPositionObject.transform.position.x;
        }
        else
        {
            AreaLeftWidth = 0;
        }

        // anchorWidth is the horizontal step between grid columns. For example, start x = -2 and
        // right neighbour x = 0 give a step of 2, so column 3 sits at -2 + 2 × 3 = 4.
        if (m.RightNextPositionObject != null)
        {
            anchorWidth = m.RightNextPositionObject.transform.position.x - m.StartPositionObject.transform.position.x;
        }
        else
        {
            anchorWidth = 0;
        }
        // anchorHeight is the vertical step between rows, and it is negative when the lower
        // reference sits below the start: start y = 1 and bottom y = -0.5 give -1.5. The bottom
        // neighbour's x is also the right column used by AnchorCreate_Area.
        if (m.BottomNextPositionObject != null)
        {
            anchorHeight = m.BottomNextPositionObject.transform.position.y - m.StartPositionObject.transform.position.y;

            AreaRightWidth = m.BottomNextPositionObject.transform.position.x;
        }
        else
        {
            // Without the bottom reference, the row step and the right column x are both zero. All
            // rows then share the start y, and the scroll length reduces to the viewport and
            // AddHeightLength terms before clamping.
            anchorHeight = 0;

            AreaRightWidth = 0;
        }
	}

	/// <summary>
	/// 現在のスクロールバーの増減量を所得します。
	/// </summary>
	/// <returns></returns>
	public float GetNowVariableModelHeight()
	{
		// Returns the value last stored by SetScrollHeight or by AnchorCreate_Area or
		// AnchorCreate_Information. Each of them clamps it, so it is never negative.
		return height;
	}

	/// <summary>
	/// 破棄処理です。
	/// </summary>
	public virtual void Destroy()
	{
	}

	/// <summary>
	/// アンカーの一覧を取得します
	/// </summary>
	/// <returns></returns>
	public GameObject[] GetAnchors()
	{
		// ToArray copies the current references into a new array, so later changes to AnchorList
		// do not change what the caller holds. Returns null before the first AnchorCreate variant,
		// or after SetViewCount has torn the pool down.
		if (AnchorList != null)
		{
			return AnchorList.ToArray();
		}
		return null;
	}

	/// <summary>
	/// IDからAnchorかオブジェクトの一覧を取得します
	/// </summary>
	/// <param name="ID"></param>
	/// <returns></returns>
	public GameObject GetAnchor(int ID)
	{
		// Keys are pool indices from 0 to the created count minus one, not slot indices.
		// AnchorDict must exist: an AnchorCreate variant must have run, and SetViewCount must not
		// have set it to null since.
		if (AnchorDict.ContainsKey(ID))
		{
			return AnchorDict[ID];
		}
		return null;
	}

    /// <summary>
    /// 作成しているViewの数を変更し、再計算をします。
    /// </summary>
    /// <param name="count"></param>
    protected void SetViewCount(int count)
    {
        // ViewCount limits which slots ActiveUpdate projects. Slots at or past it are always reset
        // to inactive, whatever their position.
        ViewCount = count;

        //スクロールを再計算
        SetScrollHeight(count);

        //存在する且つ　作られているアンカー数が異なる場合
        if (AnchorList != null && AnchorList.Count != count)
		{
			//アンカーを全部破棄する
			for (int i = 0; i < AnchorList.Count; i++)
			{
				// Teardown runs only when the number of pooled GameObjects differs from the new
				// count. AnchorCreate pads the pool up to its cap: a list of 12 with the default
				// cap of 40 holds 40 objects, so SetViewCount(12) afterwards takes this branch.
				GameObject.Destroy(AnchorList[i]);
			}

			AnchorList.Clear();
			// AnchorList and AnchorDict are set to null rather than only cleared. GetAnchors then
			// returns null, and the next AnchorCreate variant allocates new collections.
			// AnchorPositionList is only cleared, so ActiveUpdate still runs but finds no slots.
			AnchorList = null;

			if (AnchorDict != null)
			{
				foreach (int key in AnchorDict.Keys)
				{
					GameObject.Destroy(AnchorDict[key]);
				}
				AnchorDict.Clear();
				AnchorDict = null;
			}

			if (AnchorPositionList != null)
			{
				AnchorPositionList.Clear();
			}
		}
    }
    
    /// <summary>
    /// 作成しているViewの数を変更し、再計算をします。
    /// </summary>
    /// <param name="isBanners"></param>
    protected void SetViewCount(bool[] isBanners)
    {
        // Same teardown as the int overload, with the banner array length as the count. The scroll
        // length is not recalculated here, because AnchorCreate_Information derives it from the
        // spacing of each banner.
        ViewCount = isBanners.Length;

        //存在する且つ　作られているアンカー数が異なる場合
        if (AnchorList != null && AnchorList.Count != isBanners.Length)
        {
            //アンカーを全部破棄する
            for (int i = 0; i < AnchorList.Count; i++)
            {
                GameObject.Destroy(AnchorList[i]);
            }

            AnchorList.Clear();
            AnchorList = null;

            if (AnchorDict != null)
            {
                foreach (int key in AnchorDict.Keys)
                {
                    GameObject.Destroy(AnchorDict[key]);
                }
                AnchorDict.Clear();
                AnchorDict = null;
            }

            if (AnchorPositionList != null)
            {
                AnchorPositionList.Clear();
            }
        }
    }

	/// <summary>
	/// 作成しているViewを初期化状態にします。
	/// </summary>
	protected void SetGraphicReflash(bool GraphicReflash)
	{
		// Does nothing when the flag is false or when no slot list exists yet.
		if (GraphicReflash)
		{
			//リストを回して再度初期化しなおす
			if (AnchorPositionList != null)
			{
				for (int i = 0; i < AnchorPositionList.Count; i++)
				{
					// Every slot loses its pool index and is marked inactive. The next
					// ActiveUpdate then treats every visible slot as newly shown and lends pooled
					// anchors from index 0 again.
					AnchorPositionList[i].SetAnchorID(-1);
					AnchorPositionList[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// インスタンス数によって可変にするスクロールを計算します
	/// </summary>
	public void SetScrollHeight(int count)
	{
        // Integer division counts only complete rows: 10 entries with WidthMaxCount 4 give 2, so a
        // partial last row adds no length. WidthMaxCount must be non-zero for this division.
        int HitoRetuOodesu = count / model.WidthMaxCount;

        // Continuing the example with anchorHeight -1.5: 2 rows × 1.5 = 3. Subtracting the inner
        // camera viewport y from WindowManager (say 2) and adding the model's AddHeightLength (say
        // 0.5) gives 1.5.
        height = HitoRetuOodesu * -anchorHeight - AbstractManager<WindowManager>.GetInstance().GetInnerCameraViewPortY() + model.AddHeightLength;

        // A negative result means the content fits inside the view. Clamping it to zero leaves
        // nothing to scroll.
        if (height < 0)  //スクロールできるかどうか
        {
            height = 0;
        }
	}

	/// <summary>
	/// インスタンス数によって可変にするスクロールを計算します
	/// </summary>
	protected float GetScrollHeight(int count)
	{
        // Uses the same formula as SetScrollHeight but only returns the value. The height field is
        // left alone, so a count can be tested without changing the current scroll length.
        int HitoRetuOodesu = count / model.WidthMaxCount;

        float returnHeight = HitoRetuOodesu * -anchorHeight - AbstractManager<WindowManager>.GetInstance().GetInnerCameraViewPortY() + model.AddHeightLength; ;

        if (returnHeight < 0)  //スクロールできるかどうか
        {
            returnHeight = 0;
        }

        return returnHeight;
	}

	/// <summary>
	/// 作成しているViewを初期化状態にします。
	/// </summary>
	protected void AnchorCreate(int count, bool Revers, int GameObjectMaxCount = 40)
	{
        //全オブジェクトを削除
        ObjectDelete();

        //一時的なゲームオブジェクトを作成
        GameObject tmpObject = model.gameObject;

        //アンカー管理用のリストを再度作成
		if (AnchorList == null)
		{
			// ObjectDelete has already destroyed the view entries. The pool list, the dictionary
			// and the slot list are then either created or destroyed and cleared, so the rebuild
			// always starts from empty collections.
			AnchorList = new List<GameObject>();
		}
		else //オブジェクトが作られていれば削除する
		{
			for (int i = 0; i < AnchorList.Count; i++)
			{
				GameObject.Destroy(AnchorList[i]);
			}
			AnchorList.Clear();
		}

		if (AnchorDict == null) {
			AnchorDict = new Dictionary<int, GameObject>();


		}
		else
		{
			//オブジェクトが作られていれば削除する
			foreach (int key in AnchorDict.Keys)
			{
				GameObject.Destroy(AnchorDict[key]);
			}
			AnchorDict.Clear();
		}

		if (AnchorPositionList == null)
		{
			AnchorPositionList = new List<AnchorInfo>();
		}
		else
		{
			//オブジェクトが作られていれば削除する
			AnchorPositionList.Clear();
		}

        // width and height here are column and row indices. They are locals that hide the scroll
        // height field, which changes only through SetScrollHeight below.
        int width = 0;
        int height = 0;

        if (Revers)
        {
            // The reverse layout starts at the last cell and walks backwards. With count 7 and
            // WidthMaxCount 3 it starts at row (7 - 1) / 3 = 2, column 2. Slots 0 to 2 fill row 2
            // from right to left, and slot 6 ends up alone at row 0, column 2.
            height = (count - 1) / model.WidthMaxCount;
            width = model.WidthMaxCount - 1;
        }

        //位置情報を宣言
        GameObject CreateObject;
		Vector3 NowPosition;

		NowPosition = new Vector3();

        // The scroll length and ViewCount are set from the real count before the padding below.
        // Padding slots therefore add no scroll length, and ActiveUpdate never shows them.
        SetScrollHeight(count);
        ViewCount = count;

        //最大オブジェクト数に満たない場合は最大オブジェクト数まで作成する
        if (count < GameObjectMaxCount)
        {
            // Padding up to GameObjectMaxCount: count 12 with the default cap 40 gives 40 slots
            // and 40 GameObjects. Count 100 gives 100 slots but only 40 GameObjects, which
            // ActiveUpdate lends to whichever slots are visible.
            count = GameObjectMaxCount;
        }

		for (int i = 0; i < count; i++)
		{
			//描画するスタート位置
			//width・・・横の値
			//height・・・縦の値

			NowPosition = model.StartPositionObject.transform.position;

			//図鑑の位置は上から
			NowPosition.x += anchorWidth * width;
			// Position = start + (column × anchorWidth, row × anchorHeight), keeping the start
			// object's z. With steps 2 and -1.5, column 2, row 1 is offset by (4, -1.5).
			NowPosition.y += anchorHeight * height;

			// Each slot stores its index, its world position and the model object's position at
			// creation time. ActiveUpdate later passes the model's current position to the slot's
			// Update.
			AnchorPositionList.Add(new AnchorInfo(i, NowPosition, tmpObject.transform.position));

            if (i < GameObjectMaxCount)
            {
                // Pooled anchors are made children of the model object, so they move with it. Each
                // takes the model's layer and the start object's local scale.
                CreateObject = new GameObject();

                //親の設定
                CreateObject.transform.parent = tmpObject.transform;

                //レイヤーの取得
                CreateObject.layer = tmpObject.layer;

                //アンカーの配置
                CreateObject.transform.position = NowPosition;

                //縮尺の修正
                CreateObject.transform.localScale = model.StartPositionObject.transform.localScale;


                AnchorList.Add(CreateObject);
                // The dictionary key is the creation index. ActiveUpdate uses it as the pool index
                // when it lends anchors out in order.
                AnchorDict.Add(i, CreateObject);
            }

			//計算
			if (Revers)
			{
				// Reverse step: the column goes down, and past column 0 it wraps to the last
				// column of the row index below. With WidthMaxCount 3, column 0 of row 2 is
				// followed by column 2 of row 1.
				width--;
				//最初か計算
				if (width < 0)
				{
                    width = model.WidthMaxCount - 1;
					height--;
				}
			}
			else
			{
				// Forward step: the column counts up to WidthMaxCount - 1, then wraps to column 0
				// of the next row. With WidthMaxCount 3, slot 3 lands at column 0, row 1.
				width++;
				//最初か計算
				if (width >= model.WidthMaxCount)
				{
					width = 0;
					height++;
				}
			}
		}
	}

	/// <summary>
	/// Lays out slots in two x columns (AreaLeftWidth and AreaRightWidth) with rows counting down,
	/// and creates up to GameObjectMaxCount pooled anchors with no padding. It then stores a scroll
	/// length based on the whole count.
	/// </summary>
	protected void AnchorCreate_Area(int count, int GameObjectMaxCount = 10)
	{
        //全オブジェクトを削除
        ObjectDelete();

        //一時的なゲームオブジェクトを作成
        GameObject tmpObject = model.gameObject;

        //アンカー管理用のリストを再度作成
        if (AnchorList == null)
        {
            // Same reset of the pool and slot collections as in AnchorCreate, so this layout also
            // starts from empty lists.
            AnchorList = new List<GameObject>();
        }
        else //オブジェクトが作られていれば削除する
        {
            for (int i = 0; i < AnchorList.Count; i++)
            {
                GameObject.Destroy(AnchorList[i]);
            }
            AnchorList.Clear();
        }

        if (AnchorDict == null)
        {
            AnchorDict = new Dictionary<int, GameObject>();
        }
        else
        {
            //オブジェクトが作られていれば削除する
            foreach (int key in AnchorDict.Keys)
            {
                GameObject.Destroy(AnchorDict[key]);
            }
            AnchorDict.Clear();
        }

        if (AnchorPositionList == null)
        {
            AnchorPositionList = new List<AnchorInfo>();
        }
        else
        {
            //オブジェクトが作られていれば削除する
            AnchorPositionList.Clear();
        }

        //祖ファ保持用の最大表示数を登録
        ViewCount = count;

        int width = 0;
        // The row index starts at count - 1 and drops by one every WidthMaxCount slots. With count
        // 4, WidthMaxCount 2 and anchorHeight -1.5, slots 0 and 1 sit 4.5 below the start, and
        // slots 2 and 3 sit 3 below it.
        int height = count - 1;

        //位置情報を宣言
        GameObject CreateObject;
        Vector3 NowPosition;

		NowPosition = new Vector3();

        for (int i = 0; i < count; i++)
        {
            //描画するスタート位置
            //width・・・横の値
            //height・・・縦の値

            NowPosition = model.StartPositionObject.transform.position;

            // x depends only on whether the index is even or odd, while the row changes every
            // WidthMaxCount slots. Even indices use the left x and odd indices the right x,
            // replacing the start object's x entirely.
            if (i % 2 == 0)
            {
                NowPosition.x = AreaLeftWidth;
            }
            else
            {
                NowPosition.x = AreaRightWidth;
            }
            NowPosition.y += anchorHeight * height;

            // The slot count equals count, with no padding. Pooled objects exist only for the
            // first GameObjectMaxCount slots and keep the model's layer but, unlike AnchorCreate,
            // not the start object's scale.
            AnchorPositionList.Add(new AnchorInfo(i, NowPosition, tmpObject.transform.position));

            if (i < GameObjectMaxCount)
            {
                CreateObject = new GameObject();

                //親の設定
                CreateObject.transform.parent = tmpObject.transform;

                //レイヤーの取得
                CreateObject.layer = tmpObject.layer;

                //アンカーの配置
                CreateObject.transform.position = NowPosition;

                AnchorList.Add(CreateObject);
                AnchorDict.Add(i, CreateObject);
            }

            //計算
            width++;
            //最初か計算
            if (width >= model.WidthMaxCount)
            {
                width = 0;
                height--;

            }
        }

        //再計算
        this.height = count * -anchorHeight - AbstractManager<WindowManager>.GetInstance().GetInnerCameraViewPortY() + model.AddHeightLength;

        // The scroll length uses count itself as the number of rows. Count 4 with anchorHeight
        // -1.5 gives 6, minus the viewport y plus AddHeightLength, clamped at zero as in
        // SetScrollHeight.
        if (this.height < 0)
        {
            this.height = 0;
        }
	}

    /// <summary>
    /// お知らせアンカー作成
    /// </summary>
    /// <param name="isBanners"></param>
    /// <param name="GameObjectMaxCount"></param>
    public void AnchorCreate_Information(bool[] isBanners, int GameObjectMaxCount = 10)
    {
        //全オブジェクトを削除
        ObjectDelete();

        //一時的なゲームオブジェクトを作成
        GameObject tmpObject = model.gameObject;

        //アンカー管理用のリストを再度作成
        if (AnchorList == null)
        {
            AnchorList = new List<GameObject>();
        }
        else //オブジェクトが作られていれば削除する
        {
            for (int i = 0; i < AnchorList.Count; i++)
            {
                GameObject.Destroy(AnchorList[i]);
            }
            AnchorList.Clear();
        }

        if (AnchorDict == null)
        {
            AnchorDict = new Dictionary<int, GameObject>();
        }
        else
        {
            //オブジェクトが作られていれば削除する
            foreach (int key in AnchorDict.Keys)
            {
                GameObject.Destroy(AnchorDict[key]);
            }
            AnchorDict.Clear();
        }

        if (AnchorPositionList == null)
        {
            AnchorPositionList = new List<AnchorInfo>();
        }
        else
        {
            //オブジェクトが作られていれば削除する
            AnchorPositionList.Clear();
        }

        //祖ファ保持用の最大表示数を登録
        ViewCount = isBanners.Length;

        // The view count is the number of banner flags. Each flag decides the spacing after its
        // own entry.
        int width = 0;
        // height is a running float y offset rather than a row index, because the spacing differs
        // per entry. It hides the scroll height field, which is written through this.height at the
        // end.
        float height = 0;

        //位置情報を宣言
        GameObject CreateObject;
        Vector3 NowPosition = Vector3.zero;

        float plusLen = 0;

        for (int i = 0; i < isBanners.Length; i++)
        {
            //描画するスタート位置
            //width・・・横の値
            //height・・・縦の値

            NowPosition = model.StartPositionObject.transform.position;

            // Slot 0 sits at the start position. Each later slot moves by the spacing of the entry
            // before it. Flags [true, false, true] with distances -3 (second reference) and -1
            // (first reference) put slot 1 at -3 and slot 2 at -4.
            if(i != 0){

                plusLen = 0;

                if (isBanners[i - 1])
                {
                    // BottomNextPositionObject2nd must be assigned whenever any flag other than
                    // the last is true. BottomNextPositionObject is needed for any false flag
                    // before the last.
                    plusLen = (model.BottomNextPositionObject2nd.transform.position.y - model.StartPositionObject.transform.position.y);
                }
                else
                {
                    plusLen = (model.BottomNextPositionObject.transform.position.y - model.StartPositionObject.transform.position.y);
                }

                height += plusLen;

                NowPosition.y += height;
            }

            AnchorPositionList.Add(new AnchorInfo(i, NowPosition, tmpObject.transform.position));

            // Only the first GameObjectMaxCount entries, 10 by default, get pooled GameObjects.
            // Scale is not copied from the start object here either.
            if (i < GameObjectMaxCount)
            {
                CreateObject = new GameObject();

                //親の設定
                CreateObject.transform.parent = tmpObject.transform;

                //レイヤーの取得
                CreateObject.layer = tmpObject.layer;

                //アンカーの配置
                CreateObject.transform.position = NowPosition;

                AnchorList.Add(CreateObject);
                AnchorDict.Add(i, CreateObject);
            }

            //計算
            width++;
        }

        plusLen = 0;

        // With more than two entries and a true last flag, the larger spacing divided by 1.5 is
        // added as tail room. In the example, -3 / 1.5 = -2, so the total offset becomes -6.
        if (isBanners.Length > 2)
        {
            if (isBanners[isBanners.Length - 1])
            {
                plusLen = (model.BottomNextPositionObject2nd.transform.position.y - model.StartPositionObject.transform.position.y)/1.5f;

                height += plusLen;
            }
        }
        
        //高さを出す
        this.height = -height - AbstractManager<WindowManager>.GetInstance().GetInnerCameraViewPortY() + model.AddHeightLength;

        // The scroll length just computed negates the accumulated offset, so -6 becomes 6, then
        // subtracts the viewport y and adds AddHeightLength. As elsewhere it is clamped at zero.
        if (this.height < 0)
        {
            this.height = 0;
        }
    }

	/// <summary>
	/// Destroys each view entry's VariableObject and every object in its AtherObjects, then empties
	/// ViewObject. Pooled anchors and slots are untouched. Because the method is virtual, an
	/// override runs in its place when the AnchorCreate variants call it.
	/// </summary>
	public virtual void ObjectDelete()
	{
        if (ViewObject != null && ViewObject.Count >= 0)
        {
            for (int i = 0; i < ViewObject.Count; i++)
            {
                GameObject.Destroy(ViewObject[i].VariableObject);

                if (ViewObject[i].AtherObjects != null)
                {
                    for (int j = 0; j < ViewObject[i].AtherObjects.Count; j++)
                    {
                        GameObject.Destroy(ViewObject[i].AtherObjects[j]);
                    }
                }
            }
            // Once ViewObject is emptied, a coroutine still loading for a slot sees
            // ViewObject.Count <= AnchorID. It then destroys its result instead of attaching it to
            // a deleted entry.
            ViewObject.Clear();
        }
	}

    /// <summary>
    /// 画像データのエレメント変更を行います。
    /// </summary>
    public void SetElement(ElementChengeModel model, int Element)
    {
        // The model parameter hides the field of the same name. A null model is ignored.
        if (model == null) return;

        //エレメントが範囲外or不明ならば消す
        if (Element == -1 || Element == 5)
        {
            // -1 and 5 hide the sprite. Any other value indexes ElementSpriteName directly, so it
            // must be a valid index into that array.
            model.Sprite.gameObject.SetActive(false);
        }
        else
        {
            model.Sprite.gameObject.SetActive(true);
            model.Sprite.SetSprite(model.ElementSpriteName[Element]);
        }
    }

    /// <summary>
    /// アクティブ更新を行うカメラを指定
    /// </summary>
    /// <param name="camera"></param>
    public void SetActiveCheckCamera(Camera camera)
    {
        // The camera must be set before ActiveUpdate runs on a non-empty slot list, because each
        // visible-range test calls WorldToViewportPoint on it.
        ActiveCheckCamera = camera;
    }

    /// <summary>
    /// オブジェクトのアクティブ更新を行います。
    /// </summary>
    public virtual void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
    {
        // Nothing happens until an AnchorCreate variant has created the slot list.
        if (AnchorPositionList == null) return;

        Camera camera = ActiveCheckCamera;

        //アクティブ化しているオブジェクトのカウント
        int ActiveCount = 0;

        //アンカーの更新情報を更新
        for (int i = 0; i < AnchorPositionList.Count; i++)
        {
            //リストアンカーの移動量を反映する
            AnchorPositionList[i].Update(model.gameObject.transform.position);

            //アンカーがView数以内の場合、計算を行う
            if (i < ViewCount)
            {
                //現在のアンカー位置を取得
                Vector3 position = AnchorPositionList[i].GetAnchorPosition();

                //2Dデータの現在のカメラの位置を取得
                Vector3 Aid = camera.WorldToViewportPoint(position);
                //アクティブ範囲外ならば見えない場所に移動し、アクティブをfalseにする。
                if (Aid.x < minX || Aid.x > maxX || Aid.y < minY || Aid.y > maxY)
                {
                    // The bounds are viewport coordinates, and the defaults 0 to 1 cover the full
                    // camera view. A slot outside them loses its pool index (-1) and is marked
                    // inactive.
                    AnchorPositionList[i].SetAnchorID(-1);

                    AnchorPositionList[i].SetActive(false);
                }
                else    //アクティブ範囲内ならばアンカーを表示位置に移動し、アクティブをtrueにする。
                {
                    //アクティブ対象なので、AnchorIDを現在のアクティブカウントに修正する
                    AnchorPositionList[i].SetAnchorID(ActiveCount);

                    //対象のアンカーがとれるか確認
                    //となりのアンカーを探し出してその位置にオブジェクトを表示する
                    //対象のアンカーがアクティブ範囲であり、オブジェクトがアクティブではない場合の処理
                    AnchorDict[ActiveCount].SetActive(true);
                    // Visible slots take pool entries in order. If slots 5, 6 and 7 are the first
                    // visible, they get entries 0, 1 and 2, and those anchors move onto them.
                    // AnchorDict must hold every index ActiveCount reaches, so the pool must be at
                    // least as large as the number of slots visible at once.
                    AnchorDict[ActiveCount].transform.position = AnchorPositionList[i].GetAnchorPosition();

                    //アクティブカウントを増やす
                    ActiveCount++;

                    //アクティブ化したものとする
                    AnchorPositionList[i].SetActive(true);
                }
            }
            else//範囲外の場合は全て初期化
            {
                // Slots at or past ViewCount are reset on every pass, so padding slots never
                // receive a pooled anchor.
                AnchorPositionList[i].SetAnchorID(-1);
                AnchorPositionList[i].SetActive(false);
            }
        }

        //設定されていないアンカーはすべて無効化する
        for (int i = ActiveCount; i < AnchorDict.Keys.Count; i++)
        {
            // Pool entries not lent out in this pass are hidden. With 40 pooled and 12 visible,
            // entries 12 to 39 are deactivated.
            AnchorDict[i].SetActive(false);
        }
    }

    /// <summary>
    /// ボタン追加（ios対応）
    /// </summary>
    protected void AddButtons()
    {
        // Registers every transition model of every view entry with the home inner screen
        // manager's event. ViewObject must already hold its entries, and each entry needs a
        // non-null TransModel list.
        for (int i = 0; i < ViewObject.Count; i++)  //遷移ボタンをひたすら探す
        {
            for (int j = 0; j < ViewObject[i].TransModel.Count; j++)
            {
                AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonEvent(ViewObject[i].TransModel[j]);
            }
        }
    }

	/// <summary>
	/// サムネイルを読み込みます
	/// </summary>
	/// <param name="Info"></param>
	/// <param name="GraphicID"></param>
	/// <returns></returns>
	protected IEnumerator ThumbnailLoadCoroutine(AnchorInfo Info , int GraphicID)
	{
		// The callback below sets obj and loop, which is how the asynchronous factory result
		// reaches this coroutine.
		bool loop = true;
		GameObject obj = null;

        //取得したオブジェクト情報を先に抑える
        VariableObjectStatus ObjectStatus = ViewObject[Info.AnchorID];

        //前の画像があれば
        if (ObjectStatus.ThumbObject != null)
        {
            //ダミー画像を読み込む
            tk2dSprite s = ObjectStatus.ThumbObject.GetComponent<tk2dSprite>();

            // While the new image loads, an existing thumbnail is switched to the monster
            // factory's dummy sprite, so the image of an earlier entry does not stay on this slot.
            MonsterThumbnailGraphicModel dummy_ThumbModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();

            s.SetSprite(dummy_ThumbModel.Collection, dummy_ThumbModel.ThumbnailGraphicName);
        }

		//モンスターの画像を所得します	
		AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(GraphicID, null, new HandlerObject((GameObject a) =>
																				 {
																					 obj = a;
																					 loop = false;
		}));

		// Waits in fixed-update steps. The loop ends only when the success callback runs, since no
		// failure handler is passed to this factory call.
		while (loop)
		{
			yield return new WaitForFixedUpdate();
		} 

		if (obj != null)
		{
            // ViewObject may have been cleared or shortened by ObjectDelete during the wait. In
            // that case the entry index no longer exists and the new object is destroyed.
            if (ViewObject.Count <= Info.AnchorID)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                // The sprite is recorded on the slot before the active check, so it is recorded
                // even when the object is destroyed just after.
                Info.AddThumbCollectionObject(obj.GetComponent<tk2dSprite>());

                if (Info.GetActive)
                {
                    // The entry is read again by index after the wait, in case a different entry
                    // now sits at this position.
                    ObjectStatus = ViewObject[Info.AnchorID];

                    //オブジェクトのアンカーが存在する場合は以下の処理を行う
                    if (ObjectStatus.MonsterFrameModel != null && ObjectStatus.MonsterFrameModel.MonsterAnchor != null)
                    {
                        //オブジェクトのサムネイルが存在する場合と、新規登録する場合で処理を分ける

                        //既にサムネイルを登録した後の場合
                        if (ObjectStatus.ThumbObject != null)
                        {
                            //画像データだけを反映
                            Info.AnchorChenge(ObjectStatus.ThumbObject.GetComponent<tk2dSprite>());

                            //オブジェクトが存在するアンカーが自分のアンカー以外でかつ、クリア前アンカー以外の場合、移動完了処理を呼び出す
                            //図鑑には前と後があるので、IDチェックだけにしていると前のオブジェクトデータが破棄された際、
                            //移動完了処理を行った方のクラスのオブジェクトが削除⇒画像移動⇒クラスデータ上移動完了しているので再表示されない。
                            //となるため自分の以前のアンカーだった場合は不要と判断しチェックを行わない
                            if (ObjectStatus.SetThumbID != Info.ID && ObjectStatus.SetThumbID != -1)
                            {
                                // If the thumbnail being reused was last placed for a different
                                // slot, that slot's ChengeAnchorFinish is called before ownership
                                // passes here. SetThumbID is -1 when no slot holds it.
                                AnchorPositionList[ObjectStatus.SetThumbID].ChengeAnchorFinish();
                            }

                            //次回のアクティブ更新時に破棄をする
                            ObjectStatus.SetThumbID = Info.ID;

                            //キャッシュ化しているので破棄する
                            GameObject.Destroy(obj);
                        }
                        //新規の場合は、オブジェクトを登録する
                        else
                        {
                            // On the first load for this entry, the new object itself becomes the
                            // thumbnail. Later loads keep the existing thumbnail, swap only its
                            // sprite through AnchorChenge, and destroy the new object.
                            ObjectStatus.ThumbObject = obj;
                        }

                        //オブジェクトの親子関係を紐づけ
                        ObjectStatus.ThumbObject.transform.parent = ObjectStatus.MonsterFrameModel.MonsterAnchor.transform;

                        //縮小などのリセット
                        ObjectStatus.ThumbObject.transform.localPosition = Vector3.zero;
                        // Parenting under the frame's monster anchor, then zeroing the local
                        // position and setting unit scale, places the thumbnail exactly at the
                        // anchor. ChangeLayer gives it the anchor's layer.
                        ObjectStatus.ThumbObject.transform.localScale = Vector3.one;

                        //レイヤー修正
                        GameObjectExtension.ChangeLayer(ObjectStatus.ThumbObject, ObjectStatus.MonsterFrameModel.MonsterAnchor.layer);
                    }
                    else//存在しなかった場合は破棄する
                    {
                        GameObject.Destroy(obj);
                    }
                }
                else//アクティブが存在しないので破棄
                {
                    GameObject.Destroy(obj);
                }
            }
        }

        // The slot's coroutine handle is cleared on every path through the method, marking that no
        // load is running for it.
        Info.SetCoroutineData(null);
	}

    /// <summary>
    /// サムネイルを読み込みます
    /// </summary>
    /// <param name="Info"></param>
    /// <param name="GraphicID"></param>
    /// <returns></returns>
    protected IEnumerator ThumbnailLoadCoroutine_Item(AnchorInfo Info, int GraphicID)
    {
        // Same flow as ThumbnailLoadCoroutine, but it uses ItemGraphicFactory and
        // ItemFrameModel.ThumbAnchor. A failure handler ends the wait with obj still null, and the
        // wait advances one frame per step.
        bool loop = true;
        GameObject obj = null;

        //取得したオブジェクト情報を先に抑える
        VariableObjectStatus ObjectStatus = ViewObject[Info.AnchorID];

        //前の画像があれば
        if (ObjectStatus.ThumbObject != null)
        {
            //ダミー画像を読み込む
            tk2dSprite s = ObjectStatus.ThumbObject.GetComponent<tk2dSprite>();
            
            tk2dSpriteCollectionData Collection;
            string name;
            // The dummy sprite comes back as out parameters instead of a model object. It is
            // applied only when a thumbnail already exists.
            AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out name);

            s.SetSprite(Collection, name);
        }

        //アイテムの画像を所得します
        AbstractManager<ItemGraphicFactory>.GetInstance().CreateThumbnail(GraphicID, new HandlerObject((GameObject a) =>
                                                                                 {
                                                                                     obj = a;
                                                                                     loop = false;
                                                                                 }),
                                                                                 new Handler(() => {
                                                                                     loop = false;
                                                                                 }));

        while (loop)
        {
            yield return 0;
        }

        if (obj != null)
        {
            // The same bounds check as the monster loader guards against ViewObject having shrunk
            // during the wait.
            if (ViewObject.Count <= Info.AnchorID)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                Info.AddThumbCollectionObject(obj.GetComponent<tk2dSprite>());

                if (Info.GetActive)
                {
                    ObjectStatus = ViewObject[Info.AnchorID];

                    //オブジェクトのアイテムアンカーが存在する場合は以下の処理を行う
                    if (ObjectStatus.ItemFrameModel.ThumbAnchor != null)
                    {
                        //オブジェクトのサムネイルが存在する場合と、新規登録する場合で処理を分ける

                        //既にサムネイルを登録した後の場合
                        if (ObjectStatus.ThumbObject != null)
                        {
                            //画像データだけを反映
                            Info.AnchorChenge(ObjectStatus.ThumbObject.GetComponent<tk2dSprite>());

                            //オブジェクトが存在するアンカーが自分のアンカー以外でかつ、クリア前アンカー以外の場合、移動完了処理を呼び出す
                            //図鑑には前と後があるので、IDチェックだけにしていると前のオブジェクトデータが破棄された際、
                            //移動完了処理を行った方のクラスのオブジェクトが削除⇒画像移動⇒クラスデータ上移動完了しているので再表示されない。
                            //となるため自分の以前のアンカーだった場合は不要と判断しチェックを行わない
                            if (ObjectStatus.SetThumbID != Info.ID && ObjectStatus.SetThumbID != -1)
                            {
                                // Ownership hand-off: the slot that last showed this thumbnail is
                                // finished before SetThumbID records this slot's ID.
                                AnchorPositionList[ObjectStatus.SetThumbID].ChengeAnchorFinish();
                            }

                            //次回のアクティブ更新時に破棄をする
                            ObjectStatus.SetThumbID = Info.ID;

                            //キャッシュ化しているので破棄する
                            GameObject.Destroy(obj);
                        }
                        //新規の場合は、オブジェクトを登録する
                        else
                        {
                            // Only ItemFrameModel.ThumbAnchor is checked for null, so
                            // ItemFrameModel itself must be set on the entry.
                            ObjectStatus.ThumbObject = obj;
                        }

                        //オブジェクトの親子関係を紐づけ
                        ObjectStatus.ThumbObject.transform.parent = ObjectStatus.ItemFrameModel.ThumbAnchor.transform;

                        //縮小などのリセット
                        ObjectStatus.ThumbObject.transform.localPosition = Vector3.zero;
                        ObjectStatus.ThumbObject.transform.localScale = Vector3.one;

                        //レイヤー修正
                        GameObjectExtension.ChangeLayer(ObjectStatus.ThumbObject, ObjectStatus.ItemFrameModel.ThumbAnchor.layer);
                    }
                    else//存在しなかった場合は破棄する
                    {
                        GameObject.Destroy(obj);
                    }
                }
                else//アクティブが存在しないので破棄
                {
                    GameObject.Destroy(obj);
                }
            }
        }

        Info.SetCoroutineData(null);
    }

    /// <summary>
    /// サムネイルを読み込みます
    /// </summary>
    /// <param name="Info"></param>
    /// <param name="Items"></param>
    /// <param name="maxLength"></param>
    /// <returns></returns>
    protected IEnumerator ThumbnailLoadCoroutine_Item2(AnchorInfo Info, CItemList[] Items, int maxLength = 5)
    {
        int Anchors = 0;

        // ActiveObjectDestroy is called on the slot once, before any item is requested.
        Info.ActiveObjectDestroy();

        //取得したオブジェクト情報を先に抑える
        VariableObjectStatus ObjectStatus = ViewObject[Info.AnchorID];

        // Items are requested and awaited one at a time, so the loads run in sequence.
        // ThumbObjects, SetThumbIDs, MonsterFrameModels and ItemFrameModels are indexed by i and
        // must be at least as long as Items.
        for (int i = 0; i < Items.Length; i++)
        {
            bool loop = true;
            GameObject obj = null;


            df_MonsterStatus status = null;
            ItemInfoModelBase itemInfo = null;
            //カテゴリーがモンスターならば以下の処理
            if (Items[i].ItemCategoryTypeMastersId == 5)
            {
                //前の画像があれば
                if (ObjectStatus.ThumbObjects[i] != null)
                {
                    //ダミー画像を読み込む
                    tk2dSprite s = ObjectStatus.ThumbObjects[i].GetComponent<tk2dSprite>();

                    MonsterThumbnailGraphicModel dummy_ThumbModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();

                    s.SetSprite(dummy_ThumbModel.Collection, dummy_ThumbModel.ThumbnailGraphicName);
                }

                // Category 5 takes the monster path: the status is looked up by MastersId and
                // loaded through MonsterFactory with no failure handler. Every other category goes
                // through ItemDefineManager and ItemGraphicFactory.
                status = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(Items[i].MastersId);
                //モンスターの画像を所得します	
                AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(status.GraphicID, null, new HandlerObject((GameObject a) =>
                {
                    obj = a;
                    loop = false;
                }));
            }
            else
            {
                //前の画像があれば
                if (ObjectStatus.ThumbObjects[i] != null)
                {
                    //ダミー画像を読み込む
                    tk2dSprite s = ObjectStatus.ThumbObjects[i].GetComponent<tk2dSprite>();

                    tk2dSpriteCollectionData Collection;
                    string name;
                    AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out name);

                    s.SetSprite(Collection, name);
                }

                itemInfo = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(Items[i].ItemCategoryTypeMastersId, Items[i].MastersId);
                //アイテムの画像を所得します
                AbstractManager<ItemGraphicFactory>.GetInstance().CreateThumbnail(itemInfo.GraphicID, new HandlerObject((GameObject a) =>
                                                                                         {
                                                                                             obj = a;
                                                                                             loop = false;
                                                                                         }),
                                                                                         new Handler(() => {
                                                                                             loop = false;
                                                                                         }));
            }

            // Each item's wait finishes before the next item's request is made.
            while (loop)
            {
                yield return 0;
            }

            if (obj != null)
            {
                if (ViewObject.Count <= Info.AnchorID)
                {
                    GameObject.Destroy(obj);
                }
                else
                {
                    Info.AddThumbCollectionObject(obj.GetComponent<tk2dSprite>());

                    if (Info.GetActive)
                    {
                        ObjectStatus = ViewObject[Info.AnchorID];

                        //アクティブ化しているかどうか確認する
                        ObjectStatus.MonsterFrameModels[i].gameObject.SetActive(Items[i].ItemCategoryTypeMastersId == 5);
                        // Exactly one of the two frames at index i is shown, chosen by whether the
                        // category is 5. This runs only when the slot is still active after
                        // loading.
                        ObjectStatus.ItemFrameModels[i].gameObject.SetActive(Items[i].ItemCategoryTypeMastersId != 5);

                        if (Items[i].ItemCategoryTypeMastersId == 5)
                        {
                            //オブジェクトのアンカーが存在する場合は以下の処理を行う
                            if (ObjectStatus.MonsterFrameModels[i].MonsterAnchor != null)
                            {
                                //オブジェクトのサムネイルが存在する場合と、新規登録する場合で処理を分ける

                                //既にサムネイルを登録した後の場合
                                if (ObjectStatus.ThumbObjects[i] != null)
                                {
                                    //画像データだけを反映
                                    Info.AnchorChenge(i, ObjectStatus.ThumbObjects[i].GetComponent<tk2dSprite>());

                                    //オブジェクトが存在するアンカーが自分のアンカー以外でかつ、クリア前アンカー以外の場合、移動完了処理を呼び出す
                                    //図鑑には前と後があるので、IDチェックだけにしていると前のオブジェクトデータが破棄された際、
                                    //移動完了処理を行った方のクラスのオブジェクトが削除⇒画像移動⇒クラスデータ上移動完了しているので再表示されない。
                                    //となるため自分の以前のアンカーだった場合は不要と判断しチェックを行わない
                                    if (ObjectStatus.SetThumbIDs[i] != Info.ID && ObjectStatus.SetThumbIDs[i] != -1)
                                    {
                                        // Per-index ownership hand-off: SetThumbIDs[i] records
                                        // which slot last showed thumbnail i.
                                        AnchorPositionList[ObjectStatus.SetThumbIDs[i]].ChengeAnchorFinish();
                                    }

                                    //次回のアクティブ更新時に破棄をする
                                    ObjectStatus.SetThumbIDs[i] = Info.ID;

                                    //キャッシュ化しているので破棄する
                                    GameObject.Destroy(obj);
                                }
                                //新規の場合は、オブジェクトを登録する
                                else
                                {
                                    // First load for index i adopts the new object. Later loads
                                    // reuse ThumbObjects[i] and destroy the new one.
                                    ObjectStatus.ThumbObjects[i] = obj;
                                }

                                //オブジェクトの親子関係を紐づけ
                                ObjectStatus.ThumbObjects[i].transform.parent = ObjectStatus.MonsterFrameModels[i].MonsterAnchor.transform;

                                //縮小などのリセット
                                ObjectStatus.ThumbObjects[i].transform.localPosition = Vector3.zero;
                                ObjectStatus.ThumbObjects[i].transform.localScale = Vector3.one;

                                //レイヤー修正
                                GameObjectExtension.ChangeLayer(ObjectStatus.ThumbObjects[i], ObjectStatus.MonsterFrameModels[i].MonsterAnchor.layer);
                            }
                            else//存在しなかった場合は破棄する
                            {
                                GameObject.Destroy(obj);
                            }
                        }
                        else
                        {
                            //オブジェクトのアンカーが存在する場合は以下の処理を行う
                            if (ObjectStatus.ItemFrameModels[i].ThumbAnchor != null)
                            {
                                //オブジェクトのサムネイルが存在する場合と、新規登録する場合で処理を分ける

                                //既にサムネイルを登録した後の場合
                                if (ObjectStatus.ThumbObjects[i] != null)
                                {
                                    //画像データだけを反映
                                    Info.AnchorChenge(i, ObjectStatus.ThumbObjects[i].GetComponent<tk2dSprite>());

                                    //オブジェクトが存在するアンカーが自分のアンカー以外でかつ、クリア前アンカー以外の場合、移動完了処理を呼び出す
                                    //図鑑には前と後があるので、IDチェックだけにしていると前のオブジェクトデータが破棄された際、
                                    //移動完了処理を行った方のクラスのオブジェクトが削除⇒画像移動⇒クラスデータ上移動完了しているので再表示されない。
                                    //となるため自分の以前のアンカーだった場合は不要と判断しチェックを行わない
                                    if (ObjectStatus.SetThumbIDs[i] != Info.ID && ObjectStatus.SetThumbIDs[i] != -1)
                                    {
                                        AnchorPositionList[ObjectStatus.SetThumbIDs[i]].ChengeAnchorFinish();
                                    }

                                    //次回のアクティブ更新時に破棄をする
                                    ObjectStatus.SetThumbIDs[i] = Info.ID;

                                    //キャッシュ化しているので破棄する
                                    GameObject.Destroy(obj);
                                }
                                //新規の場合は、オブジェクトを登録する
                                else
                                {
                                    ObjectStatus.ThumbObjects[i] = obj;
                                }

                                //オブジェクトの親子関係を紐づけ
                                ObjectStatus.ThumbObjects[i].transform.parent = ObjectStatus.ItemFrameModels[i].ThumbAnchor.transform;

                                //縮小などのリセット
                                ObjectStatus.ThumbObjects[i].transform.localPosition = Vector3.zero;
                                ObjectStatus.ThumbObjects[i].transform.localScale = Vector3.one;

                                //レイヤー修正
                                GameObjectExtension.ChangeLayer(ObjectStatus.ThumbObjects[i], ObjectStatus.ItemFrameModels[i].ThumbAnchor.layer);
                            }
                            else//存在しなかった場合は破棄する
                            {
                                GameObject.Destroy(obj);
                            }
                        }
                    }
                    else//アクティブが存在しないので破棄
                    {
                        GameObject.Destroy(obj);
                    }
                }
            }

            // The coroutine handle is cleared at the end of each item's pass through the loop.
            Info.SetCoroutineData(null);
        }
    }

    /// <summary>
    /// サムネイルを読み込みます
    /// </summary>
    /// <param name="Info"></param>
    /// <param name="CategoryID"></param>
    /// <param name="MasterID"></param>
    /// <returns></returns>
    protected IEnumerator ThumbnailLoadCoroutine_Item3(AnchorInfo Info,int CategoryID ,int MasterID )
    {
        // Shows one thumbnail using one of three frames, chosen by category: 5 the monster frame,
        // 6 the rod frame, any other the item frame. Frame visibility is switched before the
        // request, and MonsterFrameModel, ItemFrameModel and RodFrameInfo must all be set.
        bool loop = true;
        GameObject obj = null;

        ItemInfoModelBase itemInfo=null;
        df_MonsterStatus m_status=null;
        RodStatus r_status =null;

        //取得したオブジェクト情報を先に抑える
        VariableObjectStatus ObjectStatus = ViewObject[Info.AnchorID];

        //カテゴリーがモンスターならば以下の処理
        if (CategoryID == 5)
        {
            //前の画像があれば
            if (ObjectStatus.ThumbObject != null)
            {
                //ダミー画像を読み込む
                tk2dSprite s = ObjectStatus.ThumbObject.GetComponent<tk2dSprite>();

                MonsterThumbnailGraphicModel dummy_ThumbModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();

                s.SetSprite(dummy_ThumbModel.Collection, dummy_ThumbModel.ThumbnailGraphicName);
            }

            //アクティブを切り替えてモンスターだけ有効化
            ObjectStatus.MonsterFrameModel.gameObject.SetActive(true);
            ObjectStatus.ItemFrameModel.gameObject.SetActive(false);
            ObjectStatus.RodFrameInfo.gameObject.SetActive(false);

            m_status = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(MasterID);
            //モンスターの画像を所得します	
            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(m_status.GraphicID, null, new HandlerObject((GameObject a) =>
            {
                obj = a;
                loop = false;
            }));
        }
        //カテゴリーが釣竿の場合
        else if (CategoryID == 6)
        {
            //前の画像があれば
            if (ObjectStatus.ThumbObject != null)
            {
                //ダミー画像を読み込む
                tk2dSprite s = ObjectStatus.ThumbObject.GetComponent<tk2dSprite>();

                tk2dSpriteCollectionData Collection;
                string name;
                AbstractManager<RodFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out name);

                s.SetSprite(Collection, name);
            }
            //アクティブを切り替えて釣竿だけ有効化
            ObjectStatus.ItemFrameModel.gameObject.SetActive(false);
            ObjectStatus.MonsterFrameModel.gameObject.SetActive(false);
            ObjectStatus.RodFrameInfo.gameObject.SetActive(true);

            // Category 6 looks up the rod status and loads its RodGraphicID through RodFactory. A
            // failure handler ends the wait.
            r_status = AbstractManager<RodDefineManager>.GetInstance().GetRodStatus(MasterID);
            //釣竿の画像を所得します
            AbstractManager<RodFactory>.GetInstance().CreateThumbnail(r_status.RodGraphicID, new HandlerObject((GameObject a) =>
            {
                obj = a;
                loop = false;
            }),
                                                                                 new Handler(() =>
                                                                                 {
                                                                                     loop = false;
                                                                                 }));
        }
        else
        {
            //前の画像があれば
            if (ObjectStatus.ThumbObject != null)
            {
                //ダミー画像を読み込む
                tk2dSprite s = ObjectStatus.ThumbObject.GetComponent<tk2dSprite>();

                tk2dSpriteCollectionData Collection;
                string name;
                AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out name);

                s.SetSprite(Collection, name);
            }
            //アクティブを切り替えてアイテムだけ有効化
            ObjectStatus.ItemFrameModel.gameObject.SetActive(true);
            ObjectStatus.MonsterFrameModel.gameObject.SetActive(false);
            ObjectStatus.RodFrameInfo.gameObject.SetActive(false);

            itemInfo = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(CategoryID, MasterID);
            //アイテムの画像を所得します
            AbstractManager<ItemGraphicFactory>.GetInstance().CreateThumbnail(itemInfo.GraphicID, new HandlerObject((GameObject a) =>
            {
                obj = a;
                loop = false;
            }),
                                                                                 new Handler(() =>
                                                                                 {
                                                                                     loop = false;
                                                                                 }));

        }

        while (loop)
        {
            yield return 0;
        }

        if (obj != null)
        {
            if (ViewObject.Count <= Info.AnchorID)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                Info.AddThumbCollectionObject(obj.GetComponent<tk2dSprite>());

                if (Info.GetActive)
                {
                    ObjectStatus = ViewObject[Info.AnchorID];
                    // The anchor is chosen again by category after the wait. A null anchor here
                    // does not destroy the object; only the reparenting below is skipped.
                    GameObject Anchor = null;

                    // モンスター用
                    if (CategoryID == 5)
                    {
                        //オブジェクトのアンカーが存在する場合は以下の処理を行う
                        Anchor = ObjectStatus.MonsterFrameModel.MonsterAnchor;
                    }
                    // 釣竿用
                    else if (CategoryID == 6)
                    {
                        //オブジェクトのアンカーが存在する場合は以下の処理を行う
                        Anchor = ObjectStatus.RodFrameInfo.ThumbAnchor;
                    }
                    // アイテム系用
                    else
                    {
                        //オブジェクトのアンカーが存在する場合は以下の処理を行う
                        Anchor = ObjectStatus.ItemFrameModel.ThumbAnchor;
                    }

                    
                    //オブジェクトのサムネイルが存在する場合と、新規登録する場合で処理を分ける
                    //既にサムネイルを登録した後の場合
                    if (ObjectStatus.ThumbObject == null)
                    {
                        // The new object is adopted when no thumbnail exists and destroyed
                        // otherwise. In both cases AnchorChenge and the SetThumbID hand-off run,
                        // unlike in the other loaders.
                        ObjectStatus.ThumbObject = obj;
                    }
                    else
                    {
                        //キャッシュ化しているので破棄する
                        GameObject.Destroy(obj);
                    }

                    //画像データだけを反映
                    Info.AnchorChenge(ObjectStatus.ThumbObject.GetComponent<tk2dSprite>());

                    //オブジェクトが存在するアンカーが自分のアンカー以外でかつ、クリア前アンカー以外の場合、移動完了処理を呼び出す
                    //図鑑には前と後があるので、IDチェックだけにしていると前のオブジェクトデータが破棄された際、
                    //移動完了処理を行った方のクラスのオブジェクトが削除⇒画像移動⇒クラスデータ上移動完了しているので再表示されない。
                    //となるため自分の以前のアンカーだった場合は不要と判断しチェックを行わない
                    if (ObjectStatus.SetThumbID != Info.ID && ObjectStatus.SetThumbID != -1)
                    {
                        // The slot that last held this thumbnail is finished when it is neither
                        // this slot nor unset (-1).
                        AnchorPositionList[ObjectStatus.SetThumbID].ChengeAnchorFinish();
                    }

                    //次回のアクティブ更新時に破棄をする
                    ObjectStatus.SetThumbID = Info.ID;


                    //オブジェクトの親子関係を紐づけ
                    if (Anchor != null)
                    {
                        ObjectStatus.ThumbObject.transform.parent = Anchor.transform;
                    
                        //縮小などのリセット
                        ObjectStatus.ThumbObject.transform.localPosition = Vector3.zero;
                        ObjectStatus.ThumbObject.transform.localScale = Vector3.one;

                        //レイヤー修正
                        GameObjectExtension.ChangeLayer(ObjectStatus.ThumbObject, Anchor.layer);

                    }

                }
                else//アクティブが存在しないので破棄
                {
                    GameObject.Destroy(obj);
                }
            }
        }

        Info.SetCoroutineData(null);
    }

    /// <summary>
    /// サムネイルを読み込みます
    /// </summary>
    /// <param name="Info"></param>
    /// <param name="ObjectStatus"></param>
    /// <param name="GraphicID"></param>
    /// <returns></returns>
    protected IEnumerator ThumbnailLoadCoroutine_PassiveSkill(AnchorInfo Info, VariableObjectStatus ObjectStatus, int GraphicID)
    {
        // ObjectStatus is passed in rather than read from ViewObject, so there is no index bounds
        // check and no dummy sprite. Only the slot's active state decides whether the icon is
        // kept.
        bool loop = true;
        GameObject obj = null;

        //パッシブスキルの画像を所得します
        AbstractManager<PassiveSkillIconFactory>.GetInstance().CreatePassiveSkillIcon(GraphicID, new HandlerObject((GameObject a) =>
                                                                                     {
                                                                                         obj = a;
                                                                                         loop = false;
                                                                                     }),
                                                                                        new Handler(() => {
                                                                                            loop = false;
                                                                                        })); 

        while (loop)
        {
            yield return 0;
        }

        if (obj != null)
        {

            if (!Info.GetActive)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                // Every kept icon is placed under the entry's VariableObject with zero local
                // position and unit scale. Only the first one becomes ThumbObject.
                obj.transform.parent = ObjectStatus.VariableObject.transform;

                //縮小などのリセット
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                if (ObjectStatus.ThumbObject == null)
                {
                    ObjectStatus.ThumbObject = obj;
                }

                //レイヤー修正
                GameObjectExtension.ChangeLayer(obj, ObjectStatus.VariableObject.layer);

                // Each kept icon is registered on the slot with AddActiveObject, even when
                // ThumbObject was already set.
                Info.AddActiveObject(obj);
            }
        }



        Info.SetCoroutineData(null);
    }

    /// <summary>
    /// サムネイルを読み込みます
    /// </summary>
    /// <param name="Info"></param>
    /// <param name="ObjectStatus"></param>
    /// <param name="GraphicID"></param>
    /// <returns></returns>
    protected IEnumerator ThumbnailLoadCoroutine_PassiveSkill2(AnchorInfo Info, VariableObjectStatus ObjectStatus, int GraphicID)
    {
        bool loop = true;
        GameObject obj = null;

        //パッシブスキルの画像を所得します
        AbstractManager<PassiveSkillIconFactory>.GetInstance().CreatePassiveSkillIcon(GraphicID, new HandlerObject((GameObject a) =>
        {
            obj = a;
            loop = false;
        }),
                                                                                        new Handler(() =>
                                                                                        {
                                                                                            loop = false;
                                                                                        }));

        while (loop)
        {
            yield return 0;
        }

        if (obj != null)
        {

            if (!Info.GetActive)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                // Differs from ThumbnailLoadCoroutine_PassiveSkill only in the parent, which is
                // PassiveDescModel.IconAnchor. The layer is still taken from VariableObject.
                obj.transform.parent = ObjectStatus.PassiveDescModel.IconAnchor.transform;

                //縮小などのリセット
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                if (ObjectStatus.ThumbObject == null)
                {
                    ObjectStatus.ThumbObject = obj;
                }

                //レイヤー修正
                GameObjectExtension.ChangeLayer(obj, ObjectStatus.VariableObject.layer);

                // Each kept icon is registered on the slot, as in the other passive-skill loader.
                Info.AddActiveObject(obj);
            }
        }



        Info.SetCoroutineData(null);
    }

    /// <summary>
    /// サムネイルを読み込みます
    /// </summary>
    /// <param name="Info"></param>
    /// <param name="GraphicID"></param>
    /// <returns></returns>
    protected IEnumerator ThumbnailLoadCoroutine_RodThumbnail(AnchorInfo Info, int GraphicID)
	{
		// Same flow as the item loader but through RodFactory and RodFrameInfo.ThumbAnchor, which
		// must have RodFrameInfo set on the entry.
		bool loop = true;
		GameObject obj = null;

        //取得したオブジェクト情報を先に抑える
        VariableObjectStatus ObjectStatus = ViewObject[Info.AnchorID];

        //前の画像があれば
        if (ObjectStatus.ThumbObject != null)
        {
            //ダミー画像を読み込む
            tk2dSprite s = ObjectStatus.ThumbObject.GetComponent<tk2dSprite>();
            
            tk2dSpriteCollectionData Collection;
            string name;
            AbstractManager<RodFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out name);

            s.SetSprite(Collection, name);
        }

        //釣竿の画像を所得します
        AbstractManager<RodFactory>.GetInstance().CreateThumbnail(GraphicID, new HandlerObject((GameObject a) =>
                                                                                 {
                                                                                     obj = a;
                                                                                     loop = false;
                                                                                 }),
                                                                                 new Handler (() => {
                                                                                     loop = false;
                                                                                 }));

		while (loop)
		{
			yield return 0;
		}

		if (obj != null)
		{
            // The bounds check drops the result when ViewObject shrank during the wait.
            if (ViewObject.Count <= Info.AnchorID)
            {
                GameObject.Destroy(obj);
            }
            else
            {
                Info.AddThumbCollectionObject(obj.GetComponent<tk2dSprite>());

                if (Info.GetActive)
                {
                    ObjectStatus = ViewObject[Info.AnchorID];

                    //オブジェクトの釣竿アンカーが存在する場合は以下の処理を行う
                    if (ObjectStatus.RodFrameInfo.ThumbAnchor != null)
                    {
                        //オブジェクトのサムネイルが存在する場合と、新規登録する場合で処理を分ける

                        //既にサムネイルを登録した後の場合
                        if (ObjectStatus.ThumbObject != null)
                        {
                            //画像データだけを反映
                            Info.AnchorChenge(ObjectStatus.ThumbObject.GetComponent<tk2dSprite>());

                            //オブジェクトが存在するアンカーが自分のアンカー以外でかつ、クリア前アンカー以外の場合、移動完了処理を呼び出す
                            //図鑑には前と後があるので、IDチェックだけにしていると前のオブジェクトデータが破棄された際、
                            //移動完了処理を行った方のクラスのオブジェクトが削除⇒画像移動⇒クラスデータ上移動完了しているので再表示されない。
                            //となるため自分の以前のアンカーだった場合は不要と判断しチェックを行わない
                            if (ObjectStatus.SetThumbID != Info.ID && ObjectStatus.SetThumbID != -1)
                            {
                                // Ownership hand-off to this slot, as in the other
                                // single-thumbnail loaders.
                                AnchorPositionList[ObjectStatus.SetThumbID].ChengeAnchorFinish();
                            }

                            //次回のアクティブ更新時に破棄をする
                            ObjectStatus.SetThumbID = Info.ID;

                            //キャッシュ化しているので破棄する
                            GameObject.Destroy(obj);
                        }
                        //新規の場合は、オブジェクトを登録する
                        else
                        {
                            // First load adopts the new object as the rod thumbnail. Later loads
                            // reuse it and destroy the new one.
                            ObjectStatus.ThumbObject = obj;
                        }

                        //オブジェクトの親子関係を紐づけ
                        ObjectStatus.ThumbObject.transform.parent = ObjectStatus.RodFrameInfo.ThumbAnchor.transform;

                        //縮小などのリセット
                        ObjectStatus.ThumbObject.transform.localPosition = Vector3.zero;
                        ObjectStatus.ThumbObject.transform.localScale = Vector3.one;

                        //レイヤー修正
                        GameObjectExtension.ChangeLayer(ObjectStatus.ThumbObject, ObjectStatus.RodFrameInfo.ThumbAnchor.layer);
                    }
                    else//存在しなかった場合は破棄する
                    {
                        GameObject.Destroy(obj);
                    }
                }
                else//アクティブが存在しないので破棄
                {
                    GameObject.Destroy(obj);
                }
            }
        }

        Info.SetCoroutineData(null);
    }

    /// <summary>
    /// バナーを読み込みます。
    /// </summary>
    /// <returns></returns>
    protected IEnumerator BannerLoadCoroutine(BannerFactory.BannerType type, AnchorInfo info, VariableObjectStatus ObjectStatus, string bannerName)
    {
        // The factory writes into the entry's existing BannerSprite, so no object is created or
        // destroyed here. The handler only ends the wait.
        bool loop = true;
 	
        AbstractManager<BannerFactory>.GetInstance().CreateBanner(type, bannerName, ObjectStatus.BannerSprite, new Handler(() => {
                                                                                     loop = false;
                                                                                 }));

		while (loop)
		{
			yield return 0;
		}

        if (info.GetActive)
        {
            // The banner sprite is recorded on the slot only if the slot is still active once
            // loading finishes.
            info.AddThumbCollectionObject(ObjectStatus.BannerSprite);
        }

        // The handle is cleared whether or not the slot stayed active.
        info.SetCoroutineData(null);
    }
}
