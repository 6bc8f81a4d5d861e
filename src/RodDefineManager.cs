using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds rod and series lookups from master arrays. For a repeated id, the first entry wins.
/// </summary>
public class RodDefineManager : AbstractManager<RodDefineManager>{

    Dictionary<int, RodStatus> RodInfoDict;
    Dictionary<int, RodSeriesCollection> RodSeriesDict;

    public enum RodAttribute
    {
        Fire,   // Fire like a red rod.
        Water,  // Water attribute like a blue rod. 
        Leaf,   // Leaf such as a green rod.
        Shine,  // Some feeling like a yellow rod.
        Dark,   // Dark like a purple rod.
        None,   // Non-attribute.
    }
        

    /// <summary>
    /// Initialize the rod infos.
    /// </summary>
    /// <param name="Master">Rod master.</param>
    /// <param name="SeriesMaster">Series master.</param>
    public void Initiallize(RodMasters[] Master, RodSeriesMasters[] SeriesMaster)
    {
        RodInfoDict = new Dictionary<int, RodStatus>();
        RodSeriesDict = new Dictionary<int, RodSeriesCollection>();
        for(int i = 0; i < SeriesMaster.Length; i++)
        {
            if(!RodSeriesDict.ContainsKey(SeriesMaster[i].Id))
            {
                RodSeriesDict.Add(SeriesMaster[i].Id, new RodSeriesCollection(SeriesMaster[i].Id, SeriesMaster[i].Name));
            }
        }
        for (int i = 0; i < Master.Length; i++)
        {
            if(!RodInfoDict.ContainsKey(Master[i].Id))
            {
                RodStatus val = new RodStatus();
                val.RodMasterID = Master[i].Id;
                val.RodName = Master[i].Name;
                // gpp is always 1 for every rod and is not read from master data.
                val.gpp = 1;
                val.mgp = Master[i].SpiritualPowerCost;
                val.RodGraphicID = Master[i].RodGraphicNo;
                val.NeedleGraphicID = Master[i].HookGraphicNo;
                // The master attribute id is taken as 1-based and shifted to the 0-based
                // RodAttribute order, so 1 maps to Fire and 6 maps to None.
                val.RodAttribute = Master[i].AttributeTypeMastersId - 1;
                val.FeverSkillID = Master[i].FeverSkillMastersId;
                val.LeaderSkillID = Master[i].PriestessSkillMastersId;
                val.TimeBonusSkillID = Master[i].RodTimeBonusGroupMastersId;
                val.SeriesID = Master[i].RodSeriesMastersId;
                val.SeriesNumber = Master[i].ExtendNumber;
                val.SeriesStage = Master[i].ExtendStage;
                val.EvolutionCoin = Master[i].SpendCoin;
                List<RodStatus.PowerUpMaterialStatus> list = new List<RodStatus.PowerUpMaterialStatus>();
                // A material slot with id 0 is treated as empty and skipped. The array holds 0 to
                // 5 entries in slot order.
                if (Master[i].Material01RodMaterialMastersId != 0)
                {
                    list.Add(new RodStatus.PowerUpMaterialStatus(Master[i].Material01RodMaterialMastersId, Master[i].Material01SpendValue));
                }
                if (Master[i].Material02RodMaterialMastersId != 0)
                {
                    list.Add(new RodStatus.PowerUpMaterialStatus(Master[i].Material02RodMaterialMastersId, Master[i].Material02SpendValue));
                }
                if (Master[i].Material03RodMaterialMastersId != 0)
                {
                    list.Add(new RodStatus.PowerUpMaterialStatus(Master[i].Material03RodMaterialMastersId, Master[i].Material03SpendValue));
                }
                if (Master[i].Material04RodMaterialMastersId != 0)
                {
                    list.Add(new RodStatus.PowerUpMaterialStatus(Master[i].Material04RodMaterialMastersId, Master[i].Material04SpendValue));
                }
                if (Master[i].Material05RodMaterialMastersId != 0)
                {
                    list.Add(new RodStatus.PowerUpMaterialStatus(Master[i].Material05RodMaterialMastersId, Master[i].Material05SpendValue));
                }
                val.MaterialMasterIDs = list.ToArray();

                RodInfoDict.Add(Master[i].Id, val);
                // A rod whose series is not in the series master is still kept in RodInfoDict but
                // is left out of every series collection.
                if(RodSeriesDict.ContainsKey(Master[i].RodSeriesMastersId))
                {
                    RodSeriesDict[Master[i].RodSeriesMastersId].AddRodMasterID(Master[i].Id, Master[i].ExtendStage, Master[i].ExtendNumber);
                }
            }
        }
    }

    /// <summary>
    /// Gets the rod status.
    /// </summary>
    /// <returns>The rod status.</returns>
    /// <param name="ID">RodID.</param>
    public RodStatus GetRodStatus(int ID)
    {
        if(RodInfoDict.ContainsKey(ID))
        {
            return RodInfoDict[ID];
        }
        return null;
    }

    /// <summary>
    /// Gets list of rods registered.
    /// </summary>
    /// <returns>The rod statuss.</returns>
    public RodStatus[] GetRodStatuss()
    {
        // The order follows dictionary enumeration. Initialize in RodBoxManager regroups the rods,
        // so it does not depend on this order.
        List<RodStatus> list = new List<RodStatus>();
        Dictionary<int, RodStatus>.KeyCollection keys = RodInfoDict.Keys;
        foreach (int key in keys)
        {
            list.Add(RodInfoDict[key]);
        }
        return list.ToArray();
    }

