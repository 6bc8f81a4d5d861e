/*
 * Maps the "user_xxx_quest_progresses" entry into read-only progress records. Each record holds a
 * stage information string, quest type and world masters ids, a world clear flag, and the latest
 * cleared main quest area number and stage masters id. ConvertToModel expects a list of
 * dictionaries and returns one record per element, in order. ConvertToModelSingle expects a single
 * dictionary under the same key. Both read the same six keys, so a field must be added to both
 * paths.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CUserXxxQuestProgresses
{
    /// <summary>
    /// Raw string, not split into values here.
    /// </summary>
    private string m_stage_information_ssv;
    public string StageInformationSsv
    {
        get
        {
            return this.m_stage_information_ssv;
        }
    }

    private int m_quest_type_masters_id;
    public int QuestTypeMastersId
    {
        get
        {
            return this.m_quest_type_masters_id;
        }
    }

    private int m_quest_world_masters_id;
    public int QuestWorldMastersId
    {
        get
        {
            return this.m_quest_world_masters_id;
        }
    }

    /// <summary>
    /// Stored as the integer that was received; no conversion to bool is done here, so callers
    /// compare against the numeric value.
    /// </summary>
    private int m_world_clear_flag;
    public int WorldClearFlag
    {
        get
        {
            return this.m_world_clear_flag;
        }
    }

    /// <summary>
    /// Filled from the key of the same name; it holds an area number, while the next field holds a
    /// stage masters id.
    /// </summary>
    private int lastest_clear_main_quest_area_masters_area_number;
    public int LastestClearMainQuestAreaMastersAreaNumber
    {
        get
        {
            return this.lastest_clear_main_quest_area_masters_area_number;
        }
    }

    private int lastest_clear_main_quest_stage_masters_id;
    public int LastestClearMainQuestStageMastersId
    {
        get
        {
            return this.lastest_clear_main_quest_stage_masters_id;
        }
    }

    public static CUserXxxQuestProgresses[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "user_xxx_quest_progresses");
        
              // A null list gives a null result, not an empty array; an empty list gives a
              // zero-length array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CUserXxxQuestProgresses[] models = new CUserXxxQuestProgresses[length];
              for (int i = 0; i < length; i++)
              {
                  // A non-dictionary element becomes null and is still passed to the getters, so
                  // every list slot gets a model.
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CUserXxxQuestProgresses model = new CUserXxxQuestProgresses();
                  model.m_stage_information_ssv = WWWReceivedBaseModel.GetString(presentationModel, "stage_information_ssv");
                  model.m_quest_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_type_masters_id");
                  model.m_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_world_masters_id");
                  model.m_world_clear_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "world_clear_flag");
                  model.lastest_clear_main_quest_area_masters_area_number = WWWReceivedBaseModel.GetInteger(presentationModel, "lastest_clear_main_quest_area_masters_area_number");
                  model.lastest_clear_main_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "lastest_clear_main_quest_stage_masters_id");
                  models[i] = model;
              }
              return models;
          }
        
          public static CUserXxxQuestProgresses ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "user_xxx_quest_progresses");
              
              // No dictionary under the key means null; otherwise exactly one record is built from
              // the same six keys as the list path.
              if (presentationModel == null)
              {
                  return null;
              }
              CUserXxxQuestProgresses model = new CUserXxxQuestProgresses();
              model.m_stage_information_ssv = WWWReceivedBaseModel.GetString(presentationModel, "stage_information_ssv");
              model.m_quest_type_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_type_masters_id");
              model.m_quest_world_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_world_masters_id");
              model.m_world_clear_flag = WWWReceivedBaseModel.GetInteger(presentationModel, "world_clear_flag");
              model.lastest_clear_main_quest_area_masters_area_number = WWWReceivedBaseModel.GetInteger(presentationModel, "lastest_clear_main_quest_area_masters_area_number");
              model.lastest_clear_main_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "lastest_clear_main_quest_stage_masters_id");
              return model;
          }
}
