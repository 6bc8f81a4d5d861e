/*
 * Builds WeekdayQuestWaveMasters objects, which implement IMasters, from the
 * "weekday_quest_wave_masters" entry of a response dictionary. Each object links to a stage
 * through a stage masters id. It also carries a progress number, a command type, a wave index, a
 * quest event masters id, a cancel flag and a description. ConvertToModel converts a list and
 * ConvertToModelSingle converts one dictionary under the same key. The fields are set only in
 * those two methods and read through getters.
 */
using System.Collections;

/// <summary>
/// weekday_quest_wave_masters
/// </summary>
public class WeekdayQuestWaveMasters : IMasters
{
	/// <summary>
	/// id
	/// </summary>
	private int m_id;
	/// <summary>
	/// weekday_quest_stage_masters_id
	/// </summary>
	private int m_weekday_quest_stage_masters_id;
	/// <summary>
	/// progress_number
	/// </summary>
	private int m_progress_number;
	/// <summary>
	/// command_type
	/// </summary>
	private int m_command_type;
	/// <summary>
	/// wave_index
	/// </summary>
	private int m_wave_index;
	/// <summary>
	/// quest_event_masters_id
	/// </summary>
	private string m_quest_event_masters_id;
	/// <summary>
	/// cancel_flag
	/// </summary>
	private int m_cancel_flag;
	/// <summary>
	/// description
	/// </summary>
	private string m_description;

	/// <summary>
	/// Initializes a new instance of the WeekdayQuestWaveMasters class.
	/// </summary>
	public WeekdayQuestWaveMasters()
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
	/// weekday_quest_stage_masters_id
	/// </summary>
	public int WeekdayQuestStageMastersId
	{
		get { return this.m_weekday_quest_stage_masters_id; }
	}

	/// <summary>
	/// progress_number
	/// </summary>
	public int ProgressNumber
	{
		get { return this.m_progress_number; }
	}

	/// <summary>
	/// command_type
	/// </summary>
	public int CommandType
	{
		get { return this.m_command_type; }
	}

	/// <summary>
	/// wave_index
	/// </summary>
	public int WaveIndex
	{
		get { return this.m_wave_index; }
	}

	/// <summary>
	/// quest_event_masters_id
	/// </summary>
	public string QuestEventMastersId
	{
		get { return this.m_quest_event_masters_id; }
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
	public static WeekdayQuestWaveMasters[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "weekday_quest_wave_masters");
		// A null list returns null rather than an empty array. An empty list gives a zero-length
		// array.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// Sized from the list count. Each index gets a new object in the loop, so the array has no
		// null slots.
		WeekdayQuestWaveMasters[] data = new WeekdayQuestWaveMasters[count];

		for (int i = 0; i < count; ++i)
		{
			// Elements that are not dictionaries become null and are still passed to every getter
			// below.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new WeekdayQuestWaveMasters();
			data[i].m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			// This id ties the wave to a stage record. It is copied as an integer, with no check
			// that such a stage exists.
			data[i].m_weekday_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_stage_masters_id");
			data[i].m_progress_number = WWWReceivedBaseModel.GetInteger(body, "progress_number");
			data[i].m_command_type = WWWReceivedBaseModel.GetInteger(body, "command_type");
			// progress_number and wave_index are stored separately as sent. Neither is computed
			// from the other or from the element's position in the list.
			data[i].m_wave_index = WWWReceivedBaseModel.GetInteger(body, "wave_index");
			// Unlike the other ids, quest_event_masters_id is read with GetString and kept as
			// text, so callers get a string, not a number.
			data[i].m_quest_event_masters_id = WWWReceivedBaseModel.GetString(body, "quest_event_masters_id");
			// cancel_flag stays a raw integer with no interpretation in this class.
			data[i].m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, "cancel_flag");
			data[i].m_description = WWWReceivedBaseModel.GetString(body, "description");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static WeekdayQuestWaveMasters ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "weekday_quest_wave_masters");
		if (body == null)
		{
			return null;
		}


		// This sets the same eight fields from the same keys and getters as the loop, with
		// quest_event_masters_id again as a string. Keep both methods in step when fields change.
		return new WeekdayQuestWaveMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(body, "id"),
			m_weekday_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_stage_masters_id"),
			m_progress_number = WWWReceivedBaseModel.GetInteger(body, "progress_number"),
			m_command_type = WWWReceivedBaseModel.GetInteger(body, "command_type"),
			m_wave_index = WWWReceivedBaseModel.GetInteger(body, "wave_index"),
			m_quest_event_masters_id = WWWReceivedBaseModel.GetString(body, "quest_event_masters_id"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, "cancel_flag"),
			m_description = WWWReceivedBaseModel.GetString(body, "description")
		} ;
	}
	#endregion
}
