/*
 * Turns parsed server response data into active skill records that cannot be changed from outside
 * the class. ConvertToModel reads the list under "active_skill_masters" and builds one object per
 * entry, in the same order. ConvertToModelSingle reads a single dictionary under that same key.
 * Both methods copy the same set of keys into the private fields. No setters exist, so a record's
 * values are fixed once a conversion method has built it, and the properties only hand those
 * values back.
 */
using System.Collections;

/// <summary>
/// アクティブスキルマスター
/// </summary>
public class ActiveSkillMasters : IMasters
{
	#region Member

	/// <summary>アクティブスキルID</summary>
	private int m_id;

	/// <summary>スキル名</summary>
	private string m_name;

	/// <summary>スキル説明文(可変部分に{0},{1}...の文字列あり)</summary>
	private string m_skill_description;

	/// <summary>ゲーム内スキル説明文(スキル詳細用)</summary>
	private string m_ingame_skill_description;

	/// <summary>コスト1</summary>
	private int m_cost_1;

	/// <summary>コスト2</summary>
	private int m_cost_2;

	/// <summary>オフセット値</summary>
	private int m_delta;

	/// <summary>最大レベル</summary>
	private int m_max_lv;

	/// <summary>アクティブスキル種別ID</summary>
	private int m_kind_id;

	/// <summary>アクティブスキルパラメータ1</summary>
	private int m_args_01;

	/// <summary>アクティブスキルパラメータ2</summary>
	private int m_args_02;

	/// <summary>アクティブスキルパラメータ3</summary>
	private int m_args_03;

	/// <summary>アクティブスキルパラメータ4</summary>
	private int m_args_04;

	/// <summary>アクティブスキルパラメータ5</summary>
	private int m_args_05;

	/// <summary>アクティブスキルパラメータ6</summary>
	private int m_args_06;

	/// <summary>アクティブスキルパラメータ7</summary>
	private int m_args_07;

	/// <summary>アクティブスキルパラメータ8</summary>
	private int m_args_08;

	/// <summary>アクティブスキルパラメータ9</summary>
	private int m_args_09;

	/// <summary>エフェクト名</summary>
	private string m_eff_name;

	#endregion

	/// <summary>
	/// アクティブスキルID
	/// </summary>
	public int Id { get { return this.m_id; } }

	/// <summary>
	/// スキル名
	/// </summary>
	public string Name { get { return this.m_name; } }

	/// <summary>
	/// スキル説明文(可変部分に{0},{1}...の文字列あり)
	/// </summary>
	public string SkillDescription { get { return this.m_skill_description; } }

	/// <summary>
	/// ゲーム内スキル説明文(スキル詳細用)
	/// </summary>
	public string IngameSkillDescription { get { return this.m_ingame_skill_description; } }

	/// <summary>
	/// コスト1
	/// </summary>
	public int Cost1 { get { return this.m_cost_1; } }

	/// <summary>
	/// コスト2
	/// </summary>
	public int Cost2 { get { return this.m_cost_2; } }

	/// <summary>
	/// オフセット値
	/// </summary>
	public int Delta { get { return this.m_delta; } }

	/// <summary>
	/// 最大レベル
	/// </summary>
	public int MaxLv { get { return this.m_max_lv; } }

	/// <summary>
	/// アクティブスキル種別ID
	/// </summary>
	public int KindId { get { return this.m_kind_id; } }

	/// <summary>
	/// アクティブスキルパラメータ1
	/// </summary>
	public int Args01 { get { return this.m_args_01; } }

	/// <summary>
	/// アクティブスキルパラメータ2
	/// </summary>
	public int Args02 { get { return this.m_args_02; } }

	/// <summary>
	/// アクティブスキルパラメータ3
	/// </summary>
	public int Args03 { get { return this.m_args_03; } }

	/// <summary>
	/// アクティブスキルパラメータ4
	/// </summary>
	public int Args04 { get { return this.m_args_04; } }

	/// <summary>
	/// アクティブスキルパラメータ5
	/// </summary>
	public int Args05 { get { return this.m_args_05; } }

	/// <summary>
	/// アクティブスキルパラメータ6
	/// </summary>
	public int Args06 { get { return this.m_args_06; } }

	/// <summary>
	/// アクティブスキルパラメータ7
	/// </summary>
	public int Args07 { get { return this.m_args_07; } }

	/// <summary>
	/// アクティブスキルパラメータ8
	/// </summary>
	public int Args08 { get { return this.m_args_08; } }

	/// <summary>
	/// アクティブスキルパラメータ9
	/// </summary>
	public int Args09 { get { return this.m_args_09; } }

	/// <summary>
	/// エフェクト名
	/// </summary>
	public string EffName { get { return this.m_eff_name; } }
	#region 変換処理

