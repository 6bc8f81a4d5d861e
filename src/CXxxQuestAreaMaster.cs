/*
 * Maps the "xxx_quest_area_master" entry into area records with id, name, area number, flavor text
 * and their stages. Each area's own dictionary goes to CXxxQuestStageMasters.ConvertToModel, which
 * looks up "xxx_quest_stage_masters" inside it. Each stage in turn reads its waves, so one call
 * builds the whole tree of areas, stages and waves. ConvertToModel expects a list of areas;
 * ConvertToModelSingle expects one area.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CXxxQuestAreaMaster
{
    private int m_id;
    public int Id
    {
        get
        {
            return this.m_id;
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

    private int m_area_number;
    public int AreaNumber
    {
        get
        {
            return this.m_area_number;
        }
    }

    private string m_flavor_text;
    public string FlavorText
    {
        get
        {
            return this.m_flavor_text;
        }
    }

    /// <summary>
    /// Null when the area's dictionary yields no stage list through GetList; an empty list gives an
    /// empty array, so callers must handle both.
    /// </summary>
    private CXxxQuestStageMasters[] m_xxx_quest_stage_masters;
    public CXxxQuestStageMasters[] XxxQuestStageMasters
    {
        get
        {
            return this.m_xxx_quest_stage_masters;
        }
    }

    public static CXxxQuestAreaMaster[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "xxx_quest_area_master");
        
              // A null area list returns null rather than an empty array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CXxxQuestAreaMaster[] models = new CXxxQuestAreaMaster[length];
              for (int i = 0; i < length; i++)
              {
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CXxxQuestAreaMaster model = new CXxxQuestAreaMaster();
                  model.m_id = WWWReceivedBaseModel.GetInteger(presentationModel, "id");
                  model.m_name = WWWReceivedBaseModel.GetString(presentationModel, "name");
                  model.m_area_number = WWWReceivedBaseModel.GetInteger(presentationModel, "area_number");
                  model.m_flavor_text = WWWReceivedBaseModel.GetString(presentationModel, "flavor_text");
                  // Passes the element dictionary, not the outer dict, so stages are found inside
                  // each area rather than at the top level.
                  model.m_xxx_quest_stage_masters = CXxxQuestStageMasters.ConvertToModel(presentationModel);
                  models[i] = model;
              }
              return models;
          }
        
          public static CXxxQuestAreaMaster ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "xxx_quest_area_master");
              
              if (presentationModel == null)
              {
                  return null;
              }
              CXxxQuestAreaMaster model = new CXxxQuestAreaMaster();
              model.m_id = WWWReceivedBaseModel.GetInteger(presentationModel, "id");
              model.m_name = WWWReceivedBaseModel.GetString(presentationModel, "name");
              model.m_area_number = WWWReceivedBaseModel.GetInteger(presentationModel, "area_number");
              model.m_flavor_text = WWWReceivedBaseModel.GetString(presentationModel, "flavor_text");
              // Same nesting as the list path: stages come from inside the single area dictionary.
              model.m_xxx_quest_stage_masters = CXxxQuestStageMasters.ConvertToModel(presentationModel);
              return model;
          }
}
