/*
 * Maps the "user_weekday_quest_open_limit_managers" entry of a received dictionary into read-only
 * records holding a week number and a limit time. ConvertToModel reads that entry as a list of
 * dictionaries and builds one record per element. ConvertToModelSingle reads the same key as one
 * dictionary. Both fill the two fields from the same keys, so a new field must be added to both.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CUserWeekdayQuestOpenLimitManagers
{
    private int m_week_no;
    public int WeekNo
    {
        get
        {
            return this.m_week_no;
        }
    }

    private System.DateTime m_limit_datetime;
    public System.DateTime LimitDatetime
    {
        get
        {
            return this.m_limit_datetime;
        }
    }

    public static CUserWeekdayQuestOpenLimitManagers[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "user_weekday_quest_open_limit_managers");
        
              // When GetList returns null the result is null rather than an empty array, so
              // callers must check; an empty list gives a zero-length array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CUserWeekdayQuestOpenLimitManagers[] models = new CUserWeekdayQuestOpenLimitManagers[length];
              for (int i = 0; i < length; i++)
              {
                  // An element that is not a dictionary becomes null here and is still handed to
                  // the getters, so one model is built for every list element.
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CUserWeekdayQuestOpenLimitManagers model = new CUserWeekdayQuestOpenLimitManagers();
                  model.m_week_no = WWWReceivedBaseModel.GetInteger(presentationModel, "week_no");
                  model.m_limit_datetime = WWWReceivedBaseModel.GetDateTime(presentationModel, "limit_datetime");
                  models[i] = model;
              }
              return models;
          }
        
          public static CUserWeekdayQuestOpenLimitManagers ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "user_weekday_quest_open_limit_managers");
              
              if (presentationModel == null)
              {
                  return null;
              }
              CUserWeekdayQuestOpenLimitManagers model = new CUserWeekdayQuestOpenLimitManagers();
              model.m_week_no = WWWReceivedBaseModel.GetInteger(presentationModel, "week_no");
              model.m_limit_datetime = WWWReceivedBaseModel.GetDateTime(presentationModel, "limit_datetime");
              return model;
          }
}
