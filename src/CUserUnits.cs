/*
 * Reads the user's units from the "user_units" entry of a response. Each unit adds a team number,
 * passive skill ids, five target slots and a helper flag to the shared fields in CUserUnitsCommon.
 * Both converters only locate the data and hand each dictionary to Parse, so Parse is the single
 * place that decides how a unit is read. Parse first fills the inherited fields through
 * CUserUnitsCommon._Parse, then reads the fields declared here.
 */
using System.Collections;

public class CUserUnits : CUserUnitsCommon
{
	private int m_user_team_number;
	/// <summary>
	/// This stays null when the passive skill lookup yields null, while an empty list gives a
	/// zero-length array instead, so readers must handle both cases.
	/// </summary>
	private int[] m_user_unit_passive_skills;

	/// <summary>
	/// These are five fixed pairs of an album number and a flag, one pair per target slot, read
	/// from keys that share the numbered prefix.
	/// </summary>
	private int m_target_01__enemy_unit_masters_album_no;
	private int m_target_01__subjugation_flag;
	private int m_target_02__enemy_unit_masters_album_no;
	private int m_target_02__subjugation_flag;
	private int m_target_03__enemy_unit_masters_album_no;
	private int m_target_03__subjugation_flag;
	private int m_target_04__enemy_unit_masters_album_no;
	private int m_target_04__subjugation_flag;
	private int m_target_05__enemy_unit_masters_album_no;
	private int m_target_05__subjugation_flag;

	private int m_is_set_helper;

	// ======================================

	public CUserUnits()
	{
	}

	// ======================================

	public int UserTeamNumber
	{
		get { return m_user_team_number; }
	}

	public int[] UserUnitPassiveSkills
	{
		get { return m_user_unit_passive_skills; }
	}

	public int Target01EnemyUnitMastersAlbumNo
	{
		get { return m_target_01__enemy_unit_masters_album_no; }
	}
	public int Target01SubjugationFlag
	{
		get { return m_target_01__subjugation_flag; }
	}
	public int Target02EnemyUnitMastersAlbumNo
	{
		get { return m_target_02__enemy_unit_masters_album_no; }
	}
	public int Target02SubjugationFlag
	{
		get { return m_target_02__subjugation_flag; }
	}
	public int Target03EnemyUnitMastersAlbumNo
	{
		get { return m_target_03__enemy_unit_masters_album_no; }
	}
	public int Target03SubjugationFlag
	{
		get { return m_target_03__subjugation_flag; }
	}
	public int Target04EnemyUnitMastersAlbumNo
	{
		get { return m_target_04__enemy_unit_masters_album_no; }
	}
	public int Target04SubjugationFlag
	{
		get { return m_target_04__subjugation_flag; }
	}
	public int Target05EnemyUnitMastersAlbumNo
	{
		get { return m_target_05__enemy_unit_masters_album_no; }
	}
	public int Target05SubjugationFlag
	{
		get { return m_target_05__subjugation_flag; }
	}
	public int IsSetHelper
	{
		get { return m_is_set_helper; }
	}

	// ===================================================================
	public static CUserUnits[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_units");
		if (list == null)
		{
			return null;
		}
		// Zero elements give an empty array; null only comes from the lookup.
		int num = list.Count;
		CUserUnits[] array = new CUserUnits[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserUnits userUnitInstance = Parse(dictionary);
			array[i] = userUnitInstance;
		}
		return array;
	}
	public static CUserUnits ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_units");
		if (dictionary == null)
		{
			return null;
		}
		return Parse(dictionary);
	}

	/// <summary>
	/// Parse can also be called directly with a unit dictionary that is not wrapped under
	/// "user_units". It hides CUserUnitsCommon.Parse, which builds only the base fields.
	/// </summary>
	public static CUserUnits Parse(IDictionary body)
	{
		CUserUnits data = new CUserUnits();
		// This fills the inherited fields on this same instance, so the returned object carries
		// base and derived data together.
		CUserUnitsCommon._Parse(body, data);

		data.m_user_team_number = WWWReceivedBaseModel.GetInteger(body, "user_team_number");
		IList passiveSkillsIDList = WWWReceivedBaseModel.GetList(body, "user_unit_passive_skills");
		if (passiveSkillsIDList != null)
		{
			data.m_user_unit_passive_skills = new int[passiveSkillsIDList.Count];
			for (int i = 0; i < passiveSkillsIDList.Count; ++i)
			{
				// Each element is turned into text and then parsed, so both numeric and string ids
				// are accepted. An element that does not parse leaves 0 in its slot, because
				// int.TryParse writes 0 on failure: for example, the elements 12, "7" and "x" give
				// [12, 7, 0].
				string temp = passiveSkillsIDList[i].ToString();
				int.TryParse(temp, out data.m_user_unit_passive_skills[i]);
			}
		}
		data.m_target_01__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(body, "target_01__enemy_unit_masters_album_no");
		data.m_target_01__subjugation_flag = WWWReceivedBaseModel.GetInteger(body, "target_01__subjugation_flag");
		data.m_target_02__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(body, "target_02__enemy_unit_masters_album_no");
		data.m_target_02__subjugation_flag = WWWReceivedBaseModel.GetInteger(body, "target_02__subjugation_flag");
		data.m_target_03__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(body, "target_03__enemy_unit_masters_album_no");
		data.m_target_03__subjugation_flag = WWWReceivedBaseModel.GetInteger(body, "target_03__subjugation_flag");
		data.m_target_04__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(body, "target_04__enemy_unit_masters_album_no");
		data.m_target_04__subjugation_flag = WWWReceivedBaseModel.GetInteger(body, "target_04__subjugation_flag");
		data.m_target_05__enemy_unit_masters_album_no = WWWReceivedBaseModel.GetInteger(body, "target_05__enemy_unit_masters_album_no");
		data.m_target_05__subjugation_flag = WWWReceivedBaseModel.GetInteger(body, "target_05__subjugation_flag");

		// The helper flag is kept as the integer received, with no conversion to bool.
		data.m_is_set_helper = WWWReceivedBaseModel.GetInteger(body, "is_set_helper");

		return data;
	}
}
