/*
 * Turns the "weekday_quest_area_masters" entry of a decoded response into area records. Each
 * record carries a name, an area number, flavor text, a week number and an open/close time window.
 * ConvertToModel handles a list of rows, ConvertToModelSingle handles one row map, and both use
 * WWWReceivedBaseModel's getters for every field.
 */
using UnityEngine;
using System;
using System.Collections;

public class WeekdayQuestAreaMasters : IMasters {

		private int m_id;
 		public int Id {
			get {
				return m_id;
			}
		}
		private string m_name;
 		public string Name {
			get {
				return m_name;
			}
		}
		private int m_area_number;
 		public int AreaNumber {
			get {
				return m_area_number;
			}
		}
		private string m_flavor_text;
 		public string FlavorText {
			get {
				return m_flavor_text;
			}
		}
		/// <summary>
		/// WeekNo is a plain integer from "week_no". Nothing in this class turns it into a weekday
		/// or compares it with the open/close times.
		/// </summary>
		private int m_week_no;
 		public int WeekNo {
			get {
				return m_week_no;
			}
		}
		/// <summary>
		/// Both times are parsed by WWWReceivedBaseModel.GetDateTime, so the accepted text format
		/// and the time zone are set there. Because DateTime is a value type, these fields are
		/// never null.
		/// </summary>
		private DateTime m_open_datetime;
 		public DateTime OpenDatetime {
			get {
				return m_open_datetime;
			}
		}
		private DateTime m_close_datetime;
 		public DateTime CloseDatetime {
			get {
				return m_close_datetime;
			}
		}
		private string m_description;
 		public string Description {
			get {
				return m_description;
			}
		}

		/// <summary>
		/// Returns null when GetList returns null, and an empty array for an empty list. Rows keep
		/// their list order.
		/// </summary>
		public static WeekdayQuestAreaMasters[] ConvertToModel(IDictionary dict) {
			IList list = WWWReceivedBaseModel.GetList(dict, "weekday_quest_area_masters");
			if(list == null) {
				return null;
			}
			int count = list.Count;
			WeekdayQuestAreaMasters[] lst = new WeekdayQuestAreaMasters[count];
			for(int i = 0; i < count; i++) {
				IDictionary map = list [i] as IDictionary;
				WeekdayQuestAreaMasters obj = new WeekdayQuestAreaMasters();
				obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
				obj.m_name = WWWReceivedBaseModel.GetString(map, "name");
				obj.m_area_number = WWWReceivedBaseModel.GetInteger(map, "area_number");
				obj.m_flavor_text = WWWReceivedBaseModel.GetString(map, "flavor_text");
				obj.m_week_no = WWWReceivedBaseModel.GetInteger(map, "week_no");
				obj.m_open_datetime = WWWReceivedBaseModel.GetDateTime(map, "open_datetime");
				obj.m_close_datetime = WWWReceivedBaseModel.GetDateTime(map, "close_datetime");
				obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
				lst[i] = obj;
			}
			return lst;
		}

		/// <summary>
		/// Uses the same key and field mapping as ConvertToModel, for a response where the entry is
		/// one map. Changes to the mapping must be made in both methods.
		/// </summary>
		public static WeekdayQuestAreaMasters ConvertToModelSingle(IDictionary dict) {
			IDictionary map = WWWReceivedBaseModel.GetDictionary(dict, "weekday_quest_area_masters"); 
			if(map == null) {
				return null;
			}
			WeekdayQuestAreaMasters obj = new WeekdayQuestAreaMasters();
			obj.m_id = WWWReceivedBaseModel.GetInteger(map, "id");
			obj.m_name = WWWReceivedBaseModel.GetString(map, "name");
			obj.m_area_number = WWWReceivedBaseModel.GetInteger(map, "area_number");
			obj.m_flavor_text = WWWReceivedBaseModel.GetString(map, "flavor_text");
			obj.m_week_no = WWWReceivedBaseModel.GetInteger(map, "week_no");
			obj.m_open_datetime = WWWReceivedBaseModel.GetDateTime(map, "open_datetime");
			obj.m_close_datetime = WWWReceivedBaseModel.GetDateTime(map, "close_datetime");
			obj.m_description = WWWReceivedBaseModel.GetString(map, "description");
			return obj;
		}

}
