using System.Collections;

/// <summary>
/// asset_master
/// </summary>
public class CAssetMaster
{
	/// <summary>
	/// version
	/// </summary>
	private string m_version;
	/// <summary>
	/// url
	/// </summary>
	private string m_url;

	/// <summary>
	/// Initializes a new instance of the CAssetMaster class.
	/// </summary>
	public CAssetMaster()
	{
	}
	#region Property

	/// <summary>
	/// version
	/// </summary>
	public string Version
	{
		get { return this.m_version; }
	}

	/// <summary>
	/// url
	/// </summary>
	public string Url
	{
		get { return this.m_url; }
	}
	#endregion
	#region Method

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAssetMaster[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "asset_master");
		// A missing or non-list key gives null, not an empty array.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// One entry per element, in server order.
		CAssetMaster[] data = new CAssetMaster[count];

		for (int i = 0; i < count; ++i)
		{
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new CAssetMaster();
			// version is kept as a string, so comparisons are textual unless a caller parses it.
			data[i].m_version = WWWReceivedBaseModel.GetString(body, "version");
			data[i].m_url = WWWReceivedBaseModel.GetString(body, "url");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAssetMaster ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "asset_master");
		// Returns null when the key is missing or not an object.
		if (body == null)
		{
			return null;
		}


		return new CAssetMaster() { m_version = WWWReceivedBaseModel.GetString(body, "version"), m_url = WWWReceivedBaseModel.GetString(body, "url") } ;
	}
	#endregion
}
