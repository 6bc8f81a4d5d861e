/*
 * Parses the album/get_list reply. CAlbumNoInfo builds the album number entries from the whole
 * body, and the two counters are read as integers from total_get_count and total_count.
 */
using System.Collections;

/// <summary>
/// 図鑑リスト取得
/// </summary>
public class AlbumGetListReceived : WWWReceivedBaseModel
{
	#region 変数

	private CAlbumNoInfo[] album_no_info;
	private int total_get_count;
	private int total_count;

	#endregion

	#region プロパティ

	public CAlbumNoInfo[] AlbumNoInfo { get { return album_no_info; } }
	public int TotalGetCount { get { return total_get_count; } }
	public int TotalCount { get { return total_count; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		album_no_info = CAlbumNoInfo.ConvertToModel(body);
		total_get_count = GetInteger(body, "total_get_count");
		total_count = GetInteger(body, "total_count");
	}

	#endregion
}
