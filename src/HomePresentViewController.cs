/*
 * Shows the present box: the mail count against the master-data maximum, the on or off state of
 * the bulk receive and bulk delete buttons, and a scrolling panel list of the mails. Each
 * MailManager mail is wrapped as a MailInfo, which turns the send timestamp into a display string
 * and the receipt and view flags into booleans. ViewUpdate runs the base update without a
 * callback, then starts a coroutine. The coroutine fills every view model, builds the panels one
 * controller at a time, and calls Finish once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class HomePresentViewController : HomeViewControllerBase
{
    private const string ValueText = "{0}/{1}";

    private List<HomeMailListViewModel> ViewModels;

    private List<HomeVariablePresentController> VariableControllers;

    private bool AllReceived;

    private bool AllDelete;

    public HomePresentViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
    {
        this.ViewModels = new List<HomeMailListViewModel>();
        this.VariableControllers = new List<HomeVariablePresentController>();
    }

    public override void ObjectDelete()
    {
        base.ObjectDelete();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeMailListViewModel viewModel = m.ValueObject.GetComponent<HomeMailListViewModel>();
        this.ViewModels.Add(viewModel);
        this.VariableControllers.Add(new HomeVariablePresentController(viewModel.PanelRoot, this.CoroutineObject));
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        this.CoroutineObject.StartCoroutine(this.ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private System.Collections.IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        CMergeUserMails[] mails = AbstractManager<MailManager>.GetInstance().GetMailList();
        List<MailInfo> mailList = new List<MailInfo>();

        // Both flags are reset on each update. With no mails they stay false, so only the Off
        // objects of both buttons are shown.
        this.AllReceived = false;
        this.AllDelete = false;
        for (int i = 0; i < mails.Length; i++)
        {
            mailList.Add(new MailInfo(mails[i]));

            // 一括受け取り・削除ボタンが押せるかどうかの判定
            if (this.AllReceived == false) { this.AllReceived = (mails[i].ReceiptFlag == 0); }
            // Each flag latches to true at the first mail with the matching ReceiptFlag (0 for
            // AllReceived, 1 for AllDelete) and is not re-evaluated after that.
            if (this.AllDelete == false) { this.AllDelete = (mails[i].ReceiptFlag == 1); }
        }

        for (int j = 0; j < this.ViewModels.Count; j++)
        {
            int max = AbstractManager<MasterDataManager>.GetInstance().GetConstantMasters().PresentBoxMax;
            // Formats as count/max; for example, 12 mails with a maximum of 100 shows 12/100.
            this.ViewModels[j].PresentValueText.text = string.Format(ValueText, mailList.Count, max);
            this.ViewModels[j].NoPresentText.SetActive(mailList.Count == 0);

            this.ViewModels[j].OnBulkReceive.SetActive(this.AllReceived);
            this.ViewModels[j].OffBulkReceive.SetActive(this.AllReceived == false);
            this.ViewModels[j].OnBulkDelete.SetActive(this.AllDelete);
            this.ViewModels[j].OffBulkDelete.SetActive(this.AllDelete == false);
        }

        for (int i = 0; i < this.VariableControllers.Count; i++)
        {
            bool loop = true;
            this.VariableControllers[i].CreatePresentPanel(mailList.ToArray(), this.VariableReflesh, delegate ()
            {
                loop = false;
            });

            // The scroll limit is set right after CreatePresentPanel is called, before the wait on
            // loop below.
            if (this.model[i].ScrollMoveFlg)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(this.ScrollTouchIDDict[i], this.VariableControllers[i].GetNowVariableModelHeight());
            }

            // Waits until this controller's creation callback has cleared loop before the next
            // controller starts.
            while (loop) { yield return null; }
        }
        Finish();
    }

    public override void Update()
    {
        base.Update();
        for (int i = 0; i < this.VariableControllers.Count; i++)
        {
            this.VariableControllers[i].ActiveUpdate(0f, 1f, 0f, 1f);
        }
    }
}

/// <summary>
/// Holds the display fields for one mail.
/// </summary>
public class MailInfo
{
    public MailInfo(CMergeUserMails mail)
    {
        this.ID = mail.Number;
        this.Title = mail.Title;
        // With an empty SendDatetime, DateTime stays null and both flags stay false.
        if (mail.SendDatetime.Length != 0)
        {
            CultureInfo ci = new CultureInfo("ja-JP");
            // DateTime.Parse reads the string with the current culture and throws FormatException
            // on a string it cannot parse.
            System.DateTime dt = System.DateTime.Parse(mail.SendDatetime);
            // Uses the ja-JP culture: year, then month and day without leading zeros, then the
            // abbreviated weekday name in parentheses.
            this.DateTime = dt.ToString("yyyy年M月d日(ddd)", ci);
            // YetReceipt is true exactly when ReceiptFlag is 1, and Unread is true exactly when
            // ViewFlag is 0.
            this.YetReceipt = (mail.ReceiptFlag == 1);
            this.Unread = (mail.ViewFlag == 0);
        }
    }

    public int ID { get; private set; }

    public string Title { get; private set; }

    public string DateTime { get; private set; }

    public bool YetReceipt { get; private set; }

    public bool Unread { get; private set; }
}
