/// <summary>
/// Normal gacha prize request, giving the shared base the get_prize path and a
/// GachaGetPrizeReceived parser.
/// </summary>
public class GachaGetPrizePost : GachaGetPrizePostBase
{
	public GachaGetPrizePost() : base(new GachaGetPrizeReceived()) {
	}

	public override string ApiName {
		get { return "gacha/get_prize.php"; }
	}

}
