/*
 * Maps the "weekday_quest_stage_masters" entry into read-only stage records with a client id, a
 * name and a stage number. ConvertToModel takes a list and builds one record per element in list
 * order. ConvertToModelSingle takes one dictionary under the same key. Both read the same three
 * keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CWeekdayQuestStageMasters
{
    private int m_stage_client_id;
    public int StageClientId
    {
        get
        {
            return this.m_stage_client_id;
        }
    }

    private string m_name;
    public string Name
    {
        get
        {
            return this.m_name;
        }
    }

    private int m_stage_number;
    public int StageNumber
    {
        get
        {
            return this.m_stage_number;
        }
    }

    public static CWeekdayQuestStageMasters[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "weekday_quest_stage_masters");
        
              // Null from GetList yields null, not an empty array, so callers must check before
              // iterating; an empty list yields a zero-length array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CWeekdayQuestStageMasters[] models = new CWeekdayQuestStageMasters[length];
              for (int i = 0; i < length; i++)
              {
                  // A non-dictionary element becomes null and is passed to the getters unchanged,
                  // so the array has one model per list element.
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CWeekdayQuestStageMasters model = new CWeekdayQuestStageMasters();
                  model.m_stage_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_client_id");
                  model.m_name = WWWReceivedBaseModel.GetString(presentationModel, "name");
                  model.m_stage_number = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_number");
                  models[i] = model;
              }
              return models;
          }
        
          public static CWeekdayQuestStageMasters ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "weekday_quest_stage_masters");
              
              // Returns null when no dictionary is found; otherwise one record is built from the
              // same keys as the list path.
              if (presentationModel == null)
              {
                  return null;
              }
              CWeekdayQuestStageMasters model = new CWeekdayQuestStageMasters();
              model.m_stage_client_id = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_client_id");
              model.m_name = WWWReceivedBaseModel.GetString(presentationModel, "name");
              model.m_stage_number = WWWReceivedBaseModel.GetInteger(presentationModel, "stage_number");
              return model;
          }
}
