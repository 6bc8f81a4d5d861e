/*
 * Holds six named integer directive settings, lets callers overwrite each one, and serializes the
 * current set as a JSON object of string values. The constructor stores the defaults. Initialize
 * copies them into the working list. The setters write into that list by enum position, and
 * GetJson reads it. The working list starts empty, so Initialize must run first: before it, a
 * setter throws ArgumentOutOfRangeException and GetJson yields an empty object.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// 指令書情報管理
/// </summary>
public class DirectiveInfoManager
{
	public DirectiveInfoManager()
	{
		// The order of these entries must match DICT_INDEX, because the setters address the list
		// by enum position rather than by key.
		List<ValuePair> def_dict = new List<ValuePair>();
		def_dict.Add(new ValuePair("no_continue", 1));
		def_dict.Add(new ValuePair("max_combo", 0));
		def_dict.Add(new ValuePair("every_combo", 0));
		def_dict.Add(new ValuePair("no_active_skill", 1));
		def_dict.Add(new ValuePair("no_fever_mode", 1));
		def_dict.Add(new ValuePair("clear_flag", 0));
		m_default_dict = def_dict;
		m_dict = new List<ValuePair>();
	}

	public void Initialize()
	{
		// Fresh ValuePair copies are made so that setter calls change only the working list and
		// never the defaults, which lets a later Initialize restore them.
		m_dict.Clear();
		foreach(ValuePair d in m_default_dict)
		{
			m_dict.Add(new ValuePair(d.Key, d.Value));
		}
	}

	/// <summary>
	/// コンティニュー
	/// </summary>
	/// <param name="_no_continue">0：有効　1：無効</param>
	public void SetNoContinue(int _no_continue)
	{
		m_dict[(int)DICT_INDEX.NO_CONTINUE].Value = _no_continue;
	}

	/// <summary>
	/// 収穫数(コンボ数に応じて収穫数上昇)
	/// </summary>
	/// <param name="_max_combo">再大値</param>
	public void SetMaxCombo(int _max_combo)
	{
		m_dict[(int)DICT_INDEX.MAX_COMBO].Value = _max_combo;
	}

	/// <summary>
	/// 収穫数(コンボ数毎)
	/// </summary>
	/// <param name="_every_combo">1回あたりの上昇数</param>
	public void SetEveryCombo(int _every_combo)
	{
		m_dict[(int)DICT_INDEX.EVERY_COMBO].Value = _every_combo;
	}

	/// <summary>
	/// フレンドスキル
	/// </summary>
	/// <param name="_no_active_skill">0：有効　1：無効</param>
	public void SetNoActiveSkill(int _no_active_skill)
	{
		m_dict[(int)DICT_INDEX.NO_ACTIVE_SKILL].Value = _no_active_skill;
	}

	/// <summary>
	/// フィーバーモード
	/// </summary>
	/// <param name="_no_fever_mode">0：有効　1：無効</param>
	public void SetNoFeverMode(int _no_fever_mode)
	{
		m_dict[(int)DICT_INDEX.NO_FEVER_SKILL].Value = _no_fever_mode;
	}

	/// <summary>
	/// 達成フラグ
	/// </summary>
	/// <param name="_clear_flag">規定値の達成状態。0：未達成、1：達成済み</param>
	public void SetClearFlag(int _clear_flag)
	{
		m_dict[(int)DICT_INDEX.CLEAR_FLAG].Value = _clear_flag;
	}

	public string GetJson()
	{
		Dictionary<string, string> dir_dict = new Dictionary<string, string>();

		foreach(ValuePair d in m_dict)
		{
			// Values are stored as strings, so after Initialize the output holds pairs such as
			// "no_continue":"1" and "max_combo":"0"; the keys are distinct, so Add does not throw.
			dir_dict.Add(d.Key, d.Value.ToString() );
		}

		string json = Json.Serialize(dir_dict);

		return json;
	}

	/// <summary>
	/// A class rather than a struct, so m_dict[i].Value = x updates the element held in the list in
	/// place.
	/// </summary>
	private class ValuePair
	{
		public ValuePair(string _key, int _value)
		{
			Key = _key;
			Value = _value;
		}
		public string Key { get; set; }
		public int Value { get; set; }
	}

	private List<ValuePair> m_default_dict;
	private List<ValuePair> m_dict;

	private enum DICT_INDEX
	{
		NO_CONTINUE,
		MAX_COMBO,
		EVERY_COMBO,
		NO_ACTIVE_SKILL,
		NO_FEVER_SKILL,
		CLEAR_FLAG
	}

}
