/*
 * Builds PanelTypeMasters objects, each holding an id, a name and a description, from the
 * "panel_type_masters" key of received data. ConvertToModel maps a list to an array in the same
 * order, and ConvertToModelSingle maps one nested dictionary to one object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelTypeMasters : IMasters
{
    private int m_id;
    private string m_name;
    private string m_description;

    public PanelTypeMasters()
    {
    }

    public int Id
    {
        get { return m_id; }
    }

    public string Name
    {
        get { return m_name; }
    }

    public string Description
    {
        get { return m_description; }
    }

    /// <summary>
    /// Null means no list came back, while an empty list yields a zero-length array. Entry i of the
    /// list always fills element i.
    /// </summary>
    public static PanelTypeMasters[] ConvertToModel(IDictionary dict)
    {
        IList dict_list = WWWReceivedBaseModel.GetList(dict, "panel_type_masters");
        if(dict_list == null) {
            return null;
        }

        int list_count = dict_list.Count;
        PanelTypeMasters[] model_array = new PanelTypeMasters[list_count];

        for(int i = 0; i < list_count; ++i)
        {
            IDictionary hash = dict_list[i] as IDictionary;
            PanelTypeMasters model = new PanelTypeMasters();
            model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
            model.m_name = WWWReceivedBaseModel.GetString(hash, "name");
            model.m_description = WWWReceivedBaseModel.GetString(hash, "description");
            model_array[i] = model;
        }
        return model_array;
    }

    /// <summary>
    /// Returns null when the key yields no dictionary. Otherwise it fills the fields just as one
    /// pass of the ConvertToModel loop does.
    /// </summary>
    public static PanelTypeMasters ConvertToModelSingle(IDictionary dict)
    {
        IDictionary hash = WWWReceivedBaseModel.GetDictionary(dict, "panel_type_masters");
        if(hash == null) {
            return null;
        }

        PanelTypeMasters model = new PanelTypeMasters();
        model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
        model.m_name = WWWReceivedBaseModel.GetString(hash, "name");
        model.m_description = WWWReceivedBaseModel.GetString(hash, "description");

        return model;
    }
}
