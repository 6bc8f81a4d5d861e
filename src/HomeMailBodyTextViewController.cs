/*
 * Shows the mail selected in MailManager in each registered body view: title, send date, received
 * state, body text and, on a graphic refresh, up to five attached item thumbnails. ViewUpdate
 * writes the text synchronously. It then sizes the scroll range by comparing the estimated text
 * bounds with the bottom of the inner camera. With GraphicReflesh, the thumbnails are built in a
 * coroutine that calls Finish when done; otherwise every item slot is hidden and Finish is called
 * at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeMailBodyTextViewController : HomeViewControllerBase
{
	/// <summary>
	/// Items past the fifth are skipped; PresentValueModel and ItemAnchors are indexed up to this
	/// count.
	/// </summary>
	private const int ItemViewMax = 5;
	List<HomeMailBodyTextViewModel> ViewModels; //モデルデータの保存

	//初期化
	public HomeMailBodyTextViewController
		(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
	{
		ViewModels = new List<HomeMailBodyTextViewModel>();
	}

	//モデルデータの追加
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		HomeMailBodyTextViewModel mailModel = m.ValueObject.GetComponent<HomeMailBodyTextViewModel>();
		ViewModels.Add(mailModel);
	}

	//Viewの更新
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// Null goes to the base, so Finish is called by this class on either branch below.
		base.ViewUpdate(GraphicReflesh, null);

		CMergeUserMails selMail = AbstractManager<MailManager>.GetInstance().GetSelectedMail();

		for (int i = 0; i < ViewModels.Count; ++i)
		{
			HomeMailBodyTextViewModel model = ViewModels[i];
			for (int j = 0; j < model.Title.Length; ++j)
			{
				model.Title[j].text = selMail.Title;
			}
			for (int j = 0; j < model.UpdatedText.Length; ++j)
			{
				System.Globalization.CultureInfo provider = new System.Globalization.CultureInfo("ja-JP");

				// Parsed with the current culture, then formatted with ja-JP, so (ddd) yields the
				// Japanese weekday abbreviation.
				DateTime dt = System.DateTime.Parse(selMail.SendDatetime);
				model.UpdatedText[j].text = dt.ToString(
					"yyyy年M月d日(ddd)", provider);
			}

			// ReceiptFlag 1 means already received: the off state is shown and the button is
			// disabled. Any other value leaves it enabled.
			if (selMail.ReceiptFlag == 1)
			{
				model.ReceiveOn.SetActive(false);
				model.ReceiveOff.SetActive(true);
				model.ReceiveButton.enabled = false;
			}
			else
			{
				model.ReceiveOn.SetActive(true);
				model.ReceiveOff.SetActive(false);
				model.ReceiveButton.enabled = true;
			}

			model.BodyText.text = selMail.Message;

			// スクロールできるよう上限設定
			{
				var cam = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
				// vec is the world position of the camera's bottom-left pixel. The text's lowest
				// point is taken as b.min.y plus the text's local y.
				Vector3 vec = cam.ScreenToWorldPoint(cam.pixelRect.min);
				float localY = model.BodyText.transform.localPosition.y;
				Bounds b = model.BodyText.GetEstimatedMeshBoundsForString(model.BodyText.text);
				// If the text's lowest point stays above the screen bottom, no scrolling is
				// allowed.
				if (vec.y < (b.min.y + localY))
				{
					// 枠内に全文字がおさまっている場合は移動させない
					AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[0], 0f);
				}
				else
				{
					// 下にはみ出ている分、上方向へ移動できる
					float max = (b.min.y + localY);
					// Example: text bottom -3.0 and screen bottom -2.0 give max = 3.0 + -2.0 =
					// 1.0, plus a 0.25 margin, so the view can scroll up by 1.25.
					max = Mathf.Abs(max) + vec.y;
					AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[0], max + 0.25f);
				}
			}

			if (GraphicReflesh == true)
			{
				SetCreateItems(model, GraphicReflesh, Finish);
			}
			else
			{
				for (int v = 0; v < model.PresentValueModel.Length; ++v)
				{
					model.PresentValueModel[v].Root.SetActive(false);
				}
				Finish();
			}
		}
	}

	private void SetCreateItems(HomeMailBodyTextViewModel model, bool GraphicRefresh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(CreateItemCoroutine(model, GraphicRefresh, Finish));
	}

	private IEnumerator CreateItemCoroutine(HomeMailBodyTextViewModel model, bool GraphicRefresh, Handler Finish)
	{ 
		bool loop1 = true;
		GameObject obj1 = null;

		CItemList[] items = AbstractManager<MailManager>.GetInstance().GetReceivedItemList();
		// Every slot is hidden first, so slots beyond a shorter item list stay hidden. Each shown
		// slot then waits, frame by frame, for its thumbnail callback before the next request.
		for (int v = 0; v < model.PresentValueModel.Length; ++v)
		{
			model.PresentValueModel[v].Root.SetActive(false);
		}
		if (items != null)
		{
			for (int i = 0; i < items.Length; ++i)
			{
				// 表示数は5個で固定
				if(i >= ItemViewMax){
					break;
				}

				model.PresentValueModel[i].Root.SetActive(true);
				for (int j = 0; j < model.PresentValueModel[i].ValueTexts.Length; ++j)
				{
					model.PresentValueModel[i].ValueTexts[j].text = items[i].Value.ToString();
				}

				loop1 = true;
				AbstractManager<ItemDefineManager>.GetInstance().CreateItemThumbnail
					(items[i].ItemCategoryTypeMastersId, items[i].MastersId, model.ItemAnchors[i],
						(GameObject obj) =>
						{
							obj1 = obj;
							loop1 = false;
						});
				while (loop1 == true)
				{
					yield return 0;
				}
				ala.Add(obj1);
			}
		}

		// Also reached when the item list is null, with every slot hidden.
		Finish.Invoke();
	}
}
