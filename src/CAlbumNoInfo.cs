using System.Collections;

/// <summary>
/// album_no_info
/// </summary>
public class CAlbumNoInfo
{
	/// <summary>
	/// album_no
	/// </summary>
	private int m_album_no;
	/// <summary>
	/// discovery_type
	/// </summary>
	private int m_discovery_type;

	/// <summary>
	/// Initializes a new instance of the CAlbumNoInfo class.
	/// </summary>
	public CAlbumNoInfo()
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
	/// discovery_type
	/// </summary>
	public int DiscoveryType
	{
		get { return this.m_discovery_type; }
	}
	#endregion
	#region Method

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAlbumNoInfo[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "album_no_info");
		// A missing or non-list key gives null, not an empty array.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// One entry per element, in server order.
		CAlbumNoInfo[] data = new CAlbumNoInfo[count];

		for (int i = 0; i < count; ++i)
		{
			// A non-dictionary element gives a null body that is still read from.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new CAlbumNoInfo();
			data[i].m_album_no = WWWReceivedBaseModel.GetInteger(body, "album_no");
			data[i].m_discovery_type = WWWReceivedBaseModel.GetInteger(body, "discovery_type");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAlbumNoInfo ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "album_no_info");
		// Returns null when the key is missing or not an object.
		if (body == null)
		{
			return null;
		}


		return new CAlbumNoInfo() { m_album_no = WWWReceivedBaseModel.GetInteger(body, "album_no"), m_discovery_type = WWWReceivedBaseModel.GetInteger(body, "discovery_type") } ;
	}
	#endregion
}
