/*
 * Turns the "period_ranking_quest_area_masters" part of received data into objects that hold an
 * id, a name, an area number and two texts. ConvertToModel handles a list and ConvertToModelSingle
 * handles a single nested dictionary. The empty constructor leaves every field at its default
 * until one of them fills it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PeriodRankingQuestAreaMasters : IMasters
{
    private int m_id;
    private string m_name;
    /// <summary>
    /// The area number is stored separately from the id, and nothing in this class relates the two.
    /// </summary>
    private int m_area_number;
    private string m_flavor_text;
    private string m_description;

    public PeriodRankingQuestAreaMasters()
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

    public int AreaNumber
    {
        get { return m_area_number; }
    }

    public string FlavorText
    {
        get { return m_flavor_text; }
    }

    public string Description
    {
        get { return m_description; }
    }

    /// <summary>
    /// Returns null for a missing list and an empty array for an empty one. Otherwise entry i of
    /// the list becomes element i of the array, so two entries give a two-element array.
    /// </summary>
    public static PeriodRankingQuestAreaMasters[] ConvertToModel(IDictionary dict)
    {
        IList dict_list = WWWReceivedBaseModel.GetList(dict, "period_ranking_quest_area_masters");
        if(dict_list == null) {
            return null;
        }

        int list_count = dict_list.Count;
        PeriodRankingQuestAreaMasters[] model_array = new PeriodRankingQuestAreaMasters[list_count];

        for(int i = 0; i < list_count; ++i)
        {
            IDictionary hash = dict_list[i] as IDictionary;
            PeriodRankingQuestAreaMasters model = new PeriodRankingQuestAreaMasters();
            model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
            model.m_name = WWWReceivedBaseModel.GetString(hash, "name");
            model.m_area_number = WWWReceivedBaseModel.GetInteger(hash, "area_number");
            model.m_flavor_text = WWWReceivedBaseModel.GetString(hash, "flavor_text");
            model.m_description = WWWReceivedBaseModel.GetString(hash, "description");
            model_array[i] = model;
        }
        return model_array;
    }

    /// <summary>
    /// Expects a dictionary under the same key rather than a list, and returns null if there is
    /// none.
    /// </summary>
    public static PeriodRankingQuestAreaMasters ConvertToModelSingle(IDictionary dict)
    {
        IDictionary hash = WWWReceivedBaseModel.GetDictionary(dict, "period_ranking_quest_area_masters");
        if(hash == null) {
            return null;
        }

        PeriodRankingQuestAreaMasters model = new PeriodRankingQuestAreaMasters();
        model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
        model.m_name = WWWReceivedBaseModel.GetString(hash, "name");
        model.m_area_number = WWWReceivedBaseModel.GetInteger(hash, "area_number");
        model.m_flavor_text = WWWReceivedBaseModel.GetString(hash, "flavor_text");
        model.m_description = WWWReceivedBaseModel.GetString(hash, "description");

        return model;
    }
}
