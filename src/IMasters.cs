/// <summary>
/// マスターデータ
/// </summary>
public interface IMasters
{
	int Id { get; }
}
