/*
 * Converts the "period_ranking_quest_enemies_masters" part of received data into
 * PeriodRankingQuestEnemiesMasters records. Each record carries a group, an appearance rate, an
 * enemy unit id, level, size, two coordinates, a boss flag, drop lottery weights, priority slots
 * and two point-group ids. ConvertToModel reads a list into an array in list order, and
 * ConvertToModelSingle reads one nested dictionary. Both fill the private fields by key, and
 * nothing else sets them. The class only stores values: it sums, checks and compares none of the
 * rates or priorities.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PeriodRankingQuestEnemiesMasters : IMasters
{
    private int m_id;
    /// <summary>
    /// The group id is a plain int, and entries that share it are not gathered or linked by this
    /// class.
    /// </summary>
    private int m_group_id;
    /// <summary>
    /// The appearance rate is stored as read, and this class sets no range or total for it.
    /// </summary>
    private int m_appearance_rate;
    /// <summary>
    /// The enemy unit id is a plain int, and no lookup into another table happens here.
    /// </summary>
    private int m_enemy_unit_masters_id;
    /// <summary>
    /// Level and size are copied as given, with no bounds applied.
    /// </summary>
    private int m_level;
    private int m_size;
    private int m_coordinate_longitudinal;
    private int m_coordinate_beside;
    /// <summary>
    /// The boss and cancel flags are ints rather than bools, so code that reads them has to compare
    /// the number itself.
    /// </summary>
    private int m_boss_flag;
    private int m_drop_unit_lottery_priority;
    /// <summary>
    /// The unit, item and blank drop weights arrive as three separate ints under their own keys.
    /// Nothing here adds them up or turns them into probabilities.
    /// </summary>
    private int m_drop_lottery_priority_unit;
    private int m_drop_lottery_priority_item;
    private int m_drop_lottery_priority_blank;
    /// <summary>
    /// Unit slots 01 to 04 and item slots 01 to 03 are fixed fields rather than arrays. Adding a
    /// slot means a new field, a new getter and a new key read in both builders.
    /// </summary>
    private int m_priority_unit_slot01;
    private int m_priority_unit_slot02;
    private int m_priority_unit_slot03;
    private int m_priority_unit_slot04;
    /// <summary>
    /// The four plus_priority values, including blank, are stored apart like the drop weights and
    /// are not combined here.
    /// </summary>
    private int m_plus_priority_hp;
    private int m_plus_priority_attack;
    private int m_plus_priority_recovery;
    private int m_plus_priority_blank;
    private int m_priority_item_slot01;
    private int m_priority_item_slot02;
    private int m_priority_item_slot03;
    /// <summary>
    /// This id is read with GetString, so it stays text, while the accumulation id below is read
    /// with GetInteger. Changing either type means changing the field, its getter and both
    /// builders.
    /// </summary>
    private string m_enemy_unit_renewal_point_group_masters_id;
    private int m_enemy_unit_accumulation_point_group_masters_id;
    private int m_cancel_flag;
    private string m_description;

    /// <summary>
    /// The constructor does nothing, so all ints start at 0 and strings at null until a builder
    /// assigns them. An object created directly rather than through a builder keeps those defaults.
    /// </summary>
    public PeriodRankingQuestEnemiesMasters()
    {
    }

    public int Id
    {
        get { return m_id; }
    }

    public int GroupId
    {
        get { return m_group_id; }
    }

    public int AppearanceRate
    {
        get { return m_appearance_rate; }
    }

    public int EnemyUnitMastersId
    {
        get { return m_enemy_unit_masters_id; }
    }

    public int Level
    {
        get { return m_level; }
    }

    public int Size
    {
        get { return m_size; }
    }

    public int CoordinateLongitudinal
    {
        get { return m_coordinate_longitudinal; }
    }

    public int CoordinateBeside
    {
        get { return m_coordinate_beside; }
    }

    public int BossFlag
    {
        get { return m_boss_flag; }
    }

    public int DropUnitLotteryPriority
    {
        get { return m_drop_unit_lottery_priority; }
    }

    public int DropLotteryPriorityUnit
    {
        get { return m_drop_lottery_priority_unit; }
    }

    public int DropLotteryPriorityItem
    {
        get { return m_drop_lottery_priority_item; }
    }

    public int DropLotteryPriorityBlank
    {
        get { return m_drop_lottery_priority_blank; }
    }

    public int PriorityUnitSlot01
    {
        get { return m_priority_unit_slot01; }
    }

    public int PriorityUnitSlot02
    {
        get { return m_priority_unit_slot02; }
    }

    public int PriorityUnitSlot03
    {
        get { return m_priority_unit_slot03; }
    }

    public int PriorityUnitSlot04
    {
        get { return m_priority_unit_slot04; }
    }

    public int PlusPriorityHp
    {
        get { return m_plus_priority_hp; }
    }

    public int PlusPriorityAttack
    {
        get { return m_plus_priority_attack; }
    }

    public int PlusPriorityRecovery
    {
        get { return m_plus_priority_recovery; }
    }

    public int PlusPriorityBlank
    {
        get { return m_plus_priority_blank; }
    }

    public int PriorityItemSlot01
    {
        get { return m_priority_item_slot01; }
    }

    public int PriorityItemSlot02
    {
        get { return m_priority_item_slot02; }
    }

    public int PriorityItemSlot03
    {
        get { return m_priority_item_slot03; }
    }

    public string EnemyUnitRenewalPointGroupMastersId
    {
        get { return m_enemy_unit_renewal_point_group_masters_id; }
    }

    public int EnemyUnitAccumulationPointGroupMastersId
    {
        get { return m_enemy_unit_accumulation_point_group_masters_id; }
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
    /// Returns null when the key gives no list. An empty list gives a zero-length array, and each
    /// entry i fills element i.
    /// </summary>
    public static PeriodRankingQuestEnemiesMasters[] ConvertToModel(IDictionary dict)
    {
        IList dict_list = WWWReceivedBaseModel.GetList(dict, "period_ranking_quest_enemies_masters");
        if(dict_list == null) {
            return null;
        }

        // The array is sized from Count up front, and the loop writes a new object into every
        // index. The result therefore has no null elements, even when an entry was not a
        // dictionary.
        int list_count = dict_list.Count;
        PeriodRankingQuestEnemiesMasters[] model_array = new PeriodRankingQuestEnemiesMasters[list_count];

        for(int i = 0; i < list_count; ++i)
        {
            // An entry that is not a dictionary gives a null hash through the as cast and is still
            // passed to every getter.
            IDictionary hash = dict_list[i] as IDictionary;
            PeriodRankingQuestEnemiesMasters model = new PeriodRankingQuestEnemiesMasters();
            model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
            model.m_group_id = WWWReceivedBaseModel.GetInteger(hash, "group_id");
            model.m_appearance_rate = WWWReceivedBaseModel.GetInteger(hash, "appearance_rate");
            model.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(hash, "enemy_unit_masters_id");
            model.m_level = WWWReceivedBaseModel.GetInteger(hash, "level");
            model.m_size = WWWReceivedBaseModel.GetInteger(hash, "size");
            model.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(hash, "coordinate_longitudinal");
            model.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(hash, "coordinate_beside");
            model.m_boss_flag = WWWReceivedBaseModel.GetInteger(hash, "boss_flag");
            model.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(hash, "drop_unit_lottery_priority");
            model.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(hash, "drop_lottery_priority_unit");
            model.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(hash, "drop_lottery_priority_item");
            model.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(hash, "drop_lottery_priority_blank");
            model.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot01");
            model.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot02");
            model.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot03");
            model.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot04");
            model.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_hp");
            model.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_attack");
            model.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_recovery");
            model.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_blank");
            model.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(hash, "priority_item_slot01");
            model.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(hash, "priority_item_slot02");
            model.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(hash, "priority_item_slot03");
            model.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(hash, "enemy_unit_renewal_point_group_masters_id");
            model.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetInteger(hash, "enemy_unit_accumulation_point_group_masters_id");
            model.m_cancel_flag = WWWReceivedBaseModel.GetInteger(hash, "cancel_flag");
            model.m_description = WWWReceivedBaseModel.GetString(hash, "description");
            model_array[i] = model;
        }
        return model_array;
    }

    /// <summary>
    /// Reads one dictionary under the same key instead of a list, and returns null when the getter
    /// finds none.
    /// </summary>
    public static PeriodRankingQuestEnemiesMasters ConvertToModelSingle(IDictionary dict)
    {
        IDictionary hash = WWWReceivedBaseModel.GetDictionary(dict, "period_ranking_quest_enemies_masters");
        if(hash == null) {
            return null;
        }

        // The field reads mirror the loop in ConvertToModel one for one. A new field must be added
        // in both places to keep single and list results alike.
        PeriodRankingQuestEnemiesMasters model = new PeriodRankingQuestEnemiesMasters();
        model.m_id = WWWReceivedBaseModel.GetInteger(hash, "id");
        model.m_group_id = WWWReceivedBaseModel.GetInteger(hash, "group_id");
        model.m_appearance_rate = WWWReceivedBaseModel.GetInteger(hash, "appearance_rate");
        model.m_enemy_unit_masters_id = WWWReceivedBaseModel.GetInteger(hash, "enemy_unit_masters_id");
        model.m_level = WWWReceivedBaseModel.GetInteger(hash, "level");
        model.m_size = WWWReceivedBaseModel.GetInteger(hash, "size");
        model.m_coordinate_longitudinal = WWWReceivedBaseModel.GetInteger(hash, "coordinate_longitudinal");
        model.m_coordinate_beside = WWWReceivedBaseModel.GetInteger(hash, "coordinate_beside");
        model.m_boss_flag = WWWReceivedBaseModel.GetInteger(hash, "boss_flag");
        model.m_drop_unit_lottery_priority = WWWReceivedBaseModel.GetInteger(hash, "drop_unit_lottery_priority");
        model.m_drop_lottery_priority_unit = WWWReceivedBaseModel.GetInteger(hash, "drop_lottery_priority_unit");
        model.m_drop_lottery_priority_item = WWWReceivedBaseModel.GetInteger(hash, "drop_lottery_priority_item");
        model.m_drop_lottery_priority_blank = WWWReceivedBaseModel.GetInteger(hash, "drop_lottery_priority_blank");
        model.m_priority_unit_slot01 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot01");
        model.m_priority_unit_slot02 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot02");
        model.m_priority_unit_slot03 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot03");
        model.m_priority_unit_slot04 = WWWReceivedBaseModel.GetInteger(hash, "priority_unit_slot04");
        model.m_plus_priority_hp = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_hp");
        model.m_plus_priority_attack = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_attack");
        model.m_plus_priority_recovery = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_recovery");
        model.m_plus_priority_blank = WWWReceivedBaseModel.GetInteger(hash, "plus_priority_blank");
        model.m_priority_item_slot01 = WWWReceivedBaseModel.GetInteger(hash, "priority_item_slot01");
        model.m_priority_item_slot02 = WWWReceivedBaseModel.GetInteger(hash, "priority_item_slot02");
        model.m_priority_item_slot03 = WWWReceivedBaseModel.GetInteger(hash, "priority_item_slot03");
        model.m_enemy_unit_renewal_point_group_masters_id = WWWReceivedBaseModel.GetString(hash, "enemy_unit_renewal_point_group_masters_id");
        model.m_enemy_unit_accumulation_point_group_masters_id = WWWReceivedBaseModel.GetInteger(hash, "enemy_unit_accumulation_point_group_masters_id");
        model.m_cancel_flag = WWWReceivedBaseModel.GetInteger(hash, "cancel_flag");
        model.m_description = WWWReceivedBaseModel.GetString(hash, "description");

        return model;
    }
}
