// Stand-in for the sign-in and achievements service that SocialAPIManager talks to. The service sets up,
// but nobody is signed in: sign-in answers false, and achievement reports are refused. It records the
// achievement ids it is sent and how often its board was asked for.
using System;
using System.Collections.Generic;

namespace SocialClient
{
	public delegate void FinishedInitializeCallback(bool success);
	public delegate void FinishedLoginCallback(bool result);

	public static class SocialService
	{
		public static bool IsSignedIn { get; private set; }
		public static int BoardRequests;
		public static readonly List<string> Reported = new List<string>();

		public static void Initialize(FinishedInitializeCallback callback) { callback(true); }
		public static void Login(FinishedLoginCallback callback) { IsSignedIn = false; callback(false); }
		public static void ShowAchievements() { BoardRequests++; }

		public static void UnlockAchievement(string achievementId, Action<bool> callback)
		{
			Reported.Add(achievementId);
			callback(IsSignedIn);
		}
	}
}
