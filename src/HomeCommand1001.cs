/// <summary>
/// Decides whether a tutorial step should start on the current screen, reading the tutorial phase
/// from kind[0], and then either passes Finish to TutorialManager.StartTutorial or calls Finish
/// directly.
/// </summary>
public class HomeCommand1001 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 1000;
		}
	}

	public HomeCommand1001()
	{
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		TutorialManager.TutorialPhase tutorialPhase = (TutorialManager.TutorialPhase)kind[0];
		// The End phase finishes at once. Otherwise the condition below starts the tutorial on any
		// Home screen and on any Team state in every phase except Gatya. It also covers listed
		// screen and StateID pairs for each phase, such as Gatya states 0, 3 and 5 in the Gatya
		// phase, or Quest states 0 to 4 in the Quest01 and Quest02 phases.
		if (tutorialPhase == TutorialManager.TutorialPhase.End)
		{
			Finish();
		}
		else if (type == HomeFactory.HomeScreenType.Home || ((tutorialPhase == TutorialManager.TutorialPhase.Gatya || tutorialPhase == TutorialManager.TutorialPhase.Team) && type == HomeFactory.HomeScreenType.Gatya && StateID == 0) || (tutorialPhase == TutorialManager.TutorialPhase.Gatya && type == HomeFactory.HomeScreenType.Gatya && StateID == 5) || (tutorialPhase == TutorialManager.TutorialPhase.Gatya && type == HomeFactory.HomeScreenType.Gatya && StateID == 3) || (tutorialPhase != TutorialManager.TutorialPhase.Gatya && type == HomeFactory.HomeScreenType.Team) || (tutorialPhase == TutorialManager.TutorialPhase.Team && type == HomeFactory.HomeScreenType.Team && StateID == 4) || ((tutorialPhase == TutorialManager.TutorialPhase.Quest01 || tutorialPhase == TutorialManager.TutorialPhase.Quest02) && type == HomeFactory.HomeScreenType.Quest && StateID >= 0 && StateID <= 4) || ((tutorialPhase == TutorialManager.TutorialPhase.Kyoka || tutorialPhase == TutorialManager.TutorialPhase.Evolution || tutorialPhase == TutorialManager.TutorialPhase.Tamamusubi) && type == HomeFactory.HomeScreenType.Team && StateID == 5) || (tutorialPhase == TutorialManager.TutorialPhase.Evolution && type == HomeFactory.HomeScreenType.Team && StateID == 6) || (tutorialPhase == TutorialManager.TutorialPhase.Tamamusubi && type == HomeFactory.HomeScreenType.Team && StateID == 15) || (tutorialPhase == TutorialManager.TutorialPhase.Tamamusubi && type == HomeFactory.HomeScreenType.Team && StateID == 8) || (tutorialPhase == TutorialManager.TutorialPhase.Rod && type == HomeFactory.HomeScreenType.Team && StateID == 2) || (tutorialPhase == TutorialManager.TutorialPhase.Rod && type == HomeFactory.HomeScreenType.Team && StateID == 9) || (tutorialPhase == TutorialManager.TutorialPhase.Rod && type == HomeFactory.HomeScreenType.Team && StateID == 10) || (tutorialPhase == TutorialManager.TutorialPhase.Rod && type == HomeFactory.HomeScreenType.Team && StateID == 11))
		{
			// Finish is not called here; it is passed to StartTutorial instead.
			AbstractManager<TutorialManager>.GetInstance().StartTutorial(type, StateID, tutorialPhase, this.commandEvent, Finish);
		}
		else
		{
			// Combinations that are not listed finish without starting a tutorial.
			Finish();
		}
	}
}
