/*
 * Builds PeriodRankingQuestEnemyGroupPriotityMasters records from the
 * "period_ranking_quest_enemy_group_priotity_masters" part of received data. Each record pairs a
 * wave id with an enemies group id, plus a maximum appearance number, a priority and a cancel
 * flag. ConvertToModel maps a list to an array in order, and ConvertToModelSingle maps one
 * dictionary. Both assign the private fields by key. No comparison, limit or sort by priority
 * happens in this class.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PeriodRankingQuestEnemyGroupPriotityMasters : IMasters
{
    private int m_id;
    /// <summary>
    /// The wave id and the group id are stored as plain ints. This class does not look either one
    /// up or check that it matches an existing record.
    /// </summary>
    private int m_period_ranking_quest_wave_masters_id;
    private int m_period_ranking_quest_enemies_masters_group_id;
    private int m_max_appearance_number;
    /// <summary>
    /// The priority and the max appearance number are copied unchanged, and this class applies no
    /// ordering or cap with them.
    /// </summary>
    private int m_priority;
    private int m_cancel_flag;
    private string m_description;

    public PeriodRankingQuestEnemyGroupPriotityMasters()
    {
    }

    public int Id
    {
        get { return m_id; }
    }

    public int PeriodRankingQuestWaveMastersId
    {
        get { return m_period_ranking_quest_wave_masters_id; }
    }

    public int PeriodRankingQuestEnemiesMastersGroupId
    {
        get { return m_period_ranking_quest_enemies_masters_group_id; }
    }

    public int MaxAppearanceNumber
    {
        get { return m_max_appearance_number; }
    }

    public int Priority
    {
        get { return m_priority; }
    }

    public int CancelFlag
    {
        get { return m_cancel_flag; }
    }

    public string Description
    {
        get { return m_description; }
    }

    /// <summary>
    /// Returns null when no list is found, while an empty list gives an empty array. List order is
    /// kept, so entries with priorities 5 and then 1 stay in that order rather than being sorted.
    /// </summary>
    public static PeriodRankingQuestEnemyGroupPriotityMasters[] ConvertToModel(IDictionary dict)
    {
        IList dict_list = WWWReceivedBaseModel.GetList(dict, "period_ranking_quest_enemy_group_priotity_masters");
        if(dict_list == null) {
            return null;
        }

        int list_count = dict_list.Count;
        PeriodRankingQuestEnemyGroupPriotityMasters[] model_array = new PeriodRankingQuestEnemyGroupPriotityMasters[list_count];

        for(int i = 0; i < list_count; ++i)
        {
            // A non-dictionary entry becomes a null hash and is still passed to the getters.
            IDictionary hash = dict_list[i] as IDictionary;
            PeriodRankingQuestEnemyGroupPriotityMasters model = new PeriodRankingQuestEnemyGroupPriotityMasters();
            model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
            model.m_period_ranking_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(hash, "period_ranking_quest_wave_masters_id");
            model.m_period_ranking_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(hash, "period_ranking_quest_enemies_masters_group_id");
            model.m_max_appearance_number = WWWReceivedBaseModel.GetInteger(hash, "max_appearance_number");
            model.m_priority = WWWReceivedBaseModel.GetInteger(hash, "priority");
            model.m_cancel_flag = WWWReceivedBaseModel.GetInteger(hash, "cancel_flag");
            model.m_description = WWWReceivedBaseModel.GetString(hash, "description");
            model_array[i] = model;
        }
        return model_array;
    }

    /// <summary>
    /// Uses the same key as ConvertToModel but expects one dictionary, and returns null when there
    /// is none.
    /// </summary>
    public static PeriodRankingQuestEnemyGroupPriotityMasters ConvertToModelSingle(IDictionary dict)
    {
        IDictionary hash = WWWReceivedBaseModel.GetDictionary(dict, "period_ranking_quest_enemy_group_priotity_masters");
        if(hash == null) {
            return null;
        }

        PeriodRankingQuestEnemyGroupPriotityMasters model = new PeriodRankingQuestEnemyGroupPriotityMasters();
        model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
        model.m_period_ranking_quest_wave_masters_id = WWWReceivedBaseModel.GetInteger(hash, "period_ranking_quest_wave_masters_id");
        model.m_period_ranking_quest_enemies_masters_group_id = WWWReceivedBaseModel.GetInteger(hash, "period_ranking_quest_enemies_masters_group_id");
        model.m_max_appearance_number = WWWReceivedBaseModel.GetInteger(hash, "max_appearance_number");
        model.m_priority = WWWReceivedBaseModel.GetInteger(hash, "priority");
        model.m_cancel_flag = WWWReceivedBaseModel.GetInteger(hash, "cancel_flag");
        model.m_description = WWWReceivedBaseModel.GetString(hash, "description");

        return model;
    }
}
