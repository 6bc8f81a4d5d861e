/*
 * Implements home-screen button commands. Each command pairs an ID from HomeFactory.HomeCommandID
 * with an Exec that receives the button's integer parameters in kind and a Finish handler. Exec
 * either passes Finish straight to a manager call or starts a coroutine on the model or on
 * CoroutineObject that calls it at the end. The coroutines run their steps in order: each step
 * sets a local bool, hands over a callback that clears it, and yields every frame until it is
 * cleared. State shared between commands lives in singleton managers reached through
 * AbstractManager<T>.GetInstance(), such as the ranking type, the selected mail, the selected
 * passive skill and the result animation indices.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 選択されたタイプのランキング情報を取得
public class HomeCommand72 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.RankingReturnCheck;
        }
    }

    /// <summary>
    /// Compares kind[0], the requested ranking type, with the manager's current type. Only a
    /// different type triggers GetRankingList, which receives Finish so the command completes when
    /// that fetch does. Choosing the type already shown invokes Finish at once with no request. For
    /// example, with current type 2, kind {3} fetches type 3, while kind {2} does nothing.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int rankingType = kind[0];

        // 違うタイプのランキングが選択されていたら
        if (rankingType != AbstractManager< RankingManager>.GetInstance().GetNowRankingType)
        {
            AbstractManager< RankingManager>.GetInstance().GetRankingList(rankingType, 1, 1, true, Finish);
        }
        else
        {
            Finish.Invoke();
        }
    }
}

// 表示用ランキング情報を取得
public class HomeCommand73 : HomeCommandBase
{
	public override int ID
	{
		get
		{
            return (int)HomeFactory.HomeCommandID.RankingGetList;
		}
	}
	
	/// <summary>
	/// Asks for the background to be visible for every screen type except Home and marks the data
	/// as the normal ranking rather than history. It then hands the fetches and the screen change
	/// to a coroutine on the model, so Finish is only reached through the transition at the end of
	/// that coroutine.
	/// </summary>
	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		// 背景を表示設定するかどうか
		AbstractManager< RankingManager>.GetInstance().SetVisibleBG(type != HomeFactory.HomeScreenType.Home);
		
		// 通常のランキング情報を取得したことを示すフラグをセット
		AbstractManager< RankingManager>.GetInstance().IsHistory = false;
		
		// ランキング情報受け取り
		model.StartCoroutine(GetRankingEventList(kind, Finish));
	}
	
	// ランキング更新
	private IEnumerator GetRankingEventList(int[] kind, Handler Finish)
	{
		// loop2 guards the current-list request and loop1 the history request; each is cleared by
		// its callback and polled once per frame below.
		bool loop1 = true;
		bool loop2= true;
		int rankingType = 0;
        int term = 0;
		
		// 通信開始ウィンドウ表示
		AbstractManager< SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, "通信中", true);
		
		// データ初期化
		AbstractManager< RankingManager>.GetInstance().Initialize();

		// With two or more values, kind is read as {term, rankingType}; with one value it is
		// {term} and the type defaults to 1. For example, kind {3, 2} gives term 3 and type 2,
		// while kind {3} gives term 3 and type 1.
		if(kind.Length > 1) {
            term = kind[0];
			rankingType = kind[1];
		} else {
            term = kind[0];
            rankingType = 1;
		}

		// ランキング情報を取得
		AbstractManager< RankingManager>.GetInstance().GetRankingList(rankingType, 1, term, false, delegate(){loop2 = false;});
		// The history request is sent only after the list request has called back, so the two
		// fetches never overlap.
		while(loop2) { yield return 0; }

		loop1 = true;
		// 過去のランキング情報を取得
		AbstractManager< RankingManager>.GetInstance().GetRankingHistoryFromServer(delegate(){loop1 = false;});
		// Both callbacks must fire before the connecting window closes and the ranking list screen
		// opens. That transition receives Finish, so the command ends when the screen change does.
		while(loop1) { yield return 0; }

		// 通信終了
		AbstractManager< SimpleWindowManager>.GetInstance().SimpleWindowClose();

		// ランキング一覧画面に遷移
		commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, (int)HomeFactory.HomeDispID.RankingList4, -1, null, true, Finish);
	}
}

// クエストリスタート
public class HomeCommand74 : HomeCommandBase
{
    public override int ID
    {
        get { return (int)HomeFactory.HomeCommandID.ReturnQuest; }
    }

    /// <summary>
    /// Runs on CoroutineObject rather than on the model.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        CoroutineObject.StartCoroutine(HomeCommand74Coroutine(Finish));
    }

    private IEnumerator HomeCommand74Coroutine(Handler Finish)
    {
        bool loop;

        // The whole sequence is skipped when HomeBaseTransEvent has no subscriber, and Finish is
        // then invoked right away.
        if (commandEvent.HomeBaseTransEvent != null)
        {
            loop = true;
            // Fades to black first, so every later step runs while the screen is dark.
            AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate () { loop = false; });
            while (loop)
            {
                yield return 0;
            }

            // ログインボーナス遷移フラグ処理
            if (AbstractManager<QuestManager>.GetInstance().ReturnQuestFlg && AbstractManager<PlayerInfoManager>.GetInstance().LoginBonus.LoginBonusFlg)
            {
                // When a quest is being returned to and a login bonus is pending, control goes to
                // the login bonus screen. None of the quest steps or the fade-in below run on this
                // path, but Finish is still called at the end.
                commandEvent.TransitionLoginBonusScreen();
            }
            else
            {
                loop = true;
                // Otherwise the quest base screen is loaded at its Ready state, then the quest-end
                // check runs, the dungeon type is set to Event and the area screen opens. Each
                // step waits for its callback before the next one starts.
                commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeQuestID.Ready, delegate () { loop = false; }, true);
                while (loop)
                {
                    yield return 0;
                }

                // クエストイベントの読み込みチェック
                loop = true;
                AbstractManager<HomeConnectManager>.GetInstance().QuestEndTransCheck(delegate () { loop = false; });
                while (loop)
                {
                    yield return 0;
                }

                // Set after QuestEndTransCheck completes and before the Quest0105 transition, so
                // that screen is built with the Event world type.
                AbstractManager<QuestManager>.GetInstance().SetNowDugeonType(QuestManager.WorldType.Event);

                // 中世界選択に遷移
                loop = true;
                commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeDispID.Quest0105, -1, null, true, delegate () { loop = false; });
                while (loop)
                {
                    yield return 0;
                }

                // Quest0106 is entered only when OpenNowEventAreaCheck returns true. This second
                // transition passes false where the earlier one passes true.
                if (AbstractManager<QuestManager>.GetInstance().OpenNowEventAreaCheck())
                {
                    // 中世界演出スキップ
                    loop = true;
                    commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Quest, (int)HomeFactory.HomeDispID.Quest0106, -1, null, false, delegate () { loop = false; });
                    while (loop)
                    {
                        yield return 0;
                    }
                }

                // フェードイン
                loop = true;
                // The fade-in uses Normal speed where the fade-out used Fast. It starts only after
                // every transition has called back, so the intermediate screens are not shown.
                AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate() { loop = false; });
                while (loop)
                {
                    yield return 0;
                }
            }
        }

        Finish();
    }
}

// ランキング再取得
public class HomeCommand75 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return (int)HomeFactory.HomeCommandID.RankingReload;
		}
	}
	
	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
        // Reads the current type, display mode and term from RankingManager, flips the mode, and
        // re-requests the same type and term with Finish as the callback. The flip maps 1 to 2 and
        // every other value to 1, so mode 2 becomes 1 and a mode of 0 also becomes 1.
        int nowRankingType = AbstractManager< RankingManager>.GetInstance().GetNowRankingType;
        int nowDispMode = AbstractManager< RankingManager>.GetInstance().GetNowDispMode;
        int nowSelectTerm = AbstractManager< RankingManager>.GetInstance().GetNowSelectTerm;

        // ランキングのモードを入れ替え通常<-->当日
        int dispMode = (nowDispMode == 1) ? 2 : 1;
        
        // 選択されているランキングのランキング情報を再取得
        AbstractManager< RankingManager>.GetInstance().GetRankingList(nowRankingType, dispMode, nowSelectTerm, true, Finish);
	}
}

// メール受取リストを更新して表示する
public class HomeCommand76 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MailList;
        }
    }

    /// <summary>
    /// Refreshes the mail list from the server and, only after that has called back, opens the
    /// Mail4 screen in the extra view. The transition receives Finish, so the command completes
    /// when the screen is shown.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        model.StartCoroutine(ExecCorutine(Finish));
    }
    
    private IEnumerator ExecCorutine(Handler Finish)
    {
        bool loop;

        // メールリスト更新
        loop = true;
        AbstractManager<MailManager>.GetInstance().GetMailsFromServer(false, delegate() { loop = false; });
        while (loop)
        {
            yield return 0;
        }

        // メールリスト表示
        commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, (int)HomeFactory.HomeDispID.Mail4, -1, null, true, Finish);
    }
}

// メール報酬受け取り
public class HomeCommand77 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MailGetItems;
        }
    }

    /// <summary>
    /// kind[0] works as a switch rather than a mail number: 0 is passed to GetPresent as it is,
    /// while any non-zero value is replaced by MailManager.SelectedMailNumber. For example, kind
    /// {0} requests mail number 0, and kind {7} requests whatever mail is currently selected, not
    /// mail 7.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int mailNumber = kind[0];

        if(mailNumber != 0)
        {
            mailNumber = AbstractManager<MailManager>.GetInstance().SelectedMailNumber;
        }
        
        AbstractManager<MailManager>.GetInstance().GetPresent(mailNumber, Finish);
    }
}

// メールの削除
public class HomeCommand78 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MailDelete;
        }
    }

    /// <summary>
    /// Uses the same rule as the reward command: 0 is kept, and any other kind[0] is swapped for
    /// the selected mail number before DeleteMail runs with Finish as its callback.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
		int mailNumber = kind[0];

        if(mailNumber != 0)
        {
			mailNumber = AbstractManager<MailManager>.GetInstance().SelectedMailNumber;
        }
        
        AbstractManager<MailManager>.GetInstance().DeleteMail(mailNumber, Finish);
    }
}

// ポップアップウィンドウ表示
public class HomeCommand79 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MailOpen;
        }
    }

    /// <summary>
    /// Unlike the receive and delete commands, kind[0] goes to OpenMail directly as the mail
    /// number, with no substitution from SelectedMailNumber.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
		// 開くメールナンバー
		int openMailNumber = kind[0];

		AbstractManager<MailManager>.GetInstance().OpenMail(openMailNumber, Finish);
    }
}

// モンスター強化 パッシブスキルクリック
public class HomeCommand80 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MonsterJoinSelectPassive;
        }
    }

    /// <summary>
    /// Acts only while an additional passive skill is selected, meaning NowSelectAddID is not -1.
    /// In that case kind[0] is marked as the skill to remove and the main view is refreshed before
    /// Finish. With no selection, Finish runs at once and kind is not read.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        int selectAddId = AbstractManager< MonsterJoinManager>.GetInstance().NowSelectAddID;
        if(selectAddId != -1)
        {
            AbstractManager<MonsterJoinManager>.GetInstance().SelectRemovePassiveSkill(kind[0]);
            CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
        }
        else
        {
            Finish();
        }
    }

    private IEnumerator ExecCoroutine(Handler Finish)
    {
        bool loop = true;
        // Finish waits for the refresh callback here, unlike the skill-selection command, which
        // refreshes without waiting.
        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, delegate () { loop = false; }, true);
        while (loop)
        {
            yield return 0;
        }
        Finish();
    }
}

//モンスター強化　追加スキルの選択
public class HomeCommand81 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MonsterJoinPassiveSelected;
        }
    }

    /// <summary>
    /// Toggles the add-skill selection. A skill other than the current one is selected; a click on
    /// the already selected skill, or a kind[0] of -1, resets the selection. Either way the view
    /// refreshes without waiting and Finish follows. For example, with skill 5 selected, kind {7}
    /// selects 7, while kind {5} or {-1} clears it.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        bool refrsh = true;
        int nowSelectID = AbstractManager< MonsterJoinManager>.GetInstance().NowSelectAddID;

        //未選択状態かつ違うスキルが選択された
        if (kind[0] != -1 && nowSelectID != kind[0])
        {
            // Clearing refrsh keeps the reset branch below from undoing the new selection.
            refrsh = false;
            AbstractManager< MonsterJoinManager>.GetInstance().SelectAddPassiveSkill(kind[0]);
            AbstractManager< HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
        }

        //同じスキルが選択された
        if(refrsh)
        {
            AbstractManager< MonsterJoinManager>.GetInstance().SelectPassiveSkillReset();
            AbstractManager< HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
        }
        
        Finish();
    }
}

//モンスター強化　スキルの説明を表示
public class HomeCommand82 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.PassiveSkillInfo;
        }
    }

    /// <summary>
    /// Takes the skill id from kind[0] and runs the description window in a coroutine on
    /// CoroutineObject.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        CoroutineObject.StartCoroutine(ExecCoroutine(kind[0], Finish));
    }

    private IEnumerator ExecCoroutine(int SkillID,Handler Finish)
    {
        bool loop = true;
        // パッシブスキル情報を取得
        PlayerPassiveSkillParam passiveSkill = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindPassiveSkillData(SkillID);
        // An id with no passive skill data skips the window and completes immediately.
        if (passiveSkill != null)
        {
            // The unit_ability system message supplies the window size, the button layout and a
            // format text whose first placeholder receives the skill description.
            SystemMessage msg = AbstractManager< SystemMessageManager>.GetInstance().GetSystemMessage("unit_ability", 0);
            string txt = string.Format(msg.Text, passiveSkill.desc);
            // Any button ends the wait, and the pressed index is ignored; the window is then
            // closed explicitly.
            AbstractManager< SimpleWindowManager>.GetInstance().SimpleWindowOpen(msg.WindowSize, txt, (SimpleWindowManager.ButtonType)msg.ButtonType, delegate (int x) { loop = false; });
            while (loop)
            {
                yield return 0;
            }
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        }
        Finish();
    }
}

// フレンドソート属性の選択
public class HomeCommand83 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.MonsterJoinUnitChange;
        }
    }

    /// <summary>
    /// Casts kind[0] straight to a FriendSortAttribute, stores it in FriendHelperManager and
    /// refreshes the view so the change is visible before Finish.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        FriendListComparer.FriendSortAttribute sortAttribute = (FriendListComparer.FriendSortAttribute)kind[0];
        AbstractManager<FriendHelperManager>.GetInstance().SetSortAttribute(sortAttribute);
        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
        Finish();
    }
}


// フレンドソートウィンドウのボタン処理
public class HomeCommand84 : HomeCommandBase
{
	/// <summary>
	/// Button codes carried in kind[0]; by declaration order OK is 0, Close is 1 and Clear is 2.
	/// </summary>
	public enum ButtonSelectType
	{
		OK,
		Close,
		Clear
	}
	
	public override int ID
	{
		get
		{
			return (int)HomeFactory.HomeCommandID.SkillSlotChange;
		}
	}
	
	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		// OK and Close both close the popup and pass Finish to it; they differ only in whether the
		// sort is started or canceled. Clear also cancels the sort but keeps the popup open,
		// refreshing the view and finishing immediately.
		HomeCommand84.ButtonSelectType buttonKind = (HomeCommand84.ButtonSelectType)kind[0];

		switch(buttonKind)
		{
		case HomeCommand84.ButtonSelectType.OK:
			AbstractManager< FriendHelperManager>.GetInstance().SortStart();
			AbstractManager< HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
			break;
		case HomeCommand84.ButtonSelectType.Close:
			AbstractManager< FriendHelperManager>.GetInstance().SortCancel();
			AbstractManager< HomeInnerScreenManager>.GetInstance().PopUpWindowClose(Finish);
			break;
		case HomeCommand84.ButtonSelectType.Clear:
			AbstractManager< FriendHelperManager>.GetInstance().SortCancel();
			AbstractManager< HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
			Finish();
			break;
		}
	}
}

/// <summary>
/// Completes at once by invoking Finish, with no other effect.
/// </summary>
public class HomeCommand85 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return (int)HomeFactory.HomeCommandID.SkillSlotClose;
		}
	}
	
	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		Finish();
	}
}

// ユーザー名変更
public class HomeCommand86 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.NameChange;
        }
    }

    private readonly string ConfirmName = "{0}\nに変更してもよろしいですか？";

    /// <summary>
    /// Runs the whole name-change dialogue in a coroutine on the model. Finish is reached on
    /// cancel, on success and on an API error that is not retried, but not when the error handler
    /// asks to return to the title.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        model.StartCoroutine(NameInputCoroutine(Finish));
    }

    private IEnumerator NameInputCoroutine(Handler Finish)
    {
        string onn_str = string.Empty;
        string name = AbstractManager< PlayerInfoManager>.GetInstance().MyUserName;
        
        bool loop = true;

        // An introductory message is shown and closed before the keyboard opens.
        AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("user_name_change", 0, delegate (int x) { loop = false; }, new object[0]);
        while (loop) { yield return 0; }
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

        bool canceled = false;
        bool nullName;
        bool keyboardLoop;
        // Each pass opens the keyboard pre-filled with the last entered name, and the loop repeats
        // only while the NG check rejects the entry.
        while (true)
        {
            keyboardLoop = true;
            AbstractManager< KeyboardManager>.GetInstance().SetInvokeParam(name, 10, true);
            AbstractManager< KeyboardManager>.GetInstance().StartInput(delegate () { keyboardLoop = false; });
            while (keyboardLoop) { yield return null; }

            // onn_str keeps the text the keyboard was opened with, and the unchanged-name test
            // compares against it. After a rejection that text is the rejected name. For example,
            // starting from 'A', a user types 'B' and it is rejected; submitting 'B' again then
            // counts as unchanged and cancels.
            onn_str = name;
            name = AbstractManager< KeyboardManager>.GetInstance().InputFieldText;
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
            nullName = (name.Length == 0);

            // Empty input, an unchanged name or a keyboard cancel all end the dialogue without a
            // confirmation or a server request.
            if (nullName || (name == onn_str) || AbstractManager< KeyboardManager>.GetInstance().Canceled)
            {
                canceled = true;
                break;
            }

            // A flagged name shows name_NG and loops back to the keyboard; an accepted name leaves
            // the loop for confirmation.
            if (AbstractManager< KeyboardManager>.GetInstance().NGUserNameCheked(name))
            {
                loop = true;
                AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("name_NG", 0, delegate (int x) { loop = false; }, new object[0]);
                while (loop) { yield return 0; }
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
            }
            else
            {
                break;
            }
        }

        if (!canceled)
        {
            int answer = 0;
            bool wait = true;

            // The first handler is the confirm button and sets answer to 1. The second declines
            // and leaves answer at 0, which skips the request.
            AbstractManager<DialogMessageManager>.GetInstance().Message_UserNameChange(name,
                                                 delegate () {
                                                     wait = false;
                                                     answer = 1;
                                                 },
                                                 delegate () {
                                                     wait = false;
                                                     answer = 0;
                                                 });
            while (wait) { yield return 0; }

            if (answer == 1)
            {
                bool apiLoop;
                int apiError;
                // Each pass builds a new profile post with the name and waits for either callback;
                // the error callback stores a non-zero code.
                while(true)
                {
                    apiLoop = true;
                    apiError = 0;

                    UserSetUserProfilePost post = new UserSetUserProfilePost();
                    post.SetName(name);

                    AbstractManager<APIManager>.GetInstance().UserSetUserProfile(delegate (UserSetUserProfileReceived received) {
                        apiLoop = false;
                    }, delegate (int e) {
                        apiError = e;
                        apiLoop = false;
                    }, post);

                    while (apiLoop) { yield return null; }

                    // ErrorCheck decides what follows a failure. BackToTitle ends the coroutine
                    // with yield break, so Finish is not called. Retry repeats the request. Any
                    // other result leaves the loop and finishes without changing the name.
                    if (apiError != 0)
                    {
                        loop = true;
                        ErrorExecute retryErrorExecute = ErrorExecute.None;
                        AbstractManager< DialogMessageManager>.GetInstance().ErrorCheck(apiError, delegate (ErrorExecute x) {
                            retryErrorExecute = x;
                            loop = false;
                        });
                        while (loop) { yield return 0; }
                        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

                        if (retryErrorExecute == ErrorExecute.BackToTitle)
                        {
                            yield break;
                        }
                        if (retryErrorExecute == ErrorExecute.Retry)
                        {
                            continue;
                        }

                        break;
                    }
                    else
                    {
                        // The local player name is updated only after the server has accepted it;
                        // the view is then refreshed and awaited before Finish.
                        AbstractManager< PlayerInfoManager>.GetInstance().SetMyUserName(name);
                        wait = true;
                        AbstractManager< HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, delegate () { wait = false; }, false);
                        while (wait) 
                        {
                            yield return 0;
                        }
                        break;
                    }
                }
            }
        }

        Finish();
    }
}

// クリア報酬リザルトアニメ
public class HomeCommand87 : HomeCommandBase
{
    /// <summary>
    /// Holds the running skip-input coroutine so repeated Exec calls start at most one. Its
    /// completion handler sets it back to null, which allows a new one to start later.
    /// </summary>
    Coroutine CoroutineData = null;

    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.ClearResult02;
        }
    }

    /// <summary>
    /// Starts the skip listener only if none is running, but starts the result animation on every
    /// call; both run on the model.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        if (CoroutineData == null)
        {
            CoroutineData = model.StartCoroutine(SkipInputCoroutine(delegate () { CoroutineData = null; }));
        }

        model.StartCoroutine(ResultCoroutine(Finish));
    }
    
    private IEnumerator ResultCoroutine(Handler Finish)
    {
        bool loop = true;
        int dmLength = 0;
        int diLength = 0;

        // Counts of obtained monsters and items. A null array counts as zero, so its loop below
        // does not run.
        if (AbstractManager<QuestManager>.GetInstance().GetResultGetMonsterData() != null)
        {   
            dmLength = AbstractManager< QuestManager>.GetInstance().GetResultGetMonsterData().Length;
        }

        if (AbstractManager<QuestManager>.GetInstance().GetResultGetItemData() != null)
        {   
            diLength = AbstractManager< QuestManager>.GetInstance().GetResultGetItemData().Length;
        }

        // SaleInit(true) runs only when both result indices are zero, which is the state before
        // any result animation has started.
        if (AbstractManager<QuestManager>.GetInstance().ResultUnitIndex == 0 && AbstractManager<QuestManager>.GetInstance().ResultItemIndex == 0)
        {
            AbstractManager<SaleManager>.GetInstance().SaleInit(true);
        }

        // The loops start from the stored indices and increment them before each animation, so a
        // later run resumes after the last animation begun. For example, with three monsters and
        // ResultUnitIndex 1, animations 1 and 2 play and the index ends at 3.
        for (int i = AbstractManager<QuestManager>.GetInstance().ResultUnitIndex; i < dmLength; i++)
        {
            loop = true;
            AbstractManager<QuestManager>.GetInstance().ResultUnitIndex++;
            commandEvent.Clear02PlayAnimeEvent(0, i, delegate() { loop = false; });
            while (loop) { yield return 0; }
        }

        // Item animations run only after all monster animations, using category 1 where monsters
        // use 0.
        for (int i = AbstractManager<QuestManager>.GetInstance().ResultItemIndex; i < diLength; i++)
        {
            loop = true;
            AbstractManager<QuestManager>.GetInstance().ResultItemIndex++;
            commandEvent.Clear02PlayAnimeEvent(1, i, delegate() { loop = false; });
            while (loop) { yield return 0; }
        }

        // OKボタン表示
        commandEvent.GatyaResultButtonShow(true);

        // The OK button has been shown after every remaining animation played, and Finish runs
        // last.
        Finish();
    }

    /// <summary>
    /// Polls each frame for the first primary mouse button press, asks for the result animations to
    /// be skipped, then invokes the handler, which clears CoroutineData.
    /// </summary>
    private IEnumerator SkipInputCoroutine(Handler Finish)
    {
        while (true)
        {
            if (Input.GetMouseButtonDown(0))
            {
                commandEvent.Clear02SkipAnimeEvent(true);
                break;
            }

            yield return 0;
        }

        Finish();
    }
}

// ダイレクトWEB遷移コマンド
public class HomeCommand88 : HomeCommandBase
{
    public override int ID
    {
        get { return (int)HomeFactory.HomeCommandID.DirectWeb; }
    }

    /// <summary>
    /// A kind with exactly one value selects a web target by number. Any other length is read as
    /// {information index, browser type}.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        CoroutineObject.StartCoroutine(ExecCoroutine(kind, Finish));
    }

    private IEnumerator ExecCoroutine(int[] kind, Handler Finish)
    {
        bool loop = false;

        if (kind.Length == 1)
        {
            loop = true;

            int jump = kind[0];

            // Target 0 opens in the external browser and finishes without waiting. Other targets
            // open an in-game web screen and wait for it to close.
            if (jump == 0)
            {
                Application.OpenURL(AbstractManager<WebviewManager>.GetInstance().GetOpenUrl(jump));
            }
            else
            {
                AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(jump, delegate () { loop = false; });

                while (loop)
                {
                    yield return 0;
                }

                // After target 4 closes, the Revue trial is recorded locally as Read before the
                // command finishes.
                if (jump == 4)
                {
                    loop = true;
                    AbstractManager<TrialManager>.GetInstance().SetTrialLocalData
                         (TrialManager.LocalTrialType.Revue, (int)TrialManager.RevueState.Read,
                             delegate ()
                             {
                                 loop = false;
                             });

                    while (loop)
                    {
                        yield return 0;
                    }
                }
            }
        }
        else
        {
            // お知らせ
            int index = kind[0];
            // Only browser type 0 opens InformationURLList[index] in a web screen; other types
            // finish at once.
            int browesType = kind[1];

            //アウトゲームブラウザ
            if (browesType == 0)
            {
                loop = true;

                string url = AbstractManager<InformationManager>.GetInstance().InformationURLList[index];

                AbstractManager<WebviewManager>.GetInstance().CreateWebScreen(url, delegate () { loop = false; });

                while (loop)
                {
                    yield return 0;
                }
            }
        }

        Finish();
    }
}

// ガチャ画面へ遷移
public class HomeCommand89 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.ToGacyaView;
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        model.StartCoroutine(ExecCoroutine(Finish));
    }

    private IEnumerator ExecCoroutine(Handler Finish)
    {

        // チュートリアルじゃなければ
        bool connectCheck = true;

        // TutorialType 1 takes the tutorial path: it advances the type to 2, reports the new step
        // to the server and waits. It then clears Finish and the connect check, so the gacha
        // transition runs with no completion handler and with false for that flag. Outside the
        // tutorial, Finish and true are passed.
        if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == 1)
        {
            AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

            bool loop = true;

            // チュートリアル情報更新
            AbstractManager<PlayerInfoManager>.GetInstance().SetTutorialType(2);
            AbstractManager< TutorialManager>.GetInstance().SetTutorialStepForServer(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType,
                                                                                     1, 
                                                                                    delegate (bool ret){
                                                                                        loop = false;
                                                                                    });
            while(loop){ yield return 0; }

            Finish = null;
            connectCheck = false;
            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        }

        // ガチャスキップフラグを戻す
        AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg = false;

        // ガチャ画面へ
        commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Gatya, (int)HomeFactory.HomeDispID.Event0107, -1, null, connectCheck, Finish);
    }
}

// 商品購入コマンド
public class HomeCommand90 : HomeCommandBase
{
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.ReadyItemBuy;
        }
    }

    /// <summary>
    /// kind[0] picks the lead-in. A value of 1 fades to black, switches the base screen to Shop and
    /// fades back in. A value of 0 closes the current popup first. An empty kind or any other value
    /// goes straight to the product request.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        CoroutineObject.StartCoroutine(ExecCoroutine(kind, Finish));
    }

    private IEnumerator ExecCoroutine(int[] kind, Handler Finish)
    {
        bool loop = true;
        ErrorExecute retryErrorExecute = ErrorExecute.None;

        if (kind.Length > 0)
        {
            if (kind[0] == 1)
            {
                // フェードアウト
                bool fade = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate () { fade = false; });
                while (fade)
                {
                    yield return 0;
                }

                // 遷移
                loop = true;
                commandEvent.HomeBaseTransEvent(HomeFactory.HomeScreenType.Shop, 0, delegate () { loop = false; }, true);
                while (loop)
                {
                    yield return 0;
                }

                // フェードイン
                fade = true;
                AbstractManager<FadeManager>.GetInstance().StartFadeIn(Color.black, FadeManager.FadeSpeed.Normal, delegate () { fade = false; });
                while (fade)
                {
                    yield return 0;
                }
            }
            else if (kind[0] == 0)
            {
                loop = true;
                AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate() { loop = false; });
                while (loop)
                {
                    yield return 0;
                }
            }
        }

        // 購入接続マネージャを生成
        if (AbstractManager< PurchaseConnectionManager>.GetInstance() == null) PurchaseConnectionManager.Startup();
        // The purchase connection manager is created with Startup only when GetInstance returns
        // null, and that instance is used for every request below.
        PurchaseConnectionManager purchaseConnection = AbstractManager< PurchaseConnectionManager>.GetInstance();

        PurchaseConnectionManager.ResultCode resultCode;
        bool retryRequest;

        // The request repeats only when a network error is answered with Retry. Each pass shows
        // the connection message and polls IsBusy every frame until the result code is ready.
        do
        {
            retryRequest = false;

            // 商品リスト取得通信
            AbstractManager< DialogMessageManager>.GetInstance().Message_Connection();
            purchaseConnection.RequestGetProductList();

            while (purchaseConnection.IsBusy())
            {
                yield return 0;
            }

            // 商品リスト通信結果チェック
            resultCode = purchaseConnection.GetResultCode();

            // On success the waiting window is closed, and the Shop4 product screen is opened in
            // the extra view and awaited.
            if (resultCode == PurchaseConnectionManager.ResultCode.ProductListGet_Success)
            {
                // 通信完了

                // 通信待機ウィンドウを閉じる
                AbstractManager< SimpleWindowManager>.GetInstance().SimpleWindowClose();

                // 商品リスト取得
                CProductList[] productList = purchaseConnection.GetProductList();

                // 商品情報表示ウィンドウ生成
                loop = true;
                commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.ExtraView, (int)HomeFactory.HomeDispID.Shop4, -1, null, true, delegate () { loop = false; });
                while (loop)
                {
                    yield return 0;
                }
            }
            else
            {
                // A birth year-month error sends the user back to the Shop3 input screen instead
                // of showing products.
                if (resultCode == PurchaseConnectionManager.ResultCode.ProductListGet_BirthYearMonthError)
                {
                    AbstractManager< SimpleWindowManager>.GetInstance().SimpleWindowClose();

                    // 誕生日が取れていないので 入力情報画面に戻す
                    loop = true;
                    commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Shop, (int)HomeFactory.HomeDispID.Shop3, -1, null, false, delegate () { loop = false; });
                    while (loop)
                    {
                        yield return 0;
                    }
                }
                else if (resultCode == PurchaseConnectionManager.ResultCode.ProductListGet_PurchaseLimitError)
                {
                    // リミットに引っかかった
                    loop = true;
                    // The purchase limit case shows the billing_limit message with an OK button;
                    // its handler closes the window and ends the wait.
                    SystemMessage message = AbstractManager<SystemMessageManager>.GetInstance().GetSystemMessage("billing_limit", 0);
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(message.WindowSize, message.Text, SimpleWindowManager.ButtonType.OK_Only,
                                                                                        delegate (int x){
                                                                                            loop = false;
                                                                                            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                                                                                        });
                    
                    // ウィンドウが閉じられるまで待機
                    while(loop)
                    {
                        yield return 0;
                    }
                }
                else if (resultCode == PurchaseConnectionManager.ResultCode.ProductListGet_NetworkError)
                {
                    // Network errors go through ErrorCheck, and only a Retry answer sets
                    // retryRequest and loops again.
                    loop = true;
                    AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(10004, delegate (ErrorExecute x) { retryErrorExecute = x; loop = false; });
                    while (loop) { yield return 0; }

                    if (retryErrorExecute == ErrorExecute.Retry)
                    {
                        retryRequest = true;
                    }
                }
            }
        } while (retryRequest);
        
        // Finish is called for every final result except a network error, so a declined retry ends
        // without invoking it.
        if (resultCode != PurchaseConnectionManager.ResultCode.ProductListGet_NetworkError)
        {
            Finish();
        }
    }
}

// ゲーム設定
public class HomeCommand91 : HomeCommandBase
{
    /// <summary>
    /// Setting categories carried in kind[0], numbered 0 to 3 in declaration order; kind[1] holds
    /// the new value, with 1 meaning on.
    /// </summary>
    private enum SettingType
    {
        SOUND,
        PUSH,
        FPS,
        EFFECT
    }

    // ゲーム設定
    public override int ID
    {
        get
        {
            return (int)HomeFactory.HomeCommandID.GameSetting;
        }
    }

    /// <summary>
    /// Applies one setting, then refreshes the view and calls Finish. A kind[0] outside the four
    /// categories changes nothing but still refreshes.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
    {
        switch (kind[0])
        {
        case (int)SettingType.SOUND:
            {
                // Only 1 unmutes; any other kind[1] mutes the sound.
                bool soundON = (kind[1] == 1);

                if (soundON)
                {
                    AbstractManager< SoundManager>.GetInstance().SoundMuteOff();
                }
                else
                {
                    AbstractManager< SoundManager>.GetInstance().SoundMuteOn();
                }
            }
            break;
        case (int)SettingType.PUSH:
            {
                bool onPushNotice = (kind[1] == 1);
                AbstractManager<PlayerInfoManager>.GetInstance().OnPushNotice = onPushNotice;
            }
            break;
        case (int)SettingType.FPS:
			{
				// 負荷軽減モードは設定値の反転
				bool mitigationMode = !(kind[1] == 1);
				// For example, kind {2, 1} turns the option on and sets MitigationMode to false,
				// while kind {2, 0} sets it to true.
				AbstractManager< NewGameManager>.GetInstance().MitigationMode = mitigationMode;
			}
			break;
        case (int)SettingType.EFFECT:
			{
				// エフェクト可否設定
				bool effect = (kind[1] == 1);
				AbstractManager< NewGameManager>.GetInstance().EffectEnabled = effect;
			}
            break;
        }

        AbstractManager< HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
        Finish();
    }
}

// 履歴リストクリックはスルー
public class HomeCommand92 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return (int)HomeFactory.HomeCommandID.RankingHistoryDetail;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		Finish();
	}
}

/// <summary>
/// Invokes Finish and does nothing else.
/// </summary>
public class HomeCommand93 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return (int)HomeFactory.HomeCommandID.LanguageSelect;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		Finish();
	}
}

// トライアル
public  class HomeCommand94 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return (int)HomeFactory.HomeCommandID.Trial;
		}
	}

    /// <summary>
    /// Maps kind[0] to a trial tab only for Dayly, weekly, Event and Indefinite; any other value
    /// leaves newTab as none.
    /// </summary>
    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
        TrialManager.TabType newTab = TrialManager.TabType.none;
		switch(kind[0])
		{
		case(int)TrialManager.TabType.Dayly:
            newTab = TrialManager.TabType.Dayly;
			break;
		case(int)TrialManager.TabType.weekly:
            newTab = TrialManager.TabType.weekly;
			break;
		case(int)TrialManager.TabType.Event:
            newTab = TrialManager.TabType.Event;
			break;
		case(int)TrialManager.TabType.Indefinite:
            newTab = TrialManager.TabType.Indefinite;
			break;
		}

        TrialManager.TabType nowtab = AbstractManager<TrialManager>.GetInstance().GetNowTab();
        // A tab change stores the new tab, resets scrolling if a handler is attached and refreshes
        // with true as the second argument. Choosing the current tab refreshes with false. Both
        // refreshes receive Finish, so the command ends when the refresh calls back.
        if (newTab != nowtab)
        {
            AbstractManager<TrialManager>.GetInstance().SetTab(newTab);
            if (commandEvent.ScrollReset != null)
            {
                commandEvent.ScrollReset();
            }
			AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, true, Finish, true);
		}
		else
		{
            AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, Finish, true);
		}
	}
}
