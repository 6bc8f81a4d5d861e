/*
 * Converts parsed response data under "asset_pass_masters" into records of an id and a pass
 * string, either from a list (ConvertToModel) or from a single dictionary (ConvertToModelSingle).
 * Both methods return null when the getter yields nothing for that key, and only these methods can
 * set the fields.
 */
using System.Collections;

/// <summary>
/// アセット配信暗号マスター
/// </summary>
public class AssetPassMasters : IMasters
{
	#region Member

	private int m_id;

	/// <summary>暗号</summary>
	private string m_pass;

	#endregion

	public int Id { get { return this.m_id; } }

	/// <summary>
	/// 暗号
	/// </summary>
	public string Pass { get { return this.m_pass; } }
	#region 変換処理

	/// <summary>
	/// アセット配信暗号マスター情報取得を変換処理
	/// </summary>
	/// <returns>アセット配信暗号マスター情報取得の配列</returns>
	public static AssetPassMasters[] ConvertToModel(IDictionary dict)
	{
		IList responseList = WWWReceivedBaseModel.GetList(dict, "asset_pass_masters");
		if (responseList == null) return null;

		int length = responseList.Count;
		AssetPassMasters[] model = new AssetPassMasters[length];
		for (int i = 0; i < length; i++)
		{
			// An entry that is not a dictionary becomes null here and is passed on unchanged
			// rather than skipped.
			IDictionary data = responseList[i] as IDictionary;

			AssetPassMasters item = new AssetPassMasters();

			item.m_id = WWWReceivedBaseModel.GetInteger(data, "id");
			item.m_pass = WWWReceivedBaseModel.GetString(data, "pass");

			model[i] = item;
		}
		return model;

	}

	/// <summary>
	/// アセット配信暗号マスター情報取得を変換処理
	/// </summary>
	/// <returns>アセット配信暗号マスター情報</returns>
	public static AssetPassMasters ConvertToModelSingle(IDictionary dict)
	{
		IDictionary data = WWWReceivedBaseModel.GetDictionary(dict, "asset_pass_masters");
		if (data == null) return null;

		return new AssetPassMasters()
		{
			m_id = WWWReceivedBaseModel.GetInteger(data, "id"),
			m_pass = WWWReceivedBaseModel.GetString(data, "pass")
		};

	}
	#endregion
}
