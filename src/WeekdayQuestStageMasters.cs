/*
 * Fills weekday quest stage records from the "weekday_quest_stage_masters" entry of a response
 * dictionary. The class adds no fields of its own: every value lands in fields inherited from
 * BaseStageMasters. ConvertToModel builds an array from a list, and ConvertToModelSingle builds
 * one object from a dictionary. Both read the same keys into the same fields, covering ids, the
 * name, panel use flags, audio and background ids, stamina and experience, a first clear reward,
 * three directive rewards, a completion reward, three tips candidates and a cancel flag.
 */
using System.Collections;

/// <summary>
/// weekday_quest_stage_masters
/// </summary>
public class WeekdayQuestStageMasters : BaseStageMasters {

	/// <summary>
	/// Initializes a new instance of the WeekdayQuestStageMasters class.
	/// </summary>
	public WeekdayQuestStageMasters()
	{
	}

	#region Method
	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static WeekdayQuestStageMasters[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "weekday_quest_stage_masters");
		// A null list returns null, while an empty list returns an empty array.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// Sized to the list count; the loop assigns a new object to every index.
		WeekdayQuestStageMasters[] data = new WeekdayQuestStageMasters[count];

		for (int i = 0; i < count; ++i)
		{
			// A non-dictionary element yields null here. The getters below still receive it and
			// the object is still created.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new WeekdayQuestStageMasters();
			// These assignments reach fields declared in BaseStageMasters. They compile only
			// because that type lets derived classes set them.
			data[i].m_id = WWWReceivedBaseModel.GetInteger(body, "id");
			// The payload key is the weekday-specific "weekday_quest_area_masters_id", but it is
			// stored in the general m_quest_area_masters_id field of the base type. Code reading
			// that base field therefore sees the weekday area id.
			data[i].m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_area_masters_id");
			data[i].m_stage_client_id = WWWReceivedBaseModel.GetInteger(body, "stage_client_id");
			// name is the only value read with GetString; every other key in this mapping goes
			// through GetInteger.
			data[i].m_name = WWWReceivedBaseModel.GetString(body, "name");
			data[i].m_stage_number = WWWReceivedBaseModel.GetInteger(body, "stage_number");
			data[i].m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(body, "enemy_unit_masters_id");
			data[i].m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger(body, "boss_enemy_icon");
			data[i].m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(body, "thumbnail_switch_flag");
			// The five panel use flags, numbered 01 to 05, each come from their own key. They are
			// independent integers, and none is combined with or checked against the others here.
			data[i].m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_01_use_flag");
			data[i].m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_02_use_flag");
			data[i].m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_03_use_flag");
			data[i].m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_04_use_flag");
			data[i].m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_05_use_flag");
			data[i].m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(body, "quest_unit_attribute_masters_id");
			data[i].m_background_client_id = WWWReceivedBaseModel.GetInteger(body, "background_client_id");
			data[i].m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger(body, "stage_bgm_client_id");
			data[i].m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger(body, "boss_bgm_client_id");
			// Stamina cost, experience and difficulty magnification are stored as integers exactly
			// as sent. No scaling is applied, so difficulty_magnification keeps whatever integer
			// form the payload uses.
			data[i].m_spend_stamina = WWWReceivedBaseModel.GetInteger(body, "spend_stamina");
			data[i].m_grant_experience_point = WWWReceivedBaseModel.GetInteger(body, "grant_experience_point");
			data[i].m_difficulty_magnification = WWWReceivedBaseModel.GetInteger(body, "difficulty_magnification");
			// Rewards are stored flat as a triple of category id, masters id and value. Field
			// names copy the keys, double underscores included.
			data[i].m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_clear__item_category_type_masters_id");
			data[i].m_first_clear__masters_id = WWWReceivedBaseModel.GetInteger(body, "first_clear__masters_id");
			data[i].m_first_clear_reward_value = WWWReceivedBaseModel.GetInteger(body, "first_clear_reward_value");
			// Each directive puts its directive masters id in front of the reward triple, giving
			// four fields per directive. The first, second and third directives all use this same
			// layout.
			data[i].m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__directive_masters_id");
			data[i].m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__item_category_type_masters_id");
			data[i].m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__masters_id");
			data[i].m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger(body, "first_directive_reward_value");
			data[i].m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__directive_masters_id");
			data[i].m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__item_category_type_masters_id");
			data[i].m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__masters_id");
			data[i].m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger(body, "second_directive_reward_value");
			data[i].m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__directive_masters_id");
			data[i].m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__item_category_type_masters_id");
			data[i].m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__masters_id");
			data[i].m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger(body, "third_directive_reward_value");
			// The completion reward uses the triple alone, with no directive id.
			data[i].m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "directive_complete__item_category_type_masters_id");
			data[i].m_directive_complete__masters_id = WWWReceivedBaseModel.GetInteger(body, "directive_complete__masters_id");
			data[i].m_directive_complete_reward_value = WWWReceivedBaseModel.GetInteger(body, "directive_complete_reward_value");
			// The three tips candidate numbers are held in separate fields. Nothing here chooses
			// among them.
			data[i].m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger(body, "first_candidate_tips_no");
			data[i].m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger(body, "second_candidate_tips_no");
			data[i].m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger(body, "third_candidate_tips_no");
			// Each field is independent, so the order of these assignments has no effect on the
			// result.
			data[i].m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, "cancel_flag");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static WeekdayQuestStageMasters ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "weekday_quest_stage_masters");
		// This reads the same key as a single dictionary and returns null when it is absent.
		// Otherwise the initializer below sets the same fields from the same keys as
		// ConvertToModel, including the weekday area key into m_quest_area_masters_id. A field
		// added to one method must be added to the other.
		if (body == null)
		{
			return null;
		}

		// インスタンスの作成
		return new WeekdayQuestStageMasters() {
			m_id = WWWReceivedBaseModel.GetInteger(body, "id"),
			m_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(body, "weekday_quest_area_masters_id"),
			m_stage_client_id = WWWReceivedBaseModel.GetInteger(body, "stage_client_id"),
			m_name = WWWReceivedBaseModel.GetString(body, "name"),
			m_stage_number = WWWReceivedBaseModel.GetInteger(body, "stage_number"),
			m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(body, "enemy_unit_masters_id"),
			m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger(body, "boss_enemy_icon"),
			m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(body, "thumbnail_switch_flag"),
			m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_01_use_flag"),
			m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_02_use_flag"),
			m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_03_use_flag"),
			m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_04_use_flag"),
			m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(body, "panel_type_masters_id_05_use_flag"),
			m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(body, "quest_unit_attribute_masters_id"),
			m_background_client_id = WWWReceivedBaseModel.GetInteger(body, "background_client_id"),
			m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger(body, "stage_bgm_client_id"),
			m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger(body, "boss_bgm_client_id"),
			m_spend_stamina = WWWReceivedBaseModel.GetInteger(body, "spend_stamina"),
			m_grant_experience_point = WWWReceivedBaseModel.GetInteger(body, "grant_experience_point"),
			m_difficulty_magnification = WWWReceivedBaseModel.GetInteger(body, "difficulty_magnification"),
			m_first_clear__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_clear__item_category_type_masters_id"),
			m_first_clear__masters_id = WWWReceivedBaseModel.GetInteger(body, "first_clear__masters_id"),
			m_first_clear_reward_value = WWWReceivedBaseModel.GetInteger(body, "first_clear_reward_value"),
			m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__directive_masters_id"),
			m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__item_category_type_masters_id"),
			m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger(body, "first_directive__masters_id"),
			m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger(body, "first_directive_reward_value"),
			m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__directive_masters_id"),
			m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__item_category_type_masters_id"),
			m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger(body, "second_directive__masters_id"),
			m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger(body, "second_directive_reward_value"),
			m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__directive_masters_id"),
			m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__item_category_type_masters_id"),
			m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger(body, "third_directive__masters_id"),
			m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger(body, "third_directive_reward_value"),
			m_directive_complete__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(body, "directive_complete__item_category_type_masters_id"),
			m_directive_complete__masters_id = WWWReceivedBaseModel.GetInteger(body, "directive_complete__masters_id"),
			m_directive_complete_reward_value = WWWReceivedBaseModel.GetInteger(body, "directive_complete_reward_value"),
			m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger(body, "first_candidate_tips_no"),
			m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger(body, "second_candidate_tips_no"),
			m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger(body, "third_candidate_tips_no"),
			m_cancel_flag = WWWReceivedBaseModel.GetInteger(body, "cancel_flag")
		} ;
	}
	#endregion
}
