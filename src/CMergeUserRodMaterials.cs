/*
 * Turns the "merge_user_rod_materials" part of a decoded response into read-only rod-material
 * entries. ConvertToModel builds one per list element, and ConvertToModelSingle builds one from a
 * dictionary under the same key. Each entry carries both the owned count and display data such as
 * name, text and graphic number.
 */
using System.Collections;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// ユーザの釣竿素材
/// </summary>
public class CMergeUserRodMaterials
{
	#region 変数
	private int m_rod_material_masters_id;
	/// <summary>
	/// Stored as the raw integer; no lower or upper bound is checked here.
	/// </summary>
	private int m_possession_number;
	private string m_name;
	private string m_ingame_text;
	private int m_graphic_no;
	private int m_rod_material_rarity_masters_id;
	#endregion

	
	/// <summary>
	/// Fields are private and only the static converters set them, so instances are read-only
	/// afterwards.
	/// </summary>
	public CMergeUserRodMaterials(){}
	
	#region プロパティ
	/// <summary>
	/// 釣竿素材マスタID
	/// </summary>
	public int RodMaterialMastersId
	{
		get
		{
			return m_rod_material_masters_id;
		}
	}
	/// <summary>
	/// 所有数
	/// </summary>
	public int PossessionNumber
	{
		get
		{
			return m_possession_number;
		}
	}
	/// <summary>
	/// 名前
	/// </summary>
	public string Name
	{
		get
		{
			return m_name;
		}
	}
	/// <summary>
	/// ゲーム内説明文
	/// </summary>
	public string IngameText
	{
		get
		{
			return m_ingame_text;
		}
	}
	/// <summary>
	/// 項目のアイコン画像用グラフィック番号
	/// </summary>
	public int GraphicNo
	{
		get
		{
			return m_graphic_no;
		}
	}
	/// <summary>
	/// 釣竿素材レアリティマスタID
	/// </summary>
	public int RodMaterialRarityMastersId
	{
		get
		{
			return m_rod_material_rarity_masters_id;
		}
	}
	#endregion
	
	/// <summary>
	/// Array型のレスポンスからArray型のモデルに変換
	/// </summary>
	public static CMergeUserRodMaterials[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "merge_user_rod_materials");
		// No list under the key means a null return, not an empty array.
		if (list == null)
		{
			return null;
		}
	
		int count = list.Count;
		// Length equals the list count and order is kept, so an empty list gives length 0.
		CMergeUserRodMaterials[] array = new CMergeUserRodMaterials[count];
	
		for (int i = 0; i < count 
		; ++i)
		{
			// A non-dictionary element becomes null through the as cast and is still handed to
			// each getter.
			IDictionary itemData = list[i] as IDictionary;
			
			CMergeUserRodMaterials mergeUserRodMaterials = new CMergeUserRodMaterials();
						
			mergeUserRodMaterials.m_rod_material_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "rod_material_masters_id");
			mergeUserRodMaterials.m_possession_number = WWWReceivedBaseModel.GetInteger(itemData, "possession_number");
			mergeUserRodMaterials.m_name = WWWReceivedBaseModel.GetString(itemData, "name");
			mergeUserRodMaterials.m_ingame_text = WWWReceivedBaseModel.GetString(itemData, "ingame_text");
			mergeUserRodMaterials.m_graphic_no = WWWReceivedBaseModel.GetInteger(itemData, "graphic_no");
			mergeUserRodMaterials.m_rod_material_rarity_masters_id = WWWReceivedBaseModel.GetInteger(itemData, "rod_material_rarity_masters_id");
						
			array[i] = mergeUserRodMaterials;
		}
		
		return array;
	}
	

	/// <summary>
	/// Single型のレスポンスをSingle型のモデルに変換
	/// </summary>
	public static CMergeUserRodMaterials ConvertToModelSingle(IDictionary dict)
	{
		IDictionary singeData = 
			WWWReceivedBaseModel.GetDictionary(dict, "merge_user_rod_materials");
		if (singeData == null)
		{
			return null;
		}

		// Uses the same six keys as the array path for a single dictionary.
		CMergeUserRodMaterials mergeUserRodMaterials = new CMergeUserRodMaterials()
			{
				m_rod_material_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "rod_material_masters_id"),
				m_possession_number = WWWReceivedBaseModel.GetInteger(singeData, "possession_number"),
				m_name = WWWReceivedBaseModel.GetString(singeData, "name"),
				m_ingame_text = WWWReceivedBaseModel.GetString(singeData, "ingame_text"),
				m_graphic_no = WWWReceivedBaseModel.GetInteger(singeData, "graphic_no"),
				m_rod_material_rarity_masters_id = WWWReceivedBaseModel.GetInteger(singeData, "rod_material_rarity_masters_id"),
			};
	
		return mergeUserRodMaterials;
	}
}
