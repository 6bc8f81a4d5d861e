/*
 * Converts parsed response data under "attribute_type_masters" into attribute records, each
 * holding an id, a name and a description. ConvertToModel builds one record per list entry in
 * response order. It returns null, not an empty array, when GetList returns null.
 * ConvertToModelSingle does the same for a single dictionary.
 */
using System.Collections;

/// <summary>
/// 属性タイプマスター
/// </summary>
public class AttributeTypeMasters : IMasters
{
	#region Member

	/// <summary>
	/// Read from the "id" key by both conversion methods; there is no setter, so it is fixed after
	/// conversion.
	/// </summary>
	private int m_id;

	/// <summary>属性名</summary>
	private string m_name;

	/// <summary>属性説明</summary>
	private string m_description;

	#endregion

	public int Id { get { return this.m_id; } }

	/// <summary>
	/// 属性名
	/// </summary>
	public string Name { get { return this.m_name; } }

	/// <summary>
	/// 属性説明
	/// </summary>
	public string Description { get { return this.m_description; } }
	#region 変換処理

	/// <summary>
	/// 属性タイプマスター情報取得を変換処理
	/// </summary>
	/// <returns>属性タイプマスター情報取得の配列</returns>
	public static AttributeTypeMasters[] ConvertToModel(IDictionary dict)
	{
		IList responseList = WWWReceivedBaseModel.GetList(dict, "attribute_type_masters");
		if (responseList == null) return null;

		int length = responseList.Count;
		AttributeTypeMasters[] model = new AttributeTypeMasters[length];
		for (int i = 0; i < length; i++)
		{
			IDictionary data = responseList[i] as IDictionary;

			AttributeTypeMasters item = new AttributeTypeMasters();

			item.m_id = WWWReceivedBaseModel.GetInteger(data, "id");
			item.m_name = WWWReceivedBaseModel.GetString(data, "name");
			item.m_description = WWWReceivedBaseModel.GetString(data, "description");

			model[i] = item;
		}
		return model;

	}

	/// <summary>
	/// 属性タイプマスター情報取得を変換処理
	/// </summary>
	/// <returns>属性タイプマスター情報</returns>
	public static AttributeTypeMasters ConvertToModelSingle(IDictionary dict)
	{
		// Uses the same key as the list form, so the response must hold a dictionary there rather
		// than a list.
		IDictionary data = WWWReceivedBaseModel.GetDictionary(dict, "attribute_type_masters");
		if (data == null) return null;

		return new AttributeTypeMasters()
		{
			m_id = WWWReceivedBaseModel.GetInteger(data, "id"),
			m_name = WWWReceivedBaseModel.GetString(data, "name"),
			m_description = WWWReceivedBaseModel.GetString(data, "description")
		};

	}
	#endregion
}
