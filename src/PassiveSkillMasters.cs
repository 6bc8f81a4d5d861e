/*
 * Maps the "passive_skill_masters" part of received data onto PassiveSkillMasters objects holding
 * a name, a description, a skill type number and nine integer arguments. ConvertToModel builds an
 * array from a list, and ConvertToModelSingle builds one object from a nested dictionary. Both
 * copy each field straight from the dictionary by key, with no checking or conversion beyond what
 * the WWWReceivedBaseModel getters do. Nothing in this class reads m_skill_type_no to give the
 * arguments a meaning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PassiveSkillMasters : IMasters
{
    private int m_id;
    private string m_name;
    private string m_skill_description;
    private int m_skill_type_no;
    /// <summary>
    /// The nine args fields are plain ints read from the keys "args_01" to "args_09". The class
    /// keeps no count of how many are in use, and each one has its own getter.
    /// </summary>
    private int m_args_01;
    private int m_args_02;
    private int m_args_03;
    private int m_args_04;
    private int m_args_05;
    private int m_args_06;
    private int m_args_07;
    private int m_args_08;
    private int m_args_09;

    public PassiveSkillMasters()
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

    public string SkillDescription
    {
        get { return m_skill_description; }
    }

    public int SkillTypeNo
    {
        get { return m_skill_type_no; }
    }

    public int Args01
    {
        get { return m_args_01; }
    }

    public int Args02
    {
        get { return m_args_02; }
    }

    public int Args03
    {
        get { return m_args_03; }
    }

    public int Args04
    {
        get { return m_args_04; }
    }

    public int Args05
    {
        get { return m_args_05; }
    }

    public int Args06
    {
        get { return m_args_06; }
    }

    public int Args07
    {
        get { return m_args_07; }
    }

    public int Args08
    {
        get { return m_args_08; }
    }

    public int Args09
    {
        get { return m_args_09; }
    }

    /// <summary>
    /// Returns null when the key gives no list. Otherwise it makes one object per entry at the same
    /// index, so an empty list gives an empty array.
    /// </summary>
    public static PassiveSkillMasters[] ConvertToModel(IDictionary dict)
    {
        IList dict_list = WWWReceivedBaseModel.GetList(dict, "passive_skill_masters");
        if(dict_list == null) {
            return null;
        }

        int list_count = dict_list.Count;
        PassiveSkillMasters[] model_array = new PassiveSkillMasters[list_count];

        for(int i = 0; i < list_count; ++i)
        {
            // A non-dictionary entry turns into a null hash through the as cast and is still
            // passed to every getter below.
            IDictionary hash = dict_list[i] as IDictionary;
            PassiveSkillMasters model = new PassiveSkillMasters();
            model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
            model.m_name = WWWReceivedBaseModel.GetString(hash, "name");
            model.m_skill_description = WWWReceivedBaseModel.GetString(hash, "skill_description");
            model.m_skill_type_no = WWWReceivedBaseModel.GetInteger(hash, "skill_type_no");
            model.m_args_01 = WWWReceivedBaseModel.GetInteger(hash, "args_01");
            model.m_args_02 = WWWReceivedBaseModel.GetInteger(hash, "args_02");
            model.m_args_03 = WWWReceivedBaseModel.GetInteger(hash, "args_03");
            model.m_args_04 = WWWReceivedBaseModel.GetInteger(hash, "args_04");
            model.m_args_05 = WWWReceivedBaseModel.GetInteger(hash, "args_05");
            model.m_args_06 = WWWReceivedBaseModel.GetInteger(hash, "args_06");
            model.m_args_07 = WWWReceivedBaseModel.GetInteger(hash, "args_07");
            model.m_args_08 = WWWReceivedBaseModel.GetInteger(hash, "args_08");
            model.m_args_09 = WWWReceivedBaseModel.GetInteger(hash, "args_09");
            model_array[i] = model;
        }
        return model_array;
    }

    /// <summary>
    /// Copies the same fields as one pass of the loop above, for a single dictionary under the same
    /// key. Returns null if there is none.
    /// </summary>
    public static PassiveSkillMasters ConvertToModelSingle(IDictionary dict)
    {
        IDictionary hash = WWWReceivedBaseModel.GetDictionary(dict, "passive_skill_masters");
        if(hash == null) {
            return null;
        }

        // The fields are filled in the same order as in ConvertToModel. A new field has to be
        // added to both builders, or the two results stop matching.
        PassiveSkillMasters model = new PassiveSkillMasters();
        model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
        model.m_name = WWWReceivedBaseModel.GetString(hash, "name");
        model.m_skill_description = WWWReceivedBaseModel.GetString(hash, "skill_description");
        model.m_skill_type_no = WWWReceivedBaseModel.GetInteger(hash, "skill_type_no");
        model.m_args_01 = WWWReceivedBaseModel.GetInteger(hash, "args_01");
        model.m_args_02 = WWWReceivedBaseModel.GetInteger(hash, "args_02");
        model.m_args_03 = WWWReceivedBaseModel.GetInteger(hash, "args_03");
        model.m_args_04 = WWWReceivedBaseModel.GetInteger(hash, "args_04");
        model.m_args_05 = WWWReceivedBaseModel.GetInteger(hash, "args_05");
        model.m_args_06 = WWWReceivedBaseModel.GetInteger(hash, "args_06");
        model.m_args_07 = WWWReceivedBaseModel.GetInteger(hash, "args_07");
        model.m_args_08 = WWWReceivedBaseModel.GetInteger(hash, "args_08");
        model.m_args_09 = WWWReceivedBaseModel.GetInteger(hash, "args_09");

        return model;
    }
}
