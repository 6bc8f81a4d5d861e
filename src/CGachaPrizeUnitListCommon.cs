using System.Collections;

/// <summary>
/// Base for gacha prize records; it holds the shared fields and the parser that subclasses call
/// after making their own instance.
/// </summary>
public class CGachaPrizeUnitListCommon {
	/// <summary>
	/// album_no
	/// </summary>
	protected int m_album_no;
	/// <summary>
	/// main_quest_world_masters_id
	/// </summary>
	protected int m_main_quest_world_masters_id;
	/// <summary>
	/// percentage
	/// </summary>
	protected string m_percentage;

	/// <summary>
	/// Initializes a new instance of the CGachaPrizeUnitListCommon class.
	/// </summary>
	public CGachaPrizeUnitListCommon()
	{
	}
	#region Property

	/// <summary>
	/// album_no
	/// </summary>
	public int AlbumNo
	{
		get { return this.m_album_no; }
	}

	/// <summary>
	/// main_quest_world_masters_id
	/// </summary>
	public int MainQuestWorldMastersId
	{
		get { return this.m_main_quest_world_masters_id; }
	}

	/// <summary>
	/// percentage
	/// </summary>
	public string Percentage
	{
		get { return this.m_percentage; }
	}
	#endregion

	#region Method
	/// <summary>
	/// データを解析してセットする
	/// </summary>
	protected static void _Parse(IDictionary body, CGachaPrizeUnitListCommon data){
		// Writes into an instance the caller created, so a subclass keeps its own type while
		// sharing this parsing.
		data.m_album_no = WWWReceivedBaseModel.GetInteger(body, "album_no");
		data.m_main_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(body, "main_quest_world_masters_id");
		// percentage is kept as the server's string, so it is not parsed or rounded here.
		data.m_percentage = WWWReceivedBaseModel.GetString(body, "percentage");
	}
	#endregion
}
