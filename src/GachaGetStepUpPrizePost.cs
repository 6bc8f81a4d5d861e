/// <summary>
/// Step-up gacha prize request; its reply is parsed by GachaGetPrizeReceived, the same parser
/// normal prizes use.
/// </summary>
public class GachaGetStepUpPrizePost : GachaGetPrizePostBase
{
	public GachaGetStepUpPrizePost() : base(new GachaGetPrizeReceived()) {
	}

	public override string ApiName {
		get { return "gacha/get_step_up_prize.php"; }
	}

}
