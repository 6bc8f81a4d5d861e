/*
 * Static helpers for network code: a lap timer measured from SetBaseTime, conversion of JSON list
 * entries into typed arrays, and debug hooks whose calls are compiled in only when the FPS or
 * _TRACE_API symbol is defined.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class NetworkUtility
{
	private static float m_baseRealTime;
	
	public static void ShowCommunicatingIcon(float _delay)
	{
	}

	public static void HideCommunicatingIcon( System.Action _on_end )
	{
		_on_end();
	}
	
	private static T[] ConvertToArrayOptional<T>( IList _list, Func<IDictionary,Optional<T>> _convert_func )
	{
		// Returns null when the list or the converter is null. Otherwise the array has the list's
		// length, and entries whose conversion is not valid keep the default value of T.
		T[] array = null;
		
		if( _list != null && _convert_func != null )
		{
			int count = _list.Count;
			array = new T[ count ];
			
			for( int i = 0; i < count; ++ i )
			{	
				var dict = _list[ i ] as IDictionary;
				var opt  = _convert_func( dict );
				if( opt.IsValid )
				{
					array[ i ] = opt.Value;
				}
			}
		}
		
		return array;
	}

	public static void SetBaseTime()
	{
		// GetLapTime measures from the moment stored here; before any call, the base is 0.
		m_baseRealTime = TimeManager.ElapsedRealTime;
	}

	public static float GetLapTime()
	{
		return TimeManager.ElapsedRealTime - m_baseRealTime;
	}

	/* Debug */

	[System.Diagnostics.Conditional("FPS")]
	public static void Displaytext(string str)
	{
		var manager = AbstractManager<NewGameManager>.GetInstance();
		manager.SetDebugText(str);
	}

	[System.Diagnostics.Conditional("FPS")]
	public static void AddLogString(string str)
	{
	}

	[System.Diagnostics.Conditional("FPS")]
	public static void ClearLogString()
	{
	}

	public static List<string> GetLogList()
	{
		return null;
	}

	[System.Diagnostics.Conditional("FPS")]
	public static void DumpLogString()
	{
	}

	[System.Diagnostics.Conditional("FPS")]
	public static void DumpLogStringConsole()
	{
	}

	/* API Trace */

	[System.Diagnostics.Conditional("_TRACE_API")]
	static void APITraceInitialize( string fileName )
	{
	}

	[System.Diagnostics.Conditional("_TRACE_API")]
	public static void TraceFile( string txt )
	{
	}
}
