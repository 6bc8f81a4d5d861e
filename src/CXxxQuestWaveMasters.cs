/*
 * Maps the "xxx_quest_wave_masters" entry into read-only wave records with an id, progress number,
 * command type and wave index. CXxxQuestStageMasters passes each stage's own dictionary to
 * ConvertToModel, so these records come from a list nested inside one stage. ConvertToModelSingle
 * reads one dictionary under the same key. Both paths read the same four keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CXxxQuestWaveMasters
{
    private int m_id;
    public int Id
    {
        get
        {
            return this.m_id;
        }
    }

    private int m_progress_number;
    public int ProgressNumber
    {
        get
        {
            return this.m_progress_number;
        }
    }

    private int m_command_type;
    public int CommandType
    {
        get
        {
            return this.m_command_type;
        }
    }

    /// <summary>
    /// Read as received; nothing here relates it to the record's position in the returned array or
    /// checks it against the progress number.
    /// </summary>
    private int m_wave_index;
    public int WaveIndex
    {
        get
        {
            return this.m_wave_index;
        }
    }

    public static CXxxQuestWaveMasters[] ConvertToModel(System.Collections.IDictionary dict)
          {
              System.Collections.IList values = WWWReceivedBaseModel.GetList(dict, "xxx_quest_wave_masters");
        
              // A null list gives null, which the stage stores as its wave array; an empty list
              // gives a zero-length array.
              if (values == null)
              {
                  return null;
              }
              int length = values.Count;
              CXxxQuestWaveMasters[] models = new CXxxQuestWaveMasters[length];
              for (int i = 0; i < length; i++)
              {
                  // A non-dictionary element becomes null and is still handed to the getters,
                  // keeping one model per list element.
                  System.Collections.IDictionary presentationModel = values[i] as System.Collections.IDictionary;
                  CXxxQuestWaveMasters model = new CXxxQuestWaveMasters();
                  model.m_id = WWWReceivedBaseModel.GetInteger(presentationModel, "id");
                  model.m_progress_number = WWWReceivedBaseModel.GetInteger(presentationModel, "progress_number");
                  model.m_command_type = WWWReceivedBaseModel.GetInteger(presentationModel, "command_type");
                  model.m_wave_index = WWWReceivedBaseModel.GetInteger(presentationModel, "wave_index");
                  models[i] = model;
              }
              return models;
          }
        
          public static CXxxQuestWaveMasters ConvertToModelSingle(System.Collections.IDictionary dict)
          {
              System.Collections.IDictionary presentationModel = WWWReceivedBaseModel.GetDictionary(dict, "xxx_quest_wave_masters");
              
              // Null when the key gives no dictionary; otherwise one record.
              if (presentationModel == null)
              {
                  return null;
              }
              CXxxQuestWaveMasters model = new CXxxQuestWaveMasters();
              model.m_id = WWWReceivedBaseModel.GetInteger(presentationModel, "id");
              model.m_progress_number = WWWReceivedBaseModel.GetInteger(presentationModel, "progress_number");
              model.m_command_type = WWWReceivedBaseModel.GetInteger(presentationModel, "command_type");
              model.m_wave_index = WWWReceivedBaseModel.GetInteger(presentationModel, "wave_index");
              return model;
          }
}
