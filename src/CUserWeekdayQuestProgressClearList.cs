/*
 * Maps the "user_weekday_quest_progress_clear_list" entry into read-only records of an area
 * masters id, a latest-cleared stage masters id and a stage information string. ConvertToModel
 * expects a list and builds one record per element in list order. ConvertToModelSingle expects one
 * dictionary under the same key. Both must read the same three keys to stay consistent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CUserWeekdayQuestProgressClearList
{
    private int m_weekday_quest_area_masters_id;
    public int WeekdayQuestAreaMastersId
    {
        get
        {
            return this.m_weekday_quest_area_masters_id;
        }
    }

    /// <summary>
    /// The key read into this field keeps its double underscore,
    /// "lastest_clear__weekly_quest_stage_masters_id", and must match the received data exactly
    /// when either converter is edited.
    /// </summary>
    private int m_lastest_clear__weekly_quest_stage_masters_id;
    public int LastestClearWeeklyQuestStageMastersId
    {
        get
        {
            return this.m_lastest_clear__weekly_quest_stage_masters_id;
        }
    }

    /// <summary>
    /// Kept as the raw string; unlike the parser in CUserUnitsSSV, nothing here splits it into
    /// values.
    /// </summary>
    private string m_stage_information_ssv;
    public string StageInformationSsv
    {
        get
        {
            return this.m_stage_information_ssv;
        }
    }

    public static CUserWeekdayQuestProgressClearList[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "user_weekday_quest_progress_clear_list");
        
              // Null from GetList passes through as null, not as an empty array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CUserWeekdayQuestProgressClearList[] models = new CUserWeekdayQuestProgressClearList[length];
              for (int i = 0; i < length; i++)
              {
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CUserWeekdayQuestProgressClearList model = new CUserWeekdayQuestProgressClearList();
                  model.m_weekday_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "weekday_quest_area_masters_id");
                  model.m_lastest_clear__weekly_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "lastest_clear__weekly_quest_stage_masters_id");
                  model.m_stage_information_ssv = WWWReceivedBaseModel.GetString(presentationModel, "stage_information_ssv");
                  models[i] = model;
              }
              return models;
          }
        
          public static CUserWeekdayQuestProgressClearList ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "user_weekday_quest_progress_clear_list");
              
              // The single form returns null when the key gives no dictionary, and otherwise
              // always builds exactly one record.
              if (presentationModel == null)
              {
                  return null;
              }
              CUserWeekdayQuestProgressClearList model = new CUserWeekdayQuestProgressClearList();
              model.m_weekday_quest_area_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "weekday_quest_area_masters_id");
              model.m_lastest_clear__weekly_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "lastest_clear__weekly_quest_stage_masters_id");
              model.m_stage_information_ssv = WWWReceivedBaseModel.GetString(presentationModel, "stage_information_ssv");
              return model;
          }
}
