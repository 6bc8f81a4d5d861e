/*
 * Builds unit records from the one string under "user_units_ssv", treating commas and semicolons
 * alike and reading tokens three at a time as number, id and level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class CUserUnitsSSV
{
	
	protected int unit_number;
    public int Unit_Number
    {
        get
        {
            return this.unit_number;
        }
    }

    protected int unit_id;
    public int Unit_ID
    {
        get
        {
            return this.unit_id;
        }
    }

    protected int unit_level;
    public int Unit_Level
    {
        get
        {
            return this.unit_level;
        }
    }

    public static CUserUnitsSSV[] ConvertToModel(System.Collections.IDictionary dict)
    {
        string str = WWWReceivedBaseModel.GetString(dict, "user_units_ssv");

        List<CUserUnitsSSV> list = new List<CUserUnitsSSV>();
        string[] data = str.Split(',',';');
        // Stops before an incomplete group: "1,10,5;2,11,3;7" yields two records and drops the 7.
        // Any non-numeric token, such as one between doubled separators, makes Convert.ToInt32
        // throw.
        for (int i = 0; i + 2 < data.Length; i += 3)
        {
            CUserUnitsSSV userUnitsSSV = new CUserUnitsSSV();
            userUnitsSSV.unit_number = System.Convert.ToInt32(data[i + 0]);
            userUnitsSSV.unit_id = System.Convert.ToInt32(data[i + 1]);
            userUnitsSSV.unit_level = System.Convert.ToInt32(data[i + 2]);
            list.Add(userUnitsSSV);
        }

        return list.ToArray();
    }
}
