/// <summary>
/// Wraps the graphic asset bundle versions that are written to the slot-based save file.
/// </summary>
public class SaveFileGraphicVersionStatusModel
{
	public GraphicAssetBundleVersionModel[] GraphicVersions;
}
