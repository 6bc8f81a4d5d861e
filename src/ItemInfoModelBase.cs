/// <summary>
/// Itemモデル基礎クラス
/// </summary>
public class ItemInfoModelBase {
    /// <summary>
    /// The dictionary key used by the category models; master ID 0 is the placeholder entry.
    /// </summary>
    public int MasterID;
    public int GraphicID;
    public int Rarity;
    public string Name;
    public string Description;
    public string DetailText;
}
