/// <summary>
/// Plain data holder for login bonus results, with six public read-write properties and no
/// validation.
/// </summary>
public class LoginBonusStatusModel
{
    public bool LoginBonusFlg { get; set; }
    public int ProphecyResultType { get; set; }
    public int GrantPoint { get; set; }
    public int GrantStone { get; set; }
    public int TotalLoginCount { get; set; }
    public bool TotalLoginFlag { get; set; }
}
