/// <summary>
/// 受信モデル
/// </summary>
public interface IWWWModel
{
}
