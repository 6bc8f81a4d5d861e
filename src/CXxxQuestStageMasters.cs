/*
 * Maps the "xxx_quest_stage_masters" entry into read-only stage records. Each record holds 32
 * scalar values, read from keys named like their fields, plus the stage's waves. ConvertToModel
 * expects a list and builds one record per element in list order; ConvertToModelSingle expects a
 * single dictionary under the same key. Both fill the same 33 fields from the same keys in the
 * same order, so a field added to one path must be added to the other. Waves come from each
 * stage's own dictionary through CXxxQuestWaveMasters.ConvertToModel, and CXxxQuestAreaMaster
 * calls this class the same way for its stages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CXxxQuestStageMasters
{
    /// <summary>
    /// Read from "id" in this stage's own dictionary; nothing here checks that ids are unique
    /// across stages.
    /// </summary>
    private int m_id;
    public int Id
    {
        get
        {
            return this.m_id;
        }
    }

    /// <summary>
    /// The one string field among the scalars; read with GetString and stored as received.
    /// </summary>
    private string m_name;
    public string Name
    {
        get
        {
            return this.m_name;
        }
    }

    /// <summary>
    /// Read from "stage_number" separately from "id", so the two can differ; nothing here ties one
    /// to the other or checks the order of stages.
    /// </summary>
    private int m_stage_number;
    public int StageNumber
    {
        get
        {
            return this.m_stage_number;
        }
    }

    /// <summary>
    /// Held as a number only; this class never resolves it, so an unknown id passes through
    /// unnoticed.
    /// </summary>
    private int m_enemy_unit_masters_id;
    public int EnemyUnitMastersId
    {
        get
        {
            return this.m_enemy_unit_masters_id;
        }
    }

    /// <summary>
    /// Held as an integer, not as an asset; any lookup from it happens outside this class.
    /// </summary>
    private int m_boss_enemy_icon;
    public int BossEnemyIcon
    {
        get
        {
            return this.m_boss_enemy_icon;
        }
    }

    /// <summary>
    /// Kept as the received integer rather than a bool, so callers compare it numerically; the five
    /// panel flags that follow are stored the same way.
    /// </summary>
    private int m_thumbnail_switch_flag;
    public int ThumbnailSwitchFlag
    {
        get
        {
            return this.m_thumbnail_switch_flag;
        }
    }

    /// <summary>
    /// First of five numbered flags, 01 through 05, each read from its own key. They are separate
    /// fields rather than an array, so a sixth flag needs a new field, property and read line in
    /// both converters.
    /// </summary>
    private int m_panel_type_masters_id_01_use_flag;
    public int PanelTypeMastersId01UseFlag
    {
        get
        {
            return this.m_panel_type_masters_id_01_use_flag;
        }
    }

    private int m_panel_type_masters_id_02_use_flag;
    public int PanelTypeMastersId02UseFlag
    {
        get
        {
            return this.m_panel_type_masters_id_02_use_flag;
        }
    }

    private int m_panel_type_masters_id_03_use_flag;
    public int PanelTypeMastersId03UseFlag
    {
        get
        {
            return this.m_panel_type_masters_id_03_use_flag;
        }
    }

    private int m_panel_type_masters_id_04_use_flag;
    public int PanelTypeMastersId04UseFlag
    {
        get
        {
            return this.m_panel_type_masters_id_04_use_flag;
        }
    }

    private int m_panel_type_masters_id_05_use_flag;
    public int PanelTypeMastersId05UseFlag
    {
        get
        {
            return this.m_panel_type_masters_id_05_use_flag;
        }
    }

    /// <summary>
    /// Another masters id kept as a raw integer; no lookup happens when the stage is built.
    /// </summary>
    private int m_quest_unit_attribute_masters_id;
    public int QuestUnitAttributeMastersId
    {
        get
        {
            return this.m_quest_unit_attribute_masters_id;
        }
    }

    /// <summary>
    /// This id and the two BGM client ids are integer identifiers read as they arrive; this class
    /// resolves none of them.
    /// </summary>
    private int m_background_client_id;
    public int BackgroundClientId
    {
        get
        {
            return this.m_background_client_id;
        }
    }

    private int m_stage_bgm_client_id;
    public int StageBgmClientId
    {
        get
        {
            return this.m_stage_bgm_client_id;
        }
    }

    private int m_boss_bgm_client_id;
    public int BossBgmClientId
    {
        get
        {
            return this.m_boss_bgm_client_id;
        }
    }

    /// <summary>
    /// Read as an integer and not range-checked here; a negative or zero value is stored unchanged.
    /// </summary>
    private int m_spend_stamina;
    public int SpendStamina
    {
        get
        {
            return this.m_spend_stamina;
        }
    }

    /// <summary>
    /// The only float field, read through GetFloat instead of GetInteger; changing its key or type
    /// means changing both converters.
    /// </summary>
    private float m_difficulty_magnification;
    public float DifficultyMagnification
    {
        get
        {
            return this.m_difficulty_magnification;
        }
    }

    /// <summary>
    /// First of three directive groups with the same four-part shape: a directive masters id, an
    /// item category type masters id, a masters id and a reward value. The keys use a double
    /// underscore, as in "first_directive__directive_masters_id", and must match the received data
    /// exactly. The reward value key has a single underscore.
    /// </summary>
    private int m_first_directive__directive_masters_id;
    public int FirstDirectiveDirectiveMastersId
    {
        get
        {
            return this.m_first_directive__directive_masters_id;
        }
    }

    private int m_first_directive__item_category_type_masters_id;
    public int FirstDirectiveItemCategoryTypeMastersId
    {
        get
        {
            return this.m_first_directive__item_category_type_masters_id;
        }
    }

    /// <summary>
    /// Though its key looks like the one above, this is a separate value from the directive masters
    /// id; each comes from its own key.
    /// </summary>
    private int m_first_directive__masters_id;
    public int FirstDirectiveMastersId
    {
        get
        {
            return this.m_first_directive__masters_id;
        }
    }

    /// <summary>
    /// Plain integer amount with no bound applied here.
    /// </summary>
    private int m_first_directive_reward_value;
    public int FirstDirectiveRewardValue
    {
        get
        {
            return this.m_first_directive_reward_value;
        }
    }

    /// <summary>
    /// The second group mirrors the first field for field, with keys prefixed "second_directive".
    /// </summary>
    private int m_second_directive__directive_masters_id;
    public int SecondDirectiveDirectiveMastersId
    {
        get
        {
            return this.m_second_directive__directive_masters_id;
        }
    }

    private int m_second_directive__item_category_type_masters_id;
    public int SecondDirectiveItemCategoryTypeMastersId
    {
        get
        {
            return this.m_second_directive__item_category_type_masters_id;
        }
    }

    private int m_second_directive__masters_id;
    public int SecondDirectiveMastersId
    {
        get
        {
            return this.m_second_directive__masters_id;
        }
    }

    private int m_second_directive_reward_value;
    public int SecondDirectiveRewardValue
    {
        get
        {
            return this.m_second_directive_reward_value;
        }
    }

    /// <summary>
    /// Third group, with keys prefixed "third_directive"; all three groups are read one after
    /// another in both converters.
    /// </summary>
    private int m_third_directive__directive_masters_id;
    public int ThirdDirectiveDirectiveMastersId
    {
        get
        {
            return this.m_third_directive__directive_masters_id;
        }
    }

    private int m_third_directive__item_category_type_masters_id;
    public int ThirdDirectiveItemCategoryTypeMastersId
    {
        get
        {
            return this.m_third_directive__item_category_type_masters_id;
        }
    }

    private int m_third_directive__masters_id;
    public int ThirdDirectiveMastersId
    {
        get
        {
            return this.m_third_directive__masters_id;
        }
    }

    private int m_third_directive_reward_value;
    public int ThirdDirectiveRewardValue
    {
        get
        {
            return this.m_third_directive_reward_value;
        }
    }

    /// <summary>
    /// Three tip numbers are held side by side; nothing here picks between them, so any choice
    /// among the candidates is left to callers.
    /// </summary>
    private int m_first_candidate_tips_no;
    public int FirstCandidateTipsNo
    {
        get
        {
            return this.m_first_candidate_tips_no;
        }
    }

    private int m_second_candidate_tips_no;
    public int SecondCandidateTipsNo
    {
        get
        {
            return this.m_second_candidate_tips_no;
        }
    }

    private int m_third_candidate_tips_no;
    public int ThirdCandidateTipsNo
    {
        get
        {
            return this.m_third_candidate_tips_no;
        }
    }

    /// <summary>
    /// Filled from a "xxx_quest_wave_masters" list inside the stage's own dictionary; null when
    /// GetList returns null there, empty when that list is empty.
    /// </summary>
    private CXxxQuestWaveMasters[] m_xxx_quest_wave_masters;
    public CXxxQuestWaveMasters[] XxxQuestWaveMasters
    {
        get
        {
            return this.m_xxx_quest_wave_masters;
        }
    }

    public static CXxxQuestStageMasters[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "xxx_quest_stage_masters");
        
              // Null from GetList returns null, not an empty array; CXxxQuestAreaMaster stores
              // that null as the area's stage list.
              if (values == null)
              {
                  return null;
              }
              // The count is read once and the array is sized to it, so every element gets exactly
              // one slot, including elements that are not dictionaries.
              int length = values.Count;
              CXxxQuestStageMasters[] models = new CXxxQuestStageMasters[length];
              for (int i = 0; i < length; i++)
              {
                  // A non-dictionary element becomes null and is still passed to every getter and
                  // to the wave converter, so each list slot gets a model.
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CXxxQuestStageMasters model = new CXxxQuestStageMasters();
                  // The reads below follow field declaration order. Keeping the same order in
                  // ConvertToModelSingle makes the two paths easy to compare when a field changes.
                  model.m_id = WWWReceivedBaseModel.GetInteger(presentationModel, "id");
                  model.m_name = WWWReceivedBaseModel.GetString(presentationModel, "name");
                  model.m_stage_number = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_number");
                  model.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "enemy_unit_masters_id");
                  model.m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger(presentationModel, "boss_enemy_icon");
                  model.m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "thumbnail_switch_flag");
                  // Flags 01 to 05 are read one per line; their keys differ only in the two-digit
                  // number.
                  model.m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_01_use_flag");
                  model.m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_02_use_flag");
                  model.m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_03_use_flag");
                  model.m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_04_use_flag");
                  model.m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_05_use_flag");
                  model.m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_unit_attribute_masters_id");
                  model.m_background_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "background_client_id");
                  model.m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_bgm_client_id");
                  model.m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "boss_bgm_client_id");
                  model.m_spend_stamina = WWWReceivedBaseModel.GetInteger(presentationModel, "spend_stamina");
                  // The sole GetFloat read; every other scalar key goes through GetInteger or, for
                  // "name", GetString.
                  model.m_difficulty_magnification = WWWReceivedBaseModel.GetFloat(presentationModel, "difficulty_magnification");
                  // Twelve reads follow, four per directive group, in first, second, third order.
                  model.m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive__directive_masters_id");
                  model.m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive__item_category_type_masters_id");
                  model.m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive__masters_id");
                  model.m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive_reward_value");
                  model.m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive__directive_masters_id");
                  model.m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive__item_category_type_masters_id");
                  model.m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive__masters_id");
                  model.m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive_reward_value");
                  model.m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive__directive_masters_id");
                  model.m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive__item_category_type_masters_id");
                  model.m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive__masters_id");
                  model.m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive_reward_value");
                  // Tip numbers for the three candidates, read as integers with no check that they
                  // are set.
                  model.m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger(presentationModel, "first_candidate_tips_no");
                  model.m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger(presentationModel, "second_candidate_tips_no");
                  model.m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger(presentationModel, "third_candidate_tips_no");
                  // Passes the stage's own dictionary, so waves are looked up inside this stage.
                  // Each call builds a new array, so each stage gets its own wave array.
                  model.m_xxx_quest_wave_masters = CXxxQuestWaveMasters.ConvertToModel(presentationModel);
                  models[i] = model;
              }
              return models;
          }
        
          /// <summary>
          /// Single-record counterpart for input where the key holds one dictionary instead of a
          /// list.
          /// </summary>
          public static CXxxQuestStageMasters ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "xxx_quest_stage_masters");
              
              // Null when GetDictionary finds none; otherwise exactly one record is built.
              if (presentationModel == null)
              {
                  return null;
              }
              CXxxQuestStageMasters model = new CXxxQuestStageMasters();
              // Same 33 assignments, keys and order as the list loop; a difference between the two
              // would make the same data produce different models depending on its shape.
              model.m_id = WWWReceivedBaseModel.GetInteger(presentationModel, "id");
              model.m_name = WWWReceivedBaseModel.GetString(presentationModel, "name");
              model.m_stage_number = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_number");
              model.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "enemy_unit_masters_id");
              model.m_boss_enemy_icon = WWWReceivedBaseModel.GetInteger(presentationModel, "boss_enemy_icon");
              model.m_thumbnail_switch_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "thumbnail_switch_flag");
              model.m_panel_type_masters_id_01_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_01_use_flag");
              model.m_panel_type_masters_id_02_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_02_use_flag");
              model.m_panel_type_masters_id_03_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_03_use_flag");
              model.m_panel_type_masters_id_04_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_04_use_flag");
              // The panel flags keep the same 01 to 05 order here as in the list loop.
              model.m_panel_type_masters_id_05_use_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "panel_type_masters_id_05_use_flag");
              model.m_quest_unit_attribute_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_unit_attribute_masters_id");
              model.m_background_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "background_client_id");
              model.m_stage_bgm_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_bgm_client_id");
              model.m_boss_bgm_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "boss_bgm_client_id");
              model.m_spend_stamina = WWWReceivedBaseModel.GetInteger(presentationModel, "spend_stamina");
              // GetFloat again for the one float field.
              model.m_difficulty_magnification = WWWReceivedBaseModel.GetFloat(presentationModel, "difficulty_magnification");
              model.m_first_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive__directive_masters_id");
              model.m_first_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive__item_category_type_masters_id");
              model.m_first_directive__masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive__masters_id");
              model.m_first_directive_reward_value = WWWReceivedBaseModel.GetInteger(presentationModel, "first_directive_reward_value");
              model.m_second_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive__directive_masters_id");
              model.m_second_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive__item_category_type_masters_id");
              model.m_second_directive__masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive__masters_id");
              model.m_second_directive_reward_value = WWWReceivedBaseModel.GetInteger(presentationModel, "second_directive_reward_value");
              model.m_third_directive__directive_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive__directive_masters_id");
              model.m_third_directive__item_category_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive__item_category_type_masters_id");
              model.m_third_directive__masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive__masters_id");
              model.m_third_directive_reward_value = WWWReceivedBaseModel.GetInteger(presentationModel, "third_directive_reward_value");
              model.m_first_candidate_tips_no = WWWReceivedBaseModel.GetInteger(presentationModel, "first_candidate_tips_no");
              model.m_second_candidate_tips_no = WWWReceivedBaseModel.GetInteger(presentationModel, "second_candidate_tips_no");
              model.m_third_candidate_tips_no = WWWReceivedBaseModel.GetInteger(presentationModel, "third_candidate_tips_no");
              // Waves nest the same way as in the list path.
              model.m_xxx_quest_wave_masters = CXxxQuestWaveMasters.ConvertToModel(presentationModel);
              return model;
          }
}
