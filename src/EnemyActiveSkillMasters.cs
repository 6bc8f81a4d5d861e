/*
 * Converts server data about enemy active skills into EnemyActiveSkillMasters objects. Each holds
 * an id, a name, a kind id, nine integer arguments and an effect name. ConvertToModel turns the
 * list under "enemy_active_skill_masters" into an array in list order, and ConvertToModelSingle
 * turns one dictionary under the same key into one object. Each returns null when its lookup gives
 * null. This class gives the arguments no meaning beyond their position next to kind_id. Fields
 * are private and set only by the converters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyActiveSkillMasters : IMasters
{
	#region variable

	int m_id;
	string m_name;
	int m_kind_id;
	/// <summary>
	/// Nine positional integer slots filled from keys args_01 to args_09. The field and property
	/// numbering matches the key suffix one to one, so Args03 returns the value read from args_03.
	/// </summary>
	int m_args_01;
	int m_args_02;
	int m_args_03;
	int m_args_04;
	int m_args_05;
	int m_args_06;
	int m_args_07;
	int m_args_08;
	int m_args_09;
	string m_eff_name;

	#endregion variable
	
	#region parameter
	
	public int Id
	{
		get { return m_id; }
	}

	public string Name
	{
		get { return m_name; }
	}

	public int KindId
	{
		get { return m_kind_id; }
	}

	public int Args01
	{
		get { return m_args_01; }
	}

	public int Args02
	{
		get { return m_args_02; }
	}

	public int Args03
	{
		get { return m_args_03; }
	}

	public int Args04
	{
		get { return m_args_04; }
	}

	public int Args05
	{
		get { return m_args_05; }
	}

	public int Args06
	{
		get { return m_args_06; }
	}

	public int Args07
	{
		get { return m_args_07; }
	}

	public int Args08
	{
		get { return m_args_08; }
	}

	public int Args09
	{
		get { return m_args_09; }
	}

	public string EffName
	{
		get { return m_eff_name; }
	}


	#endregion parameter
	
	public EnemyActiveSkillMasters() {}
	
	#region method

	public static EnemyActiveSkillMasters[] ConvertToModel( IDictionary dict )
	{
		IList masters = WWWReceivedBaseModel.GetList( dict, "enemy_active_skill_masters" );
		if (masters == null) {
			return null;
		}
		// An empty list yields a zero-length array, so null here means only that GetList returned
		// null.
		int count = masters.Count;
		EnemyActiveSkillMasters[] result = new EnemyActiveSkillMasters[count];
		
		for (int i = 0; i < count; i++) {
			// A non-dictionary element turns into null via the as cast and is still passed to
			// every getter below.
			IDictionary masterDict = masters [i] as IDictionary;
			EnemyActiveSkillMasters master = new EnemyActiveSkillMasters();
			
			master.m_id = WWWReceivedBaseModel.GetInteger( masterDict, "id" );
			master.m_name = WWWReceivedBaseModel.GetString( masterDict, "name" );
			master.m_kind_id = WWWReceivedBaseModel.GetInteger( masterDict, "kind_id" );
			// Each args key is read separately and in numeric order, so skipping or reordering a
			// line here would shift no other slot, but would leave that one slot unread.
			master.m_args_01 = WWWReceivedBaseModel.GetInteger( masterDict, "args_01" );
			master.m_args_02 = WWWReceivedBaseModel.GetInteger( masterDict, "args_02" );
			master.m_args_03 = WWWReceivedBaseModel.GetInteger( masterDict, "args_03" );
			master.m_args_04 = WWWReceivedBaseModel.GetInteger( masterDict, "args_04" );
			master.m_args_05 = WWWReceivedBaseModel.GetInteger( masterDict, "args_05" );
			master.m_args_06 = WWWReceivedBaseModel.GetInteger( masterDict, "args_06" );
			master.m_args_07 = WWWReceivedBaseModel.GetInteger( masterDict, "args_07" );
			master.m_args_08 = WWWReceivedBaseModel.GetInteger( masterDict, "args_08" );
			master.m_args_09 = WWWReceivedBaseModel.GetInteger( masterDict, "args_09" );
			master.m_eff_name = WWWReceivedBaseModel.GetString( masterDict, "eff_name" );

			result [i] = master;
		}
		return result;
	}

	public static EnemyActiveSkillMasters ConvertToModelSingle ( IDictionary dict )
	{
		IDictionary masterDict = WWWReceivedBaseModel.GetDictionary( dict, "enemy_active_skill_masters" );
		if (masterDict == null) {
			return null;
		}

		// Repeats the mapping of ConvertToModel for one dictionary. A column added to one method
		// must be added to the other, or skills loaded from a list and skills loaded singly will
		// differ.
		EnemyActiveSkillMasters result = new EnemyActiveSkillMasters ();

		result.m_id = WWWReceivedBaseModel.GetInteger( masterDict, "id" );
		result.m_name = WWWReceivedBaseModel.GetString( masterDict, "name" );
		result.m_kind_id = WWWReceivedBaseModel.GetInteger( masterDict, "kind_id" );
		result.m_args_01 = WWWReceivedBaseModel.GetInteger( masterDict, "args_01" );
		result.m_args_02 = WWWReceivedBaseModel.GetInteger( masterDict, "args_02" );
		result.m_args_03 = WWWReceivedBaseModel.GetInteger( masterDict, "args_03" );
		result.m_args_04 = WWWReceivedBaseModel.GetInteger( masterDict, "args_04" );
		result.m_args_05 = WWWReceivedBaseModel.GetInteger( masterDict, "args_05" );
		result.m_args_06 = WWWReceivedBaseModel.GetInteger( masterDict, "args_06" );
		result.m_args_07 = WWWReceivedBaseModel.GetInteger( masterDict, "args_07" );
		result.m_args_08 = WWWReceivedBaseModel.GetInteger( masterDict, "args_08" );
		result.m_args_09 = WWWReceivedBaseModel.GetInteger( masterDict, "args_09" );
		result.m_eff_name = WWWReceivedBaseModel.GetString( masterDict, "eff_name" );
		
		return result;
	}
	#endregion method
}
