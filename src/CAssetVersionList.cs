/*
 * Maps the "asset_version_list" entry of a response dictionary to objects carrying a client id, an
 * asset pass masters id, separate iOS and Android version numbers and a file name. ConvertToModel
 * walks a list, and ConvertToModelSingle reads one dictionary under the same key. String fields go
 * through GetString and numeric ones through GetInteger, so each payload value has to suit the
 * getter used for it.
 */
using System.Collections;

/// <summary>
/// asset_version_list
/// </summary>
public class CAssetVersionList
{
	/// <summary>
	/// client_id
	/// </summary>
	private string m_client_id;
	/// <summary>
	/// asset_pass_masters_id
	/// </summary>
	private int m_asset_pass_masters_id;
	/// <summary>
	/// ios_version
	/// </summary>
	private int m_ios_version;
	/// <summary>
	/// android_version
	/// </summary>
	private int m_android_version;
	/// <summary>
	/// file_name
	/// </summary>
	private string m_file_name;

	/// <summary>
	/// Initializes a new instance of the CAssetVersionList class.
	/// </summary>
	public CAssetVersionList()
	{
	}
	#region Property

	/// <summary>
	/// client_id
	/// </summary>
	public string ClientId
	{
		get { return this.m_client_id; }
	}

	/// <summary>
	/// asset_pass_masters_id
	/// </summary>
	public int AssetPassMastersId
	{
		get { return this.m_asset_pass_masters_id; }
	}

	/// <summary>
	/// ios_version
	/// </summary>
	public int IosVersion
	{
		get { return this.m_ios_version; }
	}

	/// <summary>
	/// android_version
	/// </summary>
	public int AndroidVersion
	{
		get { return this.m_android_version; }
	}

	/// <summary>
	/// file_name
	/// </summary>
	public string FileName
	{
		get { return this.m_file_name; }
	}
	#endregion
	#region Method

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAssetVersionList[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "asset_version_list");
		// A null list returns null rather than an empty array, so callers must check before
		// iterating.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// The array is sized from the list count up front, and every slot is assigned in the loop.
		// A list of n elements therefore yields n objects with no null slots.
		CAssetVersionList[] data = new CAssetVersionList[count];

		for (int i = 0; i < count; ++i)
		{
			// A non-dictionary element gives null here, yet it still gets its own object.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new CAssetVersionList();
			data[i].m_client_id = WWWReceivedBaseModel.GetString(body, "client_id");
			data[i].m_asset_pass_masters_id = WWWReceivedBaseModel.GetInteger(body, "asset_pass_masters_id");
			// The iOS and Android versions are kept as two independent integers. Neither is
			// derived from the other, so a caller reads the one for its platform.
			data[i].m_ios_version = WWWReceivedBaseModel.GetInteger(body, "ios_version");
			data[i].m_android_version = WWWReceivedBaseModel.GetInteger(body, "android_version");
			data[i].m_file_name = WWWReceivedBaseModel.GetString(body, "file_name");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CAssetVersionList ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "asset_version_list");
		if (body == null)
		{
			return null;
		}


		// This uses the same five keys and getters as the loop in ConvertToModel. Any added field
		// needs adding in both places.
		return new CAssetVersionList() {
			m_client_id = WWWReceivedBaseModel.GetString(body, "client_id"),
			m_asset_pass_masters_id = WWWReceivedBaseModel.GetInteger(body, "asset_pass_masters_id"),
			m_ios_version = WWWReceivedBaseModel.GetInteger(body, "ios_version"),
			m_android_version = WWWReceivedBaseModel.GetInteger(body, "android_version"),
			m_file_name = WWWReceivedBaseModel.GetString(body, "file_name")
		} ;
	}
	#endregion
}