	/// <summary>
	/// アクティブスキルマスター情報取得を変換処理
	/// </summary>
	/// <returns>アクティブスキルマスター情報取得の配列</returns>
	public static ActiveSkillMasters[] ConvertToModel(IDictionary dict)
	{
		// When GetList returns null the method returns null rather than an empty array, so callers
		// must tell the two cases apart; a present but empty list gives a zero-length array
		// instead.
		IList responseList = WWWReceivedBaseModel.GetList(dict, "active_skill_masters");
		if (responseList == null) return null;

		// The array is sized from the list count, so index i of the result matches index i of the
		// response; for example three entries give a three-element array filled in that order.
		int length = responseList.Count;
		ActiveSkillMasters[] model = new ActiveSkillMasters[length];
		for (int i = 0; i < length; i++)
		{
			// The as cast gives null for an entry that is not a dictionary, and the loop does not
			// skip it: that null is handed to the getters below as it is.
			IDictionary data = responseList[i] as IDictionary;

			ActiveSkillMasters item = new ActiveSkillMasters();

			// Each key below is copied into the field with the same stem; keep this list in step
			// with ConvertToModelSingle, which copies the same keys.
			item.m_id = WWWReceivedBaseModel.GetInteger(data, "id");
			item.m_name = WWWReceivedBaseModel.GetString(data, "name");
			item.m_skill_description = WWWReceivedBaseModel.GetString(data, "skill_description");
			// The response key here is "description_ingame", which orders its words differently
			// from the field name, so the key string must not be changed to match the field.
			item.m_ingame_skill_description = WWWReceivedBaseModel.GetString(data, "description_ingame");
			item.m_cost_1 = WWWReceivedBaseModel.GetInteger(data, "cost_1");
			item.m_cost_2 = WWWReceivedBaseModel.GetInteger(data, "cost_2");
			item.m_delta = WWWReceivedBaseModel.GetInteger(data, "delta");
			item.m_max_lv = WWWReceivedBaseModel.GetInteger(data, "max_lv");
			item.m_kind_id = WWWReceivedBaseModel.GetInteger(data, "kind_id");
			// The nine numbered args keys are copied one to one into args 01 to 09, with no check
			// or interpretation of their values.
			item.m_args_01 = WWWReceivedBaseModel.GetInteger(data, "args_01");
			item.m_args_02 = WWWReceivedBaseModel.GetInteger(data, "args_02");
			item.m_args_03 = WWWReceivedBaseModel.GetInteger(data, "args_03");
			item.m_args_04 = WWWReceivedBaseModel.GetInteger(data, "args_04");
			item.m_args_05 = WWWReceivedBaseModel.GetInteger(data, "args_05");
			item.m_args_06 = WWWReceivedBaseModel.GetInteger(data, "args_06");
			item.m_args_07 = WWWReceivedBaseModel.GetInteger(data, "args_07");
			item.m_args_08 = WWWReceivedBaseModel.GetInteger(data, "args_08");
			item.m_args_09 = WWWReceivedBaseModel.GetInteger(data, "args_09");
			item.m_eff_name = WWWReceivedBaseModel.GetString(data, "eff_name");

			// Storing by index rather than appending keeps the result aligned with the response
			// order, even for entries whose fields came back empty.
			model[i] = item;
		}
		return model;

	}

	/// <summary>
	/// アクティブスキルマスター情報取得を変換処理
	/// </summary>
	/// <returns>アクティブスキルマスター情報</returns>
	public static ActiveSkillMasters ConvertToModelSingle(IDictionary dict)
	{
		// Here the key must hold a single dictionary rather than a list; a null from GetDictionary
		// makes this method return null.
		IDictionary data = WWWReceivedBaseModel.GetDictionary(dict, "active_skill_masters");
		if (data == null) return null;

		// The object initializer sets the private fields directly, which is allowed because this
		// code is inside the class; its key set matches ConvertToModel, including
		// "description_ingame".
		return new ActiveSkillMasters()
		{
			m_id = WWWReceivedBaseModel.GetInteger(data, "id"),
			m_name = WWWReceivedBaseModel.GetString(data, "name"),
			m_skill_description = WWWReceivedBaseModel.GetString(data, "skill_description"),
			m_ingame_skill_description = WWWReceivedBaseModel.GetString(data, "description_ingame"),
			m_cost_1 = WWWReceivedBaseModel.GetInteger(data, "cost_1"),
			m_cost_2 = WWWReceivedBaseModel.GetInteger(data, "cost_2"),
			m_delta = WWWReceivedBaseModel.GetInteger(data, "delta"),
			m_max_lv = WWWReceivedBaseModel.GetInteger(data, "max_lv"),
			m_kind_id = WWWReceivedBaseModel.GetInteger(data, "kind_id"),
			m_args_01 = WWWReceivedBaseModel.GetInteger(data, "args_01"),
			m_args_02 = WWWReceivedBaseModel.GetInteger(data, "args_02"),
			m_args_03 = WWWReceivedBaseModel.GetInteger(data, "args_03"),
			m_args_04 = WWWReceivedBaseModel.GetInteger(data, "args_04"),
			m_args_05 = WWWReceivedBaseModel.GetInteger(data, "args_05"),
			m_args_06 = WWWReceivedBaseModel.GetInteger(data, "args_06"),
			m_args_07 = WWWReceivedBaseModel.GetInteger(data, "args_07"),
			m_args_08 = WWWReceivedBaseModel.GetInteger(data, "args_08"),
			m_args_09 = WWWReceivedBaseModel.GetInteger(data, "args_09"),
			m_eff_name = WWWReceivedBaseModel.GetString(data, "eff_name")
		};

	}
	#endregion
}
