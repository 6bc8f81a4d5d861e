using UnityEngine;

// Token: 0x02000060 RID: 96
public static class Debug
{
	// Token: 0x06000091 RID: 145
	public static void Assert(bool condition, object message = null)
	{
	}

	// Token: 0x06000097 RID: 151
	public static void Break()
	{
	}

	// Token: 0x17000040 RID: 64
	// (get) Token: 0x0600009D RID: 157
	public static bool isDebugBuild
	{
		get
		{
			// Always false, so code guarded by this property never runs.
			return false;
		}
	}

	// Token: 0x17000041 RID: 65
	// (get) Token: 0x0600009E RID: 158
	public static ILogger logger
	{
		get
		{
			// _logger is never assigned here, so this returns null.
			return Debug._logger;
		}
	}

	// Token: 0x060000A2 RID: 162
	public static void Log(object message)
	{
	}

	// Token: 0x060000A3 RID: 163
	public static void Log(object message, object context)
	{
	}

	// Token: 0x060000AA RID: 170
	public static void LogWarning(object message)
	{
	}

	// Token: 0x060000AB RID: 171
	public static void LogWarning(object message, object context)
	{
	}

	// Token: 0x060000AD RID: 173
	public static void LogError(object message)
	{
	}

	// Token: 0x060000AE RID: 174
	public static void LogError(object message, object context)
	{
	}

	// Token: 0x0400004B RID: 75
	private static ILogger _logger;
}
