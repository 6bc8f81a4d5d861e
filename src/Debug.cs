/*
 * Global Debug class that, declared outside any namespace, is found before UnityEngine.Debug by
 * unqualified Debug calls from global-namespace code like these files; every log, assert and break
 * call here does nothing and isDebugBuild reports false.
 */
using UnityEngine;

public static class Debug
{
	public static void Assert(bool condition, object message = null)
	{
	}

	public static void Break()
	{
	}

	public static bool isDebugBuild
	{
		get
		{
			return false;
		}
	}

	public static ILogger logger
	{
		get
		{
			return Debug._logger;
		}
	}

	public static void Log(object message)
	{
	}

	public static void Log(object message, object context)
	{
	}

	public static void LogWarning(object message)
	{
	}

	public static void LogWarning(object message, object context)
	{
	}

	public static void LogError(object message)
	{
	}

	public static void LogError(object message, object context)
	{
	}

	private static ILogger _logger;
}
