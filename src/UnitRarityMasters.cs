/*
 * Turns the "unit_rarity_masters" entry of a decoded response into rarity records that hold an id,
 * a star count, a name and a description. It uses the same list and single-map converters, and the
 * same WWWReceivedBaseModel getters, as the other master classes.
 */
using UnityEngine;
using System.Collections;

public class UnitRarityMasters : IMasters {

		private int m_id;
 		public int Id {
			get {
				return m_id;
			}
		}
		/// <summary>
		/// An integer copied from "star_number" as received, with no range check.
		/// </summary>
		private int m_star_number;
 		public int StarNumber {
			get {
				return m_star_number;
			}
		}
		private string m_name;
 		public string Name {
			get {
				return m_name;
			}
		}
		private string m_description;
 		public string Description {
			get {
				return m_description;
			}
		}

		/// <summary>
		/// Returns null when GetList returns null, and a zero-length array for an empty list.
		/// Element i is built from list element i.
		/// </summary>
		public static UnitRarityMasters[] ConvertToModel(IDictionary dict) {
			IList list = WWWReceivedBaseModel.GetList(dict, "unit_rarity_masters");
			if(list == null) {
				return null;
			}
			int count = list.Count;
			UnitRarityMasters[] lst = new UnitRarityMasters[count];
			for(int i = 0; i < count; i++) {
				IDictionary map = list [i] as IDictionary;
				UnitRarityMasters obj = new UnitRarityMasters();
				obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
				obj.m_star_number = WWWReceivedBaseModel.GetInteger(map, "star_number");
				obj.m_name = WWWReceivedBaseModel.GetString(map, "name");
				obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
				lst[i] = obj;
			}
			return lst;
		}

		public static UnitRarityMasters ConvertToModelSingle(IDictionary dict) {
			IDictionary map = WWWReceivedBaseModel.GetDictionary(dict, "unit_rarity_masters"); 
			if(map == null) {
				return null;
			}
			UnitRarityMasters obj = new UnitRarityMasters();
			obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
			obj.m_star_number = WWWReceivedBaseModel.GetInteger(map, "star_number");
			obj.m_name = WWWReceivedBaseModel.GetString(map, "name");
			obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
			return obj;
		}

}
