/*
 * Builds WeekdayQuestEnemyGroupPriotityMasters objects, which implement IMasters, from the
 * "weekday_quest_enemy_group_priotity_masters" entry of a response dictionary. Each object records
 * its own id, a wave masters id, an enemy group id, a maximum appearance number, a priority, a
 * cancel flag and a description. ConvertToModel maps a list element by element, and
 * ConvertToModelSingle maps one dictionary under the same key. The private fields are set only
 * inside these two methods and exposed through getters, so objects do not change after creation.
 */
using System.Collections;

/// <summary>
/// weekday_quest_enemy_group_priotity_masters
/// </summary>
public class WeekdayQuestEnemyGroupPriotityMasters : IMasters
{
	/// <summary>
	/// id
	/// </summary>
	private int m_id;
	/// <summary>
	/// weekday_quest_wave_masters_id
	/// </summary>
	private int m_weekday_quest_wave_masters_id;
	/// <summary>
	/// weekday_quest_enemies_masters_group_id
	/// </summary>
	private int m_weekday_quest_enemies_masters_group_id;
	/// <summary>
	/// max_appearance_number
	/// </summary>
	private int m_max_appearance_number;
	/// <summary>
	/// priority
	/// </summary>
	private int m_priority;
	/// <summary>
	/// cancel_flag
	/// </summary>
	private int m_cancel_flag;
	/// <summary>
	/// description
	/// </summary>
	private string m_description;

	/// <summary>
	/// Initializes a new instance of the WeekdayQuestEnemyGroupPriotityMasters class.
	/// </summary>
	public WeekdayQuestEnemyGroupPriotityMasters()
	{
	}
	#region Property

	/// <summary>
	/// id
	/// </summary>
	public int Id
	{
		get { return this.m_id; }
	}

	/// <summary>
	/// weekday_quest_wave_masters_id
	/// </summary>
	public int WeekdayQuestWaveMastersId
	{
		get { return this.m_weekday_quest_wave_masters_id; }
	}

	/// <summary>
	/// weekday_quest_enemies_masters_group_id
	/// </summary>
	public int WeekdayQuestEnemiesMastersGroupId
	{
		get { return this.m_weekday_quest_enemies_masters_group_id; }
	}

	/// <summary>
	/// max_appearance_number
	/// </summary>
	public int MaxAppearanceNumber
	{
		get { return this.m_max_appearance_number; }
	}

	/// <summary>
	/// priority
	/// </summary>
	public int Priority
	{
		get { return this.m_priority; }
	}

	/// <summary>
	/// cancel_flag
	/// </summary>
	public int CancelFlag
	{
		get { return this.m_cancel_flag; }
	}

	/// <summary>
	/// description
	/// </summary>
	public string Description
	{
		get { return this.m_description; }
	}
	#endregion
	#region Method

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static WeekdayQuestEnemyGroupPriotityMasters[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "weekday_quest_enemy_group_priotity_masters");
		// A null list gives null; an empty list gives a zero-length array.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// Sized to the list count. Every index is filled below, so no slot stays null.
		WeekdayQuestEnemyGroupPriotityMasters[] data = new WeekdayQuestEnemyGroupPriotityMasters[count];

		for (int i = 0; i < count; ++i)
		{
			// Elements that are not dictionaries become null here and are still passed on to the
			// getters.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new WeekdayQuestEnemyGroupPriotityMasters();
			data[i].m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			// The wave masters id and enemy group id are stored as plain integers. No lookup
			// against wave or enemy data happens here.
			data[i].m_weekday_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_wave_masters_id");
			data[i].m_weekday_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_enemies_masters_group_id");
			data[i].m_max_appearance_number = WWWReceivedBaseModel.GetInteger(body, "max_appearance_number");
			data[i].m_priority = WWWReceivedBaseModel.GetInteger(body, "priority");
			// cancel_flag is kept as a raw integer, and no meaning is given to its values in this
			// class.
			data[i].m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, "cancel_flag");
			// description is the only string field, so it is the only one read with GetString.
			data[i].m_description = WWWReceivedBaseModel.GetString(body, "description");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static WeekdayQuestEnemyGroupPriotityMasters ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "weekday_quest_enemy_group_priotity_masters");
		// The lookup key is the same literal as in ConvertToModel, so both literals must change
		// together. A null dictionary returns null.
		if (body == null)
		{
			return null;
		}
		// This sets the same seven fields from the same keys as the loop. A field added to one
		// method must also be added to the other.
		return new WeekdayQuestEnemyGroupPriotityMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(body, "id"),
			m_weekday_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_wave_masters_id"),
			m_weekday_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_enemies_masters_group_id"),
			m_max_appearance_number = WWWReceivedBaseModel.GetInteger(body, "max_appearance_number"),
			m_priority = WWWReceivedBaseModel.GetInteger(body, "priority"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(body, "description")
		} ;
	}
	#endregion
}
