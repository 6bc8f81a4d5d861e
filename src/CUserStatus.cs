/*
 * Reads the user's status block from the "user_status" entry of a response dictionary. The block
 * covers experience, rank, coin, bonds points, stamina with its recovery timing, friend and unit
 * limits, priestess points and an open unique id. ConvertToModel maps a list under that key to an
 * array in list order, and ConvertToModelSingle maps a single dictionary; both return null when
 * the lookup yields null. The two converters set the same twelve fields from the same keys, so any
 * key change must be made in both.
 */
using System.Collections;

public class CUserStatus
{
	private int m_exp;
	private int m_rank;
	private int m_coin;
	private int m_bonds_point;
	/// <summary>
	/// Current and maximum stamina are read independently, and nothing here checks that the current
	/// value stays within the maximum.
	/// </summary>
	private int m_now_stamina;
	private int m_max_stamina;
	/// <summary>
	/// This is the seconds value as received, and no recovery calculation is done with it here.
	/// </summary>
	private int m_recovery_seconds;
	/// <summary>
	/// This is kept as the raw string from GetString, not a DateTime, so any recovery time
	/// arithmetic must parse it first.
	/// </summary>
	private string m_previous_recovery_datetime;
	private int m_friend_limit_number;
	private int m_unit_limit_number;
	private int m_priestess_point;
	private string m_open_unique_id;

	// ======================================

	public CUserStatus()
	{
	}

	// ======================================

	public int Exp
	{
		get { return m_exp; }
	}

	public int Rank
	{
		get { return m_rank; }
	}

	public int Coin
	{
		get { return m_coin; }
	}

	public int BondsPoint
	{
		get { return m_bonds_point; }
	}

	public int NowStamina
	{
		get { return m_now_stamina; }
	}

	public int MaxStamina
	{
		get { return m_max_stamina; }
	}

	public int RecoverySeconds
	{
		get { return m_recovery_seconds; }
	}

	public string PreviousRecoveryDatetime
	{
		get { return m_previous_recovery_datetime; }
	}

	public int FriendLimitNumber
	{
		get { return m_friend_limit_number; }
	}

	public int UnitLimitNumber
	{
		get { return m_unit_limit_number; }
	}

	public int PriestessPoint
	{
		get { return m_priestess_point; }
	}

	public string OpenUniqueId
	{
		get { return m_open_unique_id; }
	}

	// ===================================================================
	public static CUserStatus[] ConvertToModel(IDictionary dict)
	{
		IList list = WWWReceivedBaseModel.GetList(dict, "user_status");
		if (list == null)
		{
			return null;
		}
		// An empty list yields an empty array; null only comes from the lookup above.
		int num = list.Count;
		CUserStatus[] array = new CUserStatus[num];
		for (int i = 0; i < num; i++)
		{
			IDictionary dictionary = list[i] as IDictionary;
			CUserStatus cUserStatus = new CUserStatus();
			cUserStatus.m_exp = WWWReceivedBaseModel.GetInteger(dictionary, "exp");
			cUserStatus.m_rank = WWWReceivedBaseModel.GetInteger(dictionary, "rank");
			cUserStatus.m_coin = WWWReceivedBaseModel.GetInteger(dictionary, "coin");
			cUserStatus.m_bonds_point = WWWReceivedBaseModel.GetInteger(dictionary, "bonds_point");
			cUserStatus.m_now_stamina = WWWReceivedBaseModel.GetInteger(dictionary, "now_stamina");
			cUserStatus.m_max_stamina = WWWReceivedBaseModel.GetInteger(dictionary, "max_stamina");
			cUserStatus.m_recovery_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "recovery_seconds");
			cUserStatus.m_previous_recovery_datetime = WWWReceivedBaseModel.GetString(dictionary, "previous_recovery_datetime");
			// Property names and response keys differ here: "max_friend" feeds FriendLimitNumber
			// and "max_unit" feeds UnitLimitNumber.
			cUserStatus.m_friend_limit_number = WWWReceivedBaseModel.GetInteger(dictionary, "max_friend");
			cUserStatus.m_unit_limit_number = WWWReceivedBaseModel.GetInteger(dictionary, "max_unit");
			cUserStatus.m_priestess_point = WWWReceivedBaseModel.GetInteger(dictionary, "priestess_point");
			cUserStatus.m_open_unique_id = WWWReceivedBaseModel.GetString(dictionary, "open_unique_id");
			array[i] = cUserStatus;
		}
		return array;
	}
	/// <summary>
	/// This reads the same keys as the list converter, including "max_friend" and "max_unit" for
	/// the two limit fields.
	/// </summary>
	public static CUserStatus ConvertToModelSingle(IDictionary dict)
	{
		IDictionary dictionary = WWWReceivedBaseModel.GetDictionary(dict, "user_status");
		if (dictionary == null)
		{
			return null;
		}
		return new CUserStatus
		{
			m_exp = WWWReceivedBaseModel.GetInteger(dictionary, "exp"),
			m_rank = WWWReceivedBaseModel.GetInteger(dictionary, "rank"),
			m_coin = WWWReceivedBaseModel.GetInteger(dictionary, "coin"),
			m_bonds_point = WWWReceivedBaseModel.GetInteger(dictionary, "bonds_point"),
			m_now_stamina = WWWReceivedBaseModel.GetInteger(dictionary, "now_stamina"),
			m_max_stamina = WWWReceivedBaseModel.GetInteger(dictionary, "max_stamina"),
			m_recovery_seconds = WWWReceivedBaseModel.GetInteger(dictionary, "recovery_seconds"),
			m_previous_recovery_datetime = WWWReceivedBaseModel.GetString(dictionary, "previous_recovery_datetime"),
			m_friend_limit_number = WWWReceivedBaseModel.GetInteger(dictionary, "max_friend"),
			m_unit_limit_number = WWWReceivedBaseModel.GetInteger(dictionary, "max_unit"),
			m_priestess_point = WWWReceivedBaseModel.GetInteger(dictionary, "priestess_point"),
			m_open_unique_id = WWWReceivedBaseModel.GetString(dictionary, "open_unique_id")
		};
	}
}
