/*
 * Parses the album/get_detail reply into two arrays: quest progresses and a quest list. Each
 * array's type builds itself from the whole body, not from one key, and the properties return the
 * arrays as stored.
 */
using System.Collections;

/// <summary>
/// 図鑑詳細取得
/// </summary>
public class AlbumGetDetailReceived : WWWReceivedBaseModel
{
	#region 変数

	private CUserXxxQuestProgresses[] user_xxx_quest_progresses;
	private CXxxQuestList[] xxx_quest_list;

	#endregion

	#region プロパティ

	public CUserXxxQuestProgresses[] UserXxxQuestProgresses { get { return user_xxx_quest_progresses; } }
	public CXxxQuestList[] XxxQuestList { get { return xxx_quest_list; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		user_xxx_quest_progresses = CUserXxxQuestProgresses.ConvertToModel(body);
		xxx_quest_list = CXxxQuestList.ConvertToModel(body);
	}

	#endregion
}
