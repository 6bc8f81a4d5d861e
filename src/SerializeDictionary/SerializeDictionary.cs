/*
 * A Unity-serializable list of key-value pairs is mirrored into a Dictionary built on first
 * access. Reads and writes go through the dictionary, and Apply copies it back into the list so
 * the edits are serialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace SerializeDictionary
{
	/// <summary>
	/// キーとバリューのクラス
	/// </summary>
	[System.SerializableAttribute]
	public class KeyAndValue<TKey, TValue>
	{
		public TKey Key;
		
		public TValue Value;
	}


	/// <summary>
	/// シリアライズ用のリストとディクショナリを相互に変換するテーブルクラス
	/// </summary>
	[System.SerializableAttribute]
	public class TableBase<TKey, TValue, TPair> where TPair : KeyAndValue<TKey, TValue>, new()
	{
		[SerializeField]
		protected List<TPair> list;
		/// <summary>
		/// This field has no SerializeField, so Unity keeps only the list, and the table is built
		/// lazily from it.
		/// </summary>
		protected Dictionary<TKey, TValue> table;
		
		public TableBase()
		{
			list = new List<TPair>();
		}
		
		public Dictionary<TKey, TValue> GetTable()
		{
			if( table == null )
			{
				table = ConvertListToDictionary( list );
			}
			return table;
		}
		
		public TValue GetValue(TKey key)
		{
			// A missing key returns default(TValue), for example null or 0.
			if( GetTable().Keys.Contains(key) )
			{
				return GetTable()[key];
			}
			else
			{
				return default(TValue);
			}
		}
		
		public void SetValue(TKey key, TValue value)
		{
			if( GetTable().Keys.Contains(key) )
			{
				table[key]	=	value;
			}
			else
			{
				// table is not null here, since GetTable above built it.
				table.Add( key, value );
			}
		}
		
		public void Reset()
		{
			// This clears both sides; without Apply, the list stays empty.
			table	=	new Dictionary<TKey, TValue>();
			list	=	new List<TPair>();
		}
		
		/// <summary>
		/// If the table was never built, it is first built from list.
		/// </summary>
		public void Apply()
		{
			list = ConvertDictionaryToList( GetTable() );
		}
		
		private static Dictionary<TKey, TValue> ConvertListToDictionary( List<TPair> list )
		{
			Dictionary<TKey, TValue> table = new Dictionary<TKey, TValue>();
			
			foreach( KeyAndValue<TKey, TValue> item in list )
			{
				// A key that appears twice in the list makes Dictionary.Add throw
				// ArgumentException.
				table.Add( item.Key, item.Value );
			}
			
			return table;
		}
		
		private static List<TPair> ConvertDictionaryToList( Dictionary<TKey, TValue> table )
		{
			List<TPair> list = new List<TPair>();
			if(table != null)
			{
				foreach( KeyValuePair<TKey, TValue> item in table )
				{
					TPair keyValue = new TPair();
					keyValue.Key = item.Key;
					keyValue.Value = item.Value;
					list.Add( keyValue );
				}
			}
			return list;
		}
		
	}
}
