/*
 * Holds the seven prize values shared by prize records and parses them from a response dictionary
 * under a key the caller chooses, so the same shape can be read from more than one place in a
 * response. _Parse is the single place these fields are filled, used both by the converters here
 * and by GachaPrizeMasters.
 */
using System.Collections;

public class GachaPrizeMastersCommon : IMasters
{
	private int m_id;
	private int m_unit_masters_id;
	private int m_level;
	private int m_plus_hp;
	private int m_plus_attack;
	private int m_plus_recovery;
	private int m_active_skill_lv;

	public int Id { get { return m_id; } }
	public int UnitMastersId { get { return m_unit_masters_id; } }
	public int Level { get { return m_level; } }
	public int PlusHp { get { return m_plus_hp; } }
	public int PlusAttack { get { return m_plus_attack; } }
	public int PlusRecovery { get { return m_plus_recovery; } }
	public int ActiveSkillLv { get { return m_active_skill_lv; } }

	/// <summary>
	/// This method is protected and static so a derived class can pass in its own instance and have
	/// the base-private fields filled. It writes into the given object and creates nothing.
	/// </summary>
	protected static void _Parse(IDictionary body, GachaPrizeMastersCommon data)
	{
		data.m_id = WWWReceivedBaseModel.GetInteger(body, "id");
		data.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(body, "unit_masters_id");
		data.m_level = WWWReceivedBaseModel.GetInteger(body, "level");
		data.m_plus_hp = WWWReceivedBaseModel.GetInteger(body, "plus_hp");
		data.m_plus_attack = WWWReceivedBaseModel.GetInteger(body, "plus_attack");
		data.m_plus_recovery = WWWReceivedBaseModel.GetInteger(body, "plus_recovery");
		data.m_active_skill_lv = WWWReceivedBaseModel.GetInteger(body, "active_skill_lv");
	}

	/// <summary>
	/// Returns null when no list is found under key. Otherwise it returns one base-type model per
	/// element, in list order, and an empty list gives an empty array.
	/// </summary>
	public static GachaPrizeMastersCommon[] ConvertToModel(IDictionary dict, string key)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, key);
		if (list == null)
		{
			return null;
		}

		var length = list.Count;
		var models = new GachaPrizeMastersCommon[length];

		for (int i = 0; i < length; i++)
		{
			var body = list[i] as IDictionary;
			GachaPrizeMastersCommon data = new GachaPrizeMastersCommon();

			_Parse(body, data);

			models[i] = data;
		}

		return models;
	}


	/// <summary>
	/// Works like ConvertToModel but for a key holding a single dictionary; returns null when none
	/// is found there.
	/// </summary>
	public static GachaPrizeMastersCommon ConvertToModelSingle(IDictionary dict, string key)
	{
		var body = WWWReceivedBaseModel.GetDictionary(dict, key);
		if (body == null)
		{
			return null;
		}
		var model = new GachaPrizeMastersCommon();

		_Parse(body, model);

		return model;
	}
}
