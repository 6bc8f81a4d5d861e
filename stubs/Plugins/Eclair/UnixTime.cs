// Stand-in for the Eclair utility library's UnixTime helper: Unix-epoch clock arithmetic on the system clock.
using System;

namespace Eclair
{
	public static class UnixTime
	{
		static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>Whole seconds since the Unix epoch. The count is the same in every zone; isLocal only
		/// says the caller reads it against local time (see UnixTimeToDateTime).</summary>
		public static long Now(bool isLocal)
		{
			return (long)(DateTime.UtcNow - Epoch).TotalSeconds;
		}

		/// <summary>100-nanosecond ticks since the Unix epoch (microseconds times 10, as APIManager expects).</summary>
		public static long NowTicks()
		{
			return (DateTime.UtcNow - Epoch).Ticks;
		}

		/// <summary>Seconds since the epoch as a DateTime: local time when toLocal, else UTC.</summary>
		public static DateTime UnixTimeToDateTime(long unixTime, bool toLocal)
		{
			DateTime utc = Epoch.AddSeconds(unixTime);
			return toLocal ? utc.ToLocalTime() : utc;
		}
	}
}
