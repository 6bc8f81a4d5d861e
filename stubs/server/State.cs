// Stand-in for the game's server: its players' state kept in a file (StateFile, when set) so that a server
// started again by the next run of the start finds the same players. Written after each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public partial class GameServer
	{
		/// <summary>The file the players' state is read from at Start and written to after each request, or null.</summary>
		public string StateFile;

		static readonly string[] Kept = { "users", "sessions", "nativeTokens", "nextUserId", "friendships", "nextFriendship", "npcAsked", "sessionUuid", "uuidUser", "transferCodes", "movedUuids" };
		static readonly JsonSerializerOptions StateJson = new JsonSerializerOptions { IncludeFields = true, Converters = { new PlainValues() } };

		static FieldInfo Field(string name) { return typeof(GameServer).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic); }

		void LoadState()
		{
			if (StateFile == null || !File.Exists(StateFile)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(StateFile)))
				foreach (string name in Kept)
				{
					JsonElement e;
					if (doc.RootElement.TryGetProperty(name, out e)) Field(name).SetValue(this, e.Deserialize(Field(name).FieldType, StateJson));
				}
		}

		void SaveState()
		{
			if (StateFile == null) return;
			File.WriteAllText(StateFile, JsonSerializer.Serialize(Kept.ToDictionary(n => n, n => Field(n).GetValue(this)), StateJson));
		}

		/// <summary>Reads the values of reply rows back as the server keeps them: D, L, int/long/double, string, bool.</summary>
		class PlainValues : JsonConverter<object>
		{
			public override object Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
			{
				switch (r.TokenType)
				{
					case JsonTokenType.StartObject:
						D d = new D();
						while (r.Read() && r.TokenType != JsonTokenType.EndObject) { string k = r.GetString(); r.Read(); d[k] = Read(ref r, t, o); }
						return d;
					case JsonTokenType.StartArray:
						L l = new L();
						while (r.Read() && r.TokenType != JsonTokenType.EndArray) l.Add(Read(ref r, t, o));
						return l;
					case JsonTokenType.Number:
						int i; long n;
						if (r.TryGetInt32(out i)) return i;
						if (r.TryGetInt64(out n)) return n;
						return r.GetDouble();
					case JsonTokenType.String: return r.GetString();
					case JsonTokenType.True: return true;
					case JsonTokenType.False: return false;
					default: return null;
				}
			}

			public override void Write(Utf8JsonWriter w, object v, JsonSerializerOptions o) { JsonSerializer.Serialize(w, v, v.GetType(), o); }
		}
	}
}
