/// <summary>
/// Plain field holder for a type code, version number, name and file name.
/// </summary>
public class GraphicAssetBundleVersionModel
{
    public int type;
    public int version;
    public string name;
    public string fileName;
}
