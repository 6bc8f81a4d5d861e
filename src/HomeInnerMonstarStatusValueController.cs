/*
 * Picks, from a UIStatusParameter, the view controller class that renders that status value. It
 * then wraps that controller so callers can add models, set the selected and viewed unit numbers,
 * start a redraw, tick it and tear it down without knowing the concrete class. The constructor
 * builds the controller and wires the command events into it at once, so every later call reaches
 * an initialized controller. A redraw is tracked through ViewUpdateEnd: ViewUpdate lowers it, and
 * the completion lambda it passes down raises it again. A caller can therefore check the flag to
 * tell a redraw in progress from a finished one.
 */
using UnityEngine;

/// <summary>
/// Drives the view controller of one UIStatusParameter for all the models of a screen that carry
/// it. ViewUpdateEnd is false from ViewUpdate until the view controller reports it has finished.
/// </summary>
public class HomeInnerMonstarStatusValueController
{
	/// <summary>
	/// Assigned once in the constructor and never replaced; CreateController always returns a new
	/// object, so this is never null. Every forwarding method below reaches this same instance,
	/// whose class depends only on the parameter given to the constructor.
	/// </summary>
	private HomeViewControllerBase Controller;

	/// <summary>
	/// Only the constructor and the completion lambda in ViewUpdate change it.
	/// </summary>
	public bool ViewUpdateEnd { get; private set; }

	public HomeInnerMonstarStatusValueController(PlayerInfoManager.UIStatusParameter param, MonoBehaviour coroutineObj, HomeViewCommandEvent events)
	{
		// Starts true, so a wrapper that has not yet been asked to redraw counts as finished, and
		// a caller waiting on the flag does not wait for a redraw that never began.
		ViewUpdateEnd = true;
		Controller = CreateController(param, coroutineObj);
		// Events are wired right after creation and before any model can be added through this
		// wrapper. That way every controller, base or specialised, has its command events before
		// its first ViewUpdate.
		Controller.InitializeEvent(events);
	}

	/// <summary>
	/// Parameters without a view of their own (none, GatyaEntrance, Subjugation) get the base view,
	/// which only runs the scrolls.
	/// </summary>
	private static HomeViewControllerBase CreateController(PlayerInfoManager.UIStatusParameter param, MonoBehaviour coroutineObj)
	{
		// Several parameters share a class. Each QuestN and QuestTechnicalN pair maps to the same
		// HomeQuestN controller, and GatyaPickup, GatyaPickup2 and GatyaPickup3 share
		// HomeGatyaPickupViewController. The parameter itself is still passed in, so
		// QuestTechnical3 gives new HomeQuest3ViewController(QuestTechnical3, coroutineObj).
		switch (param)
		{
		case PlayerInfoManager.UIStatusParameter.Quest1:
		case PlayerInfoManager.UIStatusParameter.QuestTechnical1:
			return new HomeQuest1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Quest2:
		case PlayerInfoManager.UIStatusParameter.QuestTechnical2:
			return new HomeQuest2ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Quest3:
		case PlayerInfoManager.UIStatusParameter.QuestTechnical3:
			return new HomeQuest3ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Quest4:
		case PlayerInfoManager.UIStatusParameter.QuestTechnical4:
			return new HomeQuest4ViewController(param, coroutineObj);
		// Every Move parameter here gets its own Move controller instead of its base screen's
		// class. For example, Quest4_Move and QuestTechnical4_Move go to
		// HomeQuest4MoveViewController, while Quest4 goes to HomeQuest4ViewController.
		case PlayerInfoManager.UIStatusParameter.Quest4_Move:
		case PlayerInfoManager.UIStatusParameter.QuestTechnical4_Move:
			return new HomeQuest4MoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestWorld:
			return new HomeQuestWorldViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Team1:
			return new HomeTeam1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Team1_Move:
			return new HomeTeam1MoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Team2:
			return new HomeTeam2ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Unit1:
			return new HomeUnit1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.UnitBox:
			return new HomeUnitBoxViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Grow1:
			return new HomeGrow1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Difficulty:
			return new HomeDifficultyViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.RodList1:
			return new HomeRodList1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Gatya01:
			return new HomeGatya01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaDetail:
			return new HomeGatyaDetailViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaElementButtons:
			return new HomeGatyaElementButtonViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaNormal:
			return new HomeGatyaNormalViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaNormalMove:
			return new HomeGatyaNormalMoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaPickup:
		case PlayerInfoManager.UIStatusParameter.GatyaPickup2:
		case PlayerInfoManager.UIStatusParameter.GatyaPickup3:
			return new HomeGatyaPickupViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaPickup_Move:
			return new HomeGatyaPickupMoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaPickupUnitBox:
			return new HomeGatyaPickupUnitBoxViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaRare:
			return new HomeGatyaRareViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaRare_Move:
			return new HomeGatyaRareMoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaResult:
			return new HomeGatyaResultViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaSpecial:
			return new HomeGatyaSpecialViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.GatyaSpecial_Move:
			return new HomeGatyaSpecialMoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Gatya01_Move:
			return new HomeGatya01MoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.SortUnit1:
			return new HomeSortUnit1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestClear01:
			return new HomeQuestClear01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestClear02:
			return new HomeQuestClear02ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestClear03:
			return new HomeQuestClear03ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Evolution01:
			return new HomeEvolution01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.FriendList:
			return new HomeFriendListViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.FriendApplication:
			return new HomeFriendApplicationViewController(param, coroutineObj);
		// Some classes are not named after their parameter: FriendRoot uses
		// HomeFriendInfoViewController, MailList uses HomePresentViewController, Mail uses
		// HomeMailBodyTextViewController, PassiveBox uses HomeJoinBoxViewController and Setting
		// uses HomeOptionSettingViewController. Search by the case label rather than the class
		// name.
		case PlayerInfoManager.UIStatusParameter.FriendRoot:
			return new HomeFriendInfoViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.FriendSearch:
			return new HomeFriendSearchViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.HelperSel:
			return new HomeHelperSelViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Unit2:
			return new HomeUnit2ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Unit3:
			return new HomeUnit3ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.FriendData:
			return new HomeFriendDataViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.FriendData2:
			return new HomeFriendData2ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.News:
			return new HomeNewsViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.NewsContents:
			return new HomeNewsContentViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Shop01:
			return new HomeShop01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Shop01_Move:
			return new HomeShop01MoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Shop02:
			return new HomeShop02ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Shop04:
			return new HomeShop04ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Shop05:
			return new HomeShop05ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.UnitBoxExtension:
			return new HomeUnitBoxExtensionViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Items:
			return new HomeItemsViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.PointTrade:
			return new HomePointTradeViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Rod01:
			return new HomeLod01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.RodList2:
			return new HomeRodList2ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.RodGrow:
			return new HomeRodGrowViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.RodList3:
			return new HomeRodList3ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.AgeRegister:
			return new HomeAgeRegistrationViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Join01:
			return new HomeJoin01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestEvent01:
			return new HomeEventQuest01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestEvent02:
			return new HomeEventQuest02ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestEvent03:
			return new HomeEventQuest03ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestEvent04:
			return new HomeEventQuest04ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestEvent04_Move:
			return new HomeEventQuest04MoveViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.PassiveBox:
			return new HomeJoinBoxViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Ranking01:
			return new HomeRankingInformationViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.RankingDetail:
			return new HomeRakingDetailViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.MailList:
			return new HomePresentViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Mail:
			return new HomeMailBodyTextViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Join02:
			return new HomeJoin02ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.PurchaseInfo:
			return new HomePurchaseInfoViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.SortFriend1:
			return new HomeSortFriend1ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.PassiveList:
			return new HomePassiveListViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.UserData:
			return new HomeUserDataViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Setting:
			return new HomeOptionSettingViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Trial:
			return new HomeTrialViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.RankingSelect:
			return new HomeRankingSelectViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.PictureBook01:
			return new HomePictureBool01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestAppearance:
			return new HomeQuestAppearanceViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.HomeUI:
			return new HomeUIViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.Optionn01:
			return new HomeOption01ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.BoxLimit:
			return new HomeBoxLimitViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestClear04:
			return new HomeQuestClear04ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.QuestClear05:
			return new HomeQuestClear05ViewController(param, coroutineObj);
		case PlayerInfoManager.UIStatusParameter.HomeBanner_Move:
			return new HomeBannerMoveViewController(param, coroutineObj);
		// Any parameter not listed, including one added to the enum later, lands here without
		// error. Such a parameter gets only the base behaviour until a case of its own is added
		// above.
		default:
			return new HomeViewControllerBase(param, coroutineObj);
		}
	}

