/*
 * Static logger that stores every message with its permission flag and prints it to the Unity
 * console when the flag is in the current mask.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class GameLog
{
	[Flags]
	public enum eLogPermission : uint
	{
		None = 0u,
		Log = 1u,
		Warning = 2u,
		Error = 4u,
		ScriptLog = 8u,
		Network = 16u,
		All = 0xFFu
	}

	private static List<KeyValuePair<eLogPermission, string>> sLogList = new List<KeyValuePair<eLogPermission, string>>();

	private static eLogPermission sLogPermission = eLogPermission.All;

	public static eLogPermission Permission => sLogPermission;

	public static void SetPermission(eLogPermission permission)
	{
		sLogPermission = permission;
	}

	/// <summary>
	/// Calls are compiled out unless TRACEON is defined, so then nothing is stored or printed.
	/// </summary>
	[Conditional("TRACEON")]
	public static void Log(string log, eLogPermission permission = eLogPermission.Log)
	{
		sLogList.Add(new KeyValuePair<eLogPermission, string>(permission, log));
		// Messages stay in sLogList even when their flag is masked out.
		if (0u < ((uint)sLogPermission & (uint)permission))
		{
			PrintConsole(log, permission);
		}
	}

	[Conditional("TRACEON")]
	public static void LogError(string log, eLogPermission permission = eLogPermission.Log)
	{
	}

	[Conditional("TRACEON")]
	public static void LogWorning(string log, eLogPermission permission = eLogPermission.Log)
	{
	}

	public static void PrintFile(eLogPermission permission)
	{
	}

	[Conditional("TRACEON")]
	private static void PrintConsole(string log, eLogPermission permission)
	{
		// Messages over 1000 characters are stored but not printed.
		if (1000 >= log.Length)
		{
			UnityEngine.Debug.Log(permission.ToString() + " : " + log);
		}
	}
}
