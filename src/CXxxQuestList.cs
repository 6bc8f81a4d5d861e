/*
 * Maps the "xxx_quest_list" entry into records that pair a stage masters id with a quest type.
 * ConvertToModel reads a list and builds one record per element in list order.
 * ConvertToModelSingle reads one dictionary under the same key. Both read the same two keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CXxxQuestList
{
    private int m_xxx_quest_stage_masters_id;
    public int XxxQuestStageMastersId
    {
        get
        {
            return this.m_xxx_quest_stage_masters_id;
        }
    }

    private int m_quest_type;
    public int QuestType
    {
        get
        {
            return this.m_quest_type;
        }
    }

    public static CXxxQuestList[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "xxx_quest_list");
        
              // A null list gives null, not an empty array; an empty list gives a zero-length
              // array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CXxxQuestList[] models = new CXxxQuestList[length];
              for (int i = 0; i < length; i++)
              {
                  // A non-dictionary element becomes null and is still handed to the getters, so
                  // each list slot gets a model.
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CXxxQuestList model = new CXxxQuestList();
                  model.m_xxx_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "xxx_quest_stage_masters_id");
                  model.m_quest_type = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_type");
                  models[i] = model;
              }
              return models;
          }
        
          public static CXxxQuestList ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "xxx_quest_list");
              
              // Null when the key gives no dictionary; otherwise exactly one record.
              if (presentationModel == null)
              {
                  return null;
              }
              CXxxQuestList model = new CXxxQuestList();
              model.m_xxx_quest_stage_masters_id = WWWReceivedBaseModel.GetInteger(presentationModel, "xxx_quest_stage_masters_id");
              model.m_quest_type = WWWReceivedBaseModel.GetInteger(presentationModel, "quest_type");
              return model;
          }
}