	/// <summary>
	/// Models are kept by the view controller, not by this wrapper. Repeated calls add more models,
	/// all drawn by the one controller instance.
	/// </summary>
	public void AddModel(HomeInnerUIStatusValueModel m)
	{
		Controller.AddModel(m);
	}

	/// <summary>
	/// No range check is made here; the number reaches the view controller exactly as given.
	/// </summary>
	public void SetSelectMonsterNumber(int num)
	{
		Controller.SetSelectMonsterNumber(num);
	}

	/// <summary>
	/// Forwarded unchanged, like the selected number above; any checking is the view controller's.
	/// </summary>
	public void SetViewUnitNumber(int num)
	{
		Controller.SetViewUnitNumber(num);
	}

	public void ViewUpdate(bool GraphicReflesh, bool VariableReflesh)
	{
		// The flag is lowered before the controller is called, so a controller that finishes at
		// once, invoking the callback inside ViewUpdate, leaves the flag true afterwards. Lowering
		// it after the call would overwrite that true with false, and the flag would never
		// recover.
		ViewUpdateEnd = false;
		// The variable setting is handed over as separate state before ViewUpdate, because the
		// controller's ViewUpdate takes only the graphic flag and the callback. This order puts
		// the setting in place when the redraw begins.
		Controller.SetVariableReflesh(VariableReflesh);
		// This lambda is the only thing that raises ViewUpdateEnd after a redraw; if the
		// controller never calls it, the flag stays false. Calling ViewUpdate again before the
		// first redraw finishes lowers the flag anew, and whichever callback arrives first raises
		// it, even while the other redraw is still running.
		Controller.ViewUpdate(GraphicReflesh, () => ViewUpdateEnd = true);
	}

	/// <summary>
	/// Adds no per-frame work of its own; the view controller's Update runs only when this is
	/// called.
	/// </summary>
	public void Update()
	{
		Controller.Update();
	}

	/// <summary>
	/// ObjectDelete and Destroy are two separate calls to the controller. This class neither orders
	/// them nor clears Controller, so calls made after either still reach the same controller.
	/// </summary>
	public void ObjectDelete()
	{
		Controller.ObjectDelete();
	}

	public void Destroy()
	{
		Controller.Destroy();
	}
}