    /// <summary>
    /// Gets the name of the series.
    /// </summary>
    /// <returns>The series name.</returns>
    /// <param name="ID">Rod series I.</param>
    public string GetSeriesName(int ID)
    {
        // This throws KeyNotFoundException for an unknown series id.
        return RodSeriesDict[ID].SeriesName;
    }
}

/// <summary>
/// Rod status.
/// </summary>
public class RodStatus
{
    /// <summary>
    /// The rod master I.
    /// </summary>
    public int RodMasterID;
    /// <summary>
    /// The name of the rod.
    /// </summary>
    public string RodName;
    /// <summary>
    /// The rod graphic I.
    /// </summary>
    public int RodGraphicID;
    /// <summary>
    /// The needle graphic I.
    /// </summary>
    public int NeedleGraphicID;
    /// <summary>
    /// The rod attribute.
    /// </summary>
    public int RodAttribute;
    /// <summary>
    /// Spiritual Power now.
    /// </summary>
    public int mgp;
    /// <summary>
    /// The Mind of the Rod now.
    /// </summary>
    public int gpp;
    /// <summary>
    /// The leader skill I.
    /// </summary>
    public int LeaderSkillID;
    /// <summary>
    /// The fever skill I.
    /// </summary>
    public int FeverSkillID;
    /// <summary>
    /// The time skill I.
    /// </summary>
    public int TimeBonusSkillID;
    /// <summary>
    /// The series I.
    /// </summary>
    public int SeriesID;
    /// <summary>
    /// The series number.
    /// </summary>
    public int SeriesNumber;
    /// <summary>
    /// The series rank.
    /// </summary>
    public int SeriesStage;
    /// <summary>
    /// The evolution coin.
    /// </summary>
    public int EvolutionCoin;
    /// <summary>
    /// The power up material status.
    /// </summary>
    public PowerUpMaterialStatus[] MaterialMasterIDs;

    /// <summary>
    /// Gets the series text.
    /// </summary>
    /// <returns>The series text.</returns>
    public string GetSeriesText()
    {
        // The series text is just the stage number, for example "2".
        return SeriesStage.ToString();
    }

    public struct PowerUpMaterialStatus
    {
        /// <summary>
        /// The material I.
        /// </summary>
        public int MaterialID;
        /// <summary>
        /// The count.
        /// </summary>
        public int Count;

        /// <summary>
        /// Initializes a new instance of the <see cref="RodStatus+PowerUpMaterialStatus"/> struct.
        /// </summary>
        /// <param name="M_ID">M_ID.</param>
        /// <param name="C">C.</param>
        public PowerUpMaterialStatus(int M_ID, int C)
        {
            MaterialID = M_ID;
            Count = C;
        }
    }
}

/// <summary>
/// Rod series collection.
/// </summary>
public class RodSeriesCollection
{
    /// <summary>
    /// The series id.
    /// </summary>
    public int SeriesId;
    /// <summary>
    /// The name of the series.
    /// </summary>
    public string SeriesName;
    /// <summary>
    /// The rod master I ds dictionary.
    /// </summary>
    public Dictionary<int, List<RodSeriesCollectionInfo>> RodMasterIDsDict;

    /// <summary>
    /// Initializes a new instance of the <see cref="RodSeriesCollection"/> class.
    /// </summary>
    /// <param name="ID">I.</param>
    /// <param name="Name">Name.</param>
    public RodSeriesCollection(int ID, string Name)
    {
        SeriesId = ID;
        SeriesName = Name;
        RodMasterIDsDict = new Dictionary<int, List<RodSeriesCollectionInfo>>();
    }

    /// <summary>
    /// Adds the rod master I.
    /// </summary>
    /// <param name="ID">I.</param>
    /// <param name="Rank">Rank.</param>
    /// <param name="Num">Number.</param>
    public void AddRodMasterID(int ID, int Rank, int Num)
    {
        // Rods are grouped by extend number, and each group keeps insertion order.
        if(!RodMasterIDsDict.ContainsKey(Num))
        {
            RodMasterIDsDict.Add(Num, new List<RodSeriesCollectionInfo>());
        }
        RodMasterIDsDict[Num].Add(new RodSeriesCollectionInfo(ID, Rank, Num));
    }
}

/// <summary>
/// Rod series collection info.
/// </summary>
public class RodSeriesCollectionInfo
{
    /// <summary>
    /// The rod number.
    /// </summary>
    public int RodNumber;
    /// <summary>
    /// The rod rank.
    /// </summary>
    public int RodRank;
    /// <summary>
    /// RodID.
    /// </summary>
    public int RodID;

    /// <summary>
    /// Initializes a new instance of the <see cref="RodSeriesCollectionInfo"/> class.
    /// </summary>
    /// <param name="ID">I.</param>
    /// <param name="Rank">Rank.</param>
    /// <param name="Num">Number.</param>
    public RodSeriesCollectionInfo(int ID, int Rank, int Num)
    {
        RodID = ID;
        RodRank = Rank;
        RodNumber = Num;
    }
}
