/*
 * Turns the "ng_word_masters" part of received data into NgWordMasters objects that cannot be
 * changed from outside: an array from a list, or one object from a single nested dictionary. Both
 * static builders write the private fields directly, because the class has no setters, so a
 * returned object keeps its values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NgWordMasters : IMasters
{
    /// <summary>
    /// Only the two static builders below set these fields. Check type, match type, language type
    /// and the project value are plain ints copied as received, and the class attaches no meaning
    /// to any of them.
    /// </summary>
    private int m_id;
    private int m_check_type;
    private int m_match_type;
    private string m_check_word;
    private int m_language_type;
    private int m_is_project;

    public NgWordMasters()
    {
    }

    public int Id
    {
        get { return m_id; }
    }

    public int CheckType
    {
        get { return m_check_type; }
    }

    public int MatchType
    {
        get { return m_match_type; }
    }

    public string CheckWord
    {
        get { return m_check_word; }
    }

    public int LanguageType
    {
        get { return m_language_type; }
    }

    public int IsProject
    {
        get { return m_is_project; }
    }

    /// <summary>
    /// Returns null when no list comes back for the key, and a zero-length array for an empty list,
    /// so callers can tell the two apart. A list of 3 entries gives an array of 3 in the same
    /// order.
    /// </summary>
    public static NgWordMasters[] ConvertToModel(IDictionary dict)
    {
        IList dict_list = WWWReceivedBaseModel.GetList(dict, "ng_word_masters");
        if(dict_list == null) {
            return null;
        }

        int list_count = dict_list.Count;
        NgWordMasters[] model_array = new NgWordMasters[list_count];

        for(int i = 0; i < list_count; ++i)
        {
            // An entry that is not a dictionary becomes a null hash through the as cast, and the
            // getters below still receive it.
            IDictionary hash = dict_list[i] as IDictionary;
            NgWordMasters model = new NgWordMasters();
            model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
            model.m_check_type = WWWReceivedBaseModel.GetInteger(hash, "check_type");
            model.m_match_type = WWWReceivedBaseModel.GetInteger(hash, "match_type");
            model.m_check_word = WWWReceivedBaseModel.GetString(hash, "check_word");
            model.m_language_type = WWWReceivedBaseModel.GetInteger(hash, "language_type");
            model.m_is_project = WWWReceivedBaseModel.GetInteger(hash, "is_project");
            model_array[i] = model;
        }
        return model_array;
    }

    /// <summary>
    /// Reads the same key as ConvertToModel but expects a dictionary instead of a list, and returns
    /// null when none is found.
    /// </summary>
    public static NgWordMasters ConvertToModelSingle(IDictionary dict)
    {
        IDictionary hash = WWWReceivedBaseModel.GetDictionary(dict, "ng_word_masters");
        if(hash == null) {
            return null;
        }

        NgWordMasters model = new NgWordMasters();
        model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
        model.m_check_type = WWWReceivedBaseModel.GetInteger(hash, "check_type");
        model.m_match_type = WWWReceivedBaseModel.GetInteger(hash, "match_type");
        model.m_check_word = WWWReceivedBaseModel.GetString(hash, "check_word");
        model.m_language_type = WWWReceivedBaseModel.GetInteger(hash, "language_type");
        model.m_is_project = WWWReceivedBaseModel.GetInteger(hash, "is_project");

        return model;
    }
}
