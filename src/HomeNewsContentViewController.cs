/*
 * Shows the selected information entry in each registered news view: type label, matching
 * background panel, publish date, and a body whose <img> and <link> tags become banner objects
 * placed between lines. TextAnalize strips the tags and collects one InformationImageObject per
 * image. SetBannerCoroutine then instantiates each banner, waits for its sprite, places it by
 * counting the lines before the banner's name, and replaces that name with padding line breaks.
 * SetBodyText stores the final text, which a refresh without graphics reuses, and sets the scroll
 * range. A running banner coroutine is stopped, and its banners destroyed, before a new parse or
 * on ObjectDelete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class HomeNewsContentViewController : HomeViewControllerBase
{
	/// <summary>
	/// Last text passed to SetBodyText, including padding that replaced banner names; empty while
	/// banners are still loading. A non-graphic ViewUpdate shows this instead of reparsing.
	/// </summary>
	private string analizeFinishText;
	private Vector3 text_position;		// Body部分の初期表示座標
	private const float OneLineHeight = 0.23f;		// 1行分の長さ
	private const float AddOffsetY = 0.08f;			// 2つ以上連続のバナー画像が横線で区切られていても封印する行数
	/// <summary>
	/// Longer lines count as wrapped when SetBannerCoroutine works out how far down a banner sits.
	/// </summary>
	private const int OneLineString = 24;		// 1行に入る文字数
	/// <summary>
	/// This array, FixAddLine and BannerHarfHight are indexed 0 for Information banners and 1 for
	/// Event banners.
	/// </summary>
	private readonly float[] OffsetY = { -0.08f, -0.23f };	// バナー画像から見て、改行したときの間隔調整(黒桜の上辺と文字の間を調整するため)
	private readonly int[] FixAddLine = { 9, 5 };	// バナー画像のY座標は１行分のサイズとずれが大きいので文章の行数を封印
	private readonly float[] BannerHarfHight = { 1.312f, 0.6105f };	// 黒桜ビュー(バナー画像)縦幅の半分
	private const float Depth = -1.5f;
	private readonly string[] ImgSymbol = { "<img>", "</img>" };	//バナー画像記号
	private readonly string[] LinkSymbol = { "<link>", "</link>" };	//リンク記号
	private readonly string[] SizeSymbol = { "<size>", "</size>" }; // フォントサイズ
	private readonly string[] LineFeed = { "<br>" };

	List<HomeNewsContentViewModel> ViewModels; //モデルデータの保存
	List<InformationImageObject> bannerList;   //インフォメーション情報の格納
    /// <summary>
    /// Non-null only while SetBannerCoroutine runs; its completion handler resets it. ObjectDelete
    /// and TextAnalize check it to decide whether to stop the run.
    /// </summary>
    Coroutine CreateCoroutineData;		// バナー追加コルーチン

	private string testTxt = "運営からのお知らせ<br>本日から期間限定、超弩級レア神格ユニットが<br>入ったガチャがスタート！<br>今回だけ限定で登場の夏休み仕様の｢アマテラス｣が<br>ゲットできるかも！？<br><img>310001_i</img><br>今回は新たに軍神シリーズのユニットが登場します。<br>強力な破壊力を持つ超攻撃型ユニットを手に入れて<br>邪神を大漁討伐しましょう！<br><img>250002_e</img><br>[神格ごとの排出確率]<br>神格３★★★…88.5％<br>神格４★★★★…10.0％<br>神格５★★★★★…1.5％<br><img>310001_i</img><br>[今回の注目ユニット]<br>神格５★★★★★<br>猛暑爆発　カグツチ[火属性]<br>夏夢泡沫　スサノオ[水属性]<br>神緑天樹　ククノチ[木属性]<br>陽帝燦燦　アマテラス[日属性]<br>月下盆踊　ツクヨミ[月属性]<br><br>※記載されている以外のユニットが排出される可能性があります。<br>　詳しくはガチャ画面の｢対象情報｣をご確認ください。";

    //初期化
    public HomeNewsContentViewController(PlayerInfoManager.UIStatusParameter type,
		MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		ViewModels = new List<HomeNewsContentViewModel>();
		bannerList = new List<InformationImageObject>();
	}

	//モデルの追加
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		HomeNewsContentViewModel Model = m.ValueObject.GetComponent<HomeNewsContentViewModel>();
		// Each call overwrites text_position below, so with several models the last registered
		// body position is used for all banner placement.
		ViewModels.Add(Model);
		// 初期座標を記憶
		text_position = Model.BodyText.gameObject.transform.localPosition;
	}

	public override void ObjectDelete()
	{
        // Banners are destroyed here only while a banner coroutine is still running.
        if (CreateCoroutineData != null)
        {
            this.BannerDelete();
            CoroutineObject.StopCoroutine(CreateCoroutineData);
        }
        base.ObjectDelete();
    }

    /// <summary>
    /// 表示更新
    /// 内容に合わせて黒桜を追加したいため複雑化へ
    /// </summary>
    /// <param name="GraphicReflesh">グラフィカルな更新が必要か</param>
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
        // Finish goes straight to the base; this class never calls it, and it does not wait for
        // banner loading.
        base.ViewUpdate(GraphicReflesh, Finish);

		int index = AbstractManager<InformationManager>.GetInstance().SelectIndex;
		InformationMasters masters = AbstractManager<InformationManager>.GetInstance().GetInformationMaster(index);

		for (int i = 0; i < ViewModels.Count; ++i)
		{
			for (int j = 0; j < ViewModels[i].NoticeTexts.Length; ++j)
			{
				ViewModels[i].NoticeTexts[j].text = 
					AbstractManager<InformationManager>.GetInstance().GetInformationTypeText(masters.Type);
			}

			//開いている部分の背景を表示
			for (int l = 0; l < ViewModels[i].PanelKind.Length; ++l)
			{
				// Type is 1-based: Type 1 activates PanelKind[0], and a Type outside 1..Length
				// leaves every panel off.
				if (masters.Type - 1 == l)
				{
					ViewModels[i].PanelKind[l].SetActive(true);
				}
				else
				{
					ViewModels[i].PanelKind[l].SetActive(false);
				}
			}

			System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("ja-JP");
			// Parsed with the current culture and formatted with ja-JP, so (ddd) yields the
			// Japanese weekday.
			DateTime dt = System.DateTime.Parse(masters.PublishDatetime);
			for (int j = 0; j < ViewModels[i].UpdatedDateTexts.Length; ++j)
			{
				ViewModels[i].UpdatedDateTexts[j].text = dt.ToString(
					"yyyy年M月d日(ddd)", provider);
			}

			/////////////////マスターから持ってきた文字列処理
			SetShadowText(ViewModels[i], string.Empty);
			// Shadow texts were just blanked; SetBodyText later copies the final body into them.
			// Only a graphic refresh reparses the master text and rebuilds banners; otherwise the
			// finished text is reused and existing banners stay.
			if (GraphicReflesh)
			{
				TextAnalize(ViewModels[i], masters.Description);
			}
			else
			{
				SetBodyText(ViewModels[i], analizeFinishText);
			}
		}
	}

	// ボディ部分をセットする
	private void SetBodyText(HomeNewsContentViewModel _model, string description)
	{
		analizeFinishText = description;
		_model.BodyText.text = description;
		SetShadowText(_model, description);

		var cam = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
		Vector3 vec = cam.ScreenToWorldPoint(cam.pixelRect.min);
		float localY = _model.BodyText.transform.localPosition.y;
		Bounds b = _model.BodyText.GetEstimatedMeshBoundsForString(_model.BodyText.text);
		if (vec.y < (b.min.y + localY))
		{
			// 枠内に全文字がおさまっている場合は移動させない
			AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[0], 0f);
		}
		else
		{
			// 下にはみ出ている分、上方向へ移動できる
			float max = (b.min.y + localY);
			// Example: text bottom -4.5 and screen bottom -2.5 allow 4.5 + -2.5 = 2.0, plus the
			// 0.25 margin, giving 2.25 of upward movement.
			max = Mathf.Abs(max) + vec.y;
			AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[0], max + 0.25f);
		}
	}

	/// <summary>
	/// テキスト解析;バナー情報と通常文章解析をここで行う
	/// </summary>
	/// <param name="_model">保存先</param>
	/// <param name="description">加工する文章</param>
	private void TextAnalize(HomeNewsContentViewModel _model, string description)
	{
		// Each pass removes one <img> pair, leaving its name in the text as a marker for the line,
		// and drops the following <link> pair entirely. The loop ends when GetExtractionString
		// finds no more tags.
		// Any earlier banner coroutine is cancelled and its banners destroyed before parsing, so
		// two sets of banners never exist at once.
		if (CreateCoroutineData != null)
		{
			CoroutineObject.StopCoroutine(CreateCoroutineData);
			CreateCoroutineData = null;
		}
		// BannerDelete also clears bannerList, so the loop below collects only this text's
		// banners.
		this.BannerDelete();
		while (true)
		{
			string resultBanner = string.Empty;
			string resultLink = string.Empty;
			string resultMessage = string.Empty;
			// <img>n</img>と<link>n</link>からnを取り出す
			if (GetExtractionString(ImgSymbol[0], ImgSymbol[1], true, ref description, out resultBanner))
			{
				// A name ending in _i makes an Information banner and any other name an Event
				// banner. The type selects both the base object and the layout constants.
				InformationImageObject _image = new InformationImageObject();
				//バナーの取得ルート記号で制御
                BannerFactory.BannerType type = resultBanner.EndsWith("_i")
                    ? BannerFactory.BannerType.Information : BannerFactory.BannerType.Event;
				int linkIndex = description.IndexOf(LinkSymbol[0]);
				int nextImgIndex = description.IndexOf(ImgSymbol[0]);
				// A link is taken only if a <link> tag comes before the next <img>. Example:
				// <img>a</img><link>x</link><img>b</img> gives a the link x and b an empty link.
				if (linkIndex >= 0 && (nextImgIndex < 0 || linkIndex < nextImgIndex))
				{
					GetExtractionString(LinkSymbol[0], LinkSymbol[1], false, ref description, out resultLink);
				}
				_image.SetUrl(resultBanner, resultLink, type);
				// urlリストに追加
				AbstractManager<InformationManager>.GetInstance().AddInformationBannerURL(resultLink);
				bannerList.Add(_image);
			}
			else
			{
				break;
			}
		}
		if (bannerList.Count != 0)
		{
			// The body is cleared while banners load.
			SetBodyText(_model, string.Empty);
			// Clearing CreateCoroutineData in the completion handler is how ObjectDelete and the
			// next TextAnalize know the run has ended.
			CreateCoroutineData = CoroutineObject.StartCoroutine(SetBannerCoroutine(_model, description, () => {
				CreateCoroutineData = null;
			}));
		}
		else
		{
			if (CreateCoroutineData == null)
			{
				SetBodyText(_model, description);
			}
		}
	}

	/// <summary>
	/// バナー画像をシーンに設置するため読み込むだけ
	/// </summary>
	private IEnumerator SetBannerCoroutine(HomeNewsContentViewModel _model, string description, Handler Finish)
	{
		bool loop = false;
		// Banners load one at a time: each waits for the CreateBanner callback and for its
		// sprite's Collection to be set. A null base object skips both the instantiation and the
		// wait for that entry.
		for (int i = 0; i < bannerList.Count; ++i)
		{
			loop = true;
            GameObject origin = (bannerList[i].Type == BannerFactory.BannerType.Information)
                ? _model.InformationBannerBase : _model.EventBannerBase;
            if (origin != null)
			{
				GameObject _banner = UnityEngine.Object.Instantiate(origin);
				_banner.transform.parent = _model.BannerAnchor.transform;
				bannerList[i].SetObject(_banner);
				AbstractManager<BannerFactory>.GetInstance().CreateBanner(bannerList[i].Type, bannerList[i].ImageName, bannerList[i].Sprite, () =>
				{
					loop = false;
				});
				while (loop == true || bannerList[i].Sprite.Collection == null)
				{
					yield return 0;
				}
			}
		}
		// バナー設置
		int addLine = 0;
		int cnt = 0;
		float add_offset = 0f;
		float offset = 0f;
		// Split on <br> as displayed. cnt walks bannerList in order, so a banner is matched only
		// after every earlier banner's name has been found.
		string[] desc_split = description.Split(LineFeed, StringSplitOptions.None);
		for (int i = 0; i < desc_split.Length; ++i)
		{
			if(bannerList.Count <= cnt){
				break;
			}

			//点数の増える変数を文字数に数えない
			int desc_length = (desc_split[i].Contains("^m"))
                ? desc_split[i].Length - 4 : desc_split[i].Length;

			// Example: a 50-character line adds 50 / 24 = 2 to addLine; a line of exactly 24
			// characters adds nothing.
			if (desc_length > OneLineString)
			{
				addLine += (desc_length) / OneLineString;
			}
			// 「バナー名」を含む文を調べることで高さを解析
			if (desc_split[i].Contains(bannerList[cnt].ImageName) == true)
			{
				int arrayIndex = (bannerList[cnt].Type == BannerFactory.BannerType.Information) ? 0 : 1;
				offset = OffsetY[arrayIndex] + add_offset;
				string compDescription = CalcuateHeight(bannerList[cnt], i, offset, ref addLine);
				// Each Event banner adds its OffsetY minus AddOffsetY to add_offset, shifting
				// every later banner of either type by the running total.
				if(bannerList[cnt].Type == BannerFactory.BannerType.Event){
					add_offset += OffsetY[arrayIndex] - AddOffsetY;
				}
				// Replace changes every occurrence of the name, so a repeated name is padded
				// everywhere on its first match.
				description = description.Replace(bannerList[cnt].ImageName, compDescription);

				// リンク先がある場合;ボタン追加
				if (bannerList[cnt].Link_Url != string.Empty)
				{
					// Only linked banners get a button, registered as an inner transition with
					// special command 87 and the banner's bannerList index as its first argument.
					tk2dButton button = bannerList[cnt].Object.AddComponent<tk2dButton>();
					this.InitializeButton(button);
					HomeInnerTransitionModel model = new HomeInnerTransitionModel();
					model.Button = button;
					model.DownType = HomeFactory.HomeScreenType.none;
					model.DownButtonSpecialCommandID = 87;
					model.DownButtonSpecialArguments = new int[2];
					model.DownButtonSpecialArguments[0] = cnt;
					model.DownButtonSpecialArguments[1] = 0;
					AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerVariableTransitionButtonEvent.Invoke(model);
				}
				cnt++;
			}
		}

		SetBodyText(_model, description);
		Finish();
	}

	/// <summary>
	/// 2つの文字の間を抽出する
	/// resultが存在しない場合:false
	/// </summary>
	/// <param name="front">前</param>
	/// <param name="back">後</param>
	/// <param name="result">発見した文字</param>
	private bool GetExtractionString(string front, string back, bool removeSymbolOnly, ref string origin, out string result)
	{
		result = string.Empty;
		// A missing tag, or a closing tag before the opening one, makes Substring or Remove throw,
		// and the catch turns that into false. Example: origin a<img>b_i</img>c gives result b_i,
		// then ab_ic with removeSymbolOnly or ac without it.
		int frontIndex = origin.IndexOf(front); //場所記憶
		try
		{
			int backIndex = origin.IndexOf(back); //場所記憶
			int resultCount = frontIndex + front.Length;
			result = origin.Substring(resultCount, backIndex - resultCount); //取り出し
				// The closing tag is removed first, so frontIndex, which lies before it, still
				// points at the opening tag.
				if (removeSymbolOnly)
				{
					origin = origin.Remove(backIndex, back.Length); //置換
					origin = origin.Remove(frontIndex, front.Length); //置換
				}
				else
				{
					origin = origin.Remove(frontIndex, front.Length + result.Length + back.Length); //置換
				}
		}
		catch
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// バナー座標を生成する
	/// 文章上の座標になります
	/// 存在しない場合:-1
	/// </summary>
	/// <param name="description">元の文章</param>
	private int GetBannerLine(string description, string name)
	{
		string[] desc_split = description.Split(LineFeed, StringSplitOptions.None);
		for (int i = 0; i < desc_split.Length; ++i)
		{
			// 「バナー名」を含む行を特定
			if (desc_split[i].Contains(name) == true)
			{
				// 消去（置換）
				description = description.Replace(name, string.Empty);
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// バナーの高さを計算
	/// </summary>
	/// <param name="offset_y">間隔調整</param>
	private string CalcuateHeight(InformationImageObject bannerInfo, int lines, float offset_y, ref int addLine)
	{
		Bounds size = bannerInfo.Sprite.GetBounds();
		// ビューの種類によって、切り替わるかもしれない;0:Information, 1:Event
		int arrayIndex = (bannerInfo.Type == BannerFactory.BannerType.Information) ? 0 : 1;
		float harf_hight = BannerHarfHight[arrayIndex];
		float y = text_position.y - harf_hight - ((lines + addLine) * OneLineHeight) + offset_y;
		bannerInfo.Object.transform.localPosition = new Vector3(0f, y, Depth);
		bannerInfo.Object.SetActive(true);

		// 加算量;見た目が改行ごとに1行になっていないので、改行をはめる
		int baseAddLine = FixAddLine[arrayIndex];
		StringBuilder builder = new StringBuilder(baseAddLine * 2);
		for (int i = 0; i < baseAddLine; ++i)
		{
			builder.Append(LineFeed[0]);
		}

		// 画像の高さが行数に対して、そもそもにあっていない;Round条件は文章側で変更があった際に加算
		int num = Mathf.RoundToInt(harf_hight * 2f / OneLineHeight) - baseAddLine;
		// addLine grows by the banner's full rounded height in lines, while only baseAddLine <br>
		// are inserted. Example for Information: round(2.624 / 0.23) = 11, so 9 line breaks are
		// added and addLine grows by 11.
		addLine += baseAddLine + num;
		builder.Append(" ");
		return builder.ToString();
	}

	private void InitializeButton(tk2dButton button)
	{
		button.buttonDownSprite = string.Empty;
		button.buttonUpSprite = string.Empty;
		button.buttonPressedSprite = string.Empty;
		button.targetScale = 0.95f;
		button.scaleTime = 0.02f;
		button.pressedWaitTime = 1f;
		button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
	}

    private void BannerDelete()
    {
        for (int i = 0; i < bannerList.Count; i++)
        {
            // Each object is destroyed and its reference dropped before the list is cleared, so no
            // entry keeps a destroyed object.
            UnityEngine.Object.Destroy(bannerList[i].Object);
            bannerList[i].SetObject(null);
        }
        bannerList.Clear();
    }

    private void SetShadowText(HomeNewsContentViewModel model, string text)
    {
        for (int i = 0; i < model.ShadowBodyTexts.Length; ++i)
        {
            model.ShadowBodyTexts[i].text = text;
        }
    }
}
