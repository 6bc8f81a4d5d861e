/*
 * Holds the unit fields shared with CUserUnits (number, master id, level, the three plus values,
 * active skill level and favorite flag), all read from one unit dictionary. The protected _Parse
 * writes these into an instance passed in, which lets CUserUnits fill its own object before adding
 * its extra fields. The public Parse creates a plain base instance and runs _Parse on it.
 */
using System.Collections;

public class CUserUnitsCommon
{
	protected int m_number;
	protected int m_unit_masters_id;
	protected int m_level;
	protected int m_plus_hp;
	protected int m_plus_attack;
	protected int m_plus_recovery;
	protected int m_active_skill_lv;  
	protected int m_is_set_favorite;
	
	// ======================================

	public CUserUnitsCommon()
	{
	}

	// ======================================

	public int Number
	{
		get { return m_number; }
	}

	public int UnitMastersID
	{
		get { return m_unit_masters_id; }
	}

	public int Level
	{
		get { return m_level; }
	}

	public int PlusHP
	{
		get { return m_plus_hp; }
	}

	public int PlusATK
	{
		get { return m_plus_attack; }
	}

	public int PlusRCV
	{
		get { return m_plus_recovery; }
	}

	public int ActiveSkillLv
	{
		get { return m_active_skill_lv; }
	}

	public int IsSetFavorite
	{
		get { return m_is_set_favorite; }
	}

	/// <summary>
	/// This writes into the given object rather than creating one, so data must be a non-null
	/// instance.
	/// </summary>
	protected static void _Parse(IDictionary body,CUserUnitsCommon data)
	{
		data.m_number = WWWReceivedBaseModel.GetInteger(body, "number");
		data.m_unit_masters_id = WWWReceivedBaseModel.GetInteger(body, "unit_masters_id");
		data.m_level = WWWReceivedBaseModel.GetInteger(body, "level");
		data.m_plus_hp = WWWReceivedBaseModel.GetInteger(body, "plus_hp");
		data.m_plus_attack = WWWReceivedBaseModel.GetInteger(body, "plus_attack");
		data.m_plus_recovery = WWWReceivedBaseModel.GetInteger(body, "plus_recovery");
		data.m_active_skill_lv = WWWReceivedBaseModel.GetInteger(body, "active_skill_lv");
		data.m_is_set_favorite = WWWReceivedBaseModel.GetInteger(body, "is_set_favorite");
	}

	public static CUserUnitsCommon Parse(IDictionary body)
	{
		CUserUnitsCommon data = new CUserUnitsCommon();
		_Parse(body, data);
		return data;
	}
}
