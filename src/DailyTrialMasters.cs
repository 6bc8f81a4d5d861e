/*
 * Turns server data about daily trials into DailyTrialMasters objects. Each holds an id, an
 * opening and closing DateTime, a trial masters id and a reward masters group id. ConvertToModel
 * reads the list under "daily_trial_masters" into an array in list order, and ConvertToModelSingle
 * reads one dictionary under the same key. Each returns null when its lookup does. Values are
 * private, set only by these two methods and exposed through read-only properties.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class DailyTrialMasters : IMasters
{
	#region variable

	int m_id;
	/// <summary>
	/// DateTime is a value type, so these fields never hold null; what a missing or malformed date
	/// becomes is decided by GetDateTime.
	/// </summary>
	DateTime m_open_datetime;
	DateTime m_close_datetime;
	int m_trial_masters_id;
	int m_reward_masters_group_id;

	#endregion variable

	#region parameter

	public int Id
	{
		get { return m_id;}
	}

	public DateTime OpenDatetime
	{
		get { return m_open_datetime;}
	}

	public DateTime CloseDatetime
	{
		get { return m_close_datetime;}
	}
	public int TrialMastersId
	{
		get { return m_trial_masters_id;}
	}
	public int RewardMastersGroupId
	{
		get { return m_reward_masters_group_id;}
	}

	#endregion parameter

	public DailyTrialMasters () {}

	#region method

	public static DailyTrialMasters[] ConvertToModel ( IDictionary dict )
	{
		IList masters = WWWReceivedBaseModel.GetList( dict, "daily_trial_masters" );
		if (masters == null) {
			return null;
		}
		// An empty list gives a zero-length array rather than null.
		int count = masters.Count;
		DailyTrialMasters[] result = new DailyTrialMasters[count];

		for (int i = 0; i < count; i++) {
			// A non-dictionary element becomes null through the as cast and is still passed to the
			// getters.
			IDictionary masterDict = masters [i] as IDictionary;
			DailyTrialMasters master = new DailyTrialMasters ();

			master.m_id = WWWReceivedBaseModel.GetInteger( masterDict, "id" );
			master.m_open_datetime = WWWReceivedBaseModel.GetDateTime( masterDict, "open_datetime" );
			master.m_close_datetime = WWWReceivedBaseModel.GetDateTime( masterDict, "close_datetime" );
			master.m_trial_masters_id = WWWReceivedBaseModel.GetInteger( masterDict, "trial_masters_id" );
			master.m_reward_masters_group_id = WWWReceivedBaseModel.GetInteger( masterDict, "reward_masters_group_id" );
			result [i] = master;
		}
		return result;
	}

	public static DailyTrialMasters ConvertToModelSingle ( IDictionary dict )
	{
		IDictionary masterDict = WWWReceivedBaseModel.GetDictionary( dict, "daily_trial_masters" );
		if (masterDict == null) {
			return null;
		}
		// Mirrors the per-element mapping in ConvertToModel, so the two must change together.
		DailyTrialMasters master = new DailyTrialMasters ();
		master.m_id = WWWReceivedBaseModel.GetInteger( masterDict, "id" );
		master.m_open_datetime = WWWReceivedBaseModel.GetDateTime( masterDict, "open_datetime" );
		master.m_close_datetime = WWWReceivedBaseModel.GetDateTime( masterDict, "close_datetime" );
		master.m_trial_masters_id = WWWReceivedBaseModel.GetInteger( masterDict, "trial_masters_id" );
		master.m_reward_masters_group_id = WWWReceivedBaseModel.GetInteger( masterDict, "reward_masters_group_id" );
		return master;
	}
	#endregion method
}
