// Stand-in for the game's server: one player's state, kept in memory while the server runs, and the
// reply blocks built from it (user_status, user_stone, user_units, merge_user_rods, ...).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public class User
	{
		public int Id;
		public string AuthKey, Name, OpenUniqueId, SecurityKey, SharedKey;
		public int Exp, Rank = 1, Coin, BondsPoint, Stamina, MaxUnit, PriestessPoint, TutorialStep;
		public DateTime StaminaAt;
		public int StonePaid, StoneFree;
		/// <summary>Units in reply form (number, unit_masters_id, level, exp, plus_*, ...).</summary>
		public List<D> Units = new List<D>();
		public int NextUnit = 1;
		/// <summary>Rods in reply form (user_rods_number, rod_masters_id, extend_stage).</summary>
		public List<D> Rods = new List<D>();
		public int NextRod = 1;
		public Dictionary<int, int> Materials = new Dictionary<int, int>();
		/// <summary>Teams: number -> (rod number, main unit numbers, sub unit numbers).</summary>
		public SortedDictionary<int, Team> Teams = new SortedDictionary<int, Team>();
		/// <summary>Cleared stages per "questType:group" (world, weekday area or event term): stage id -> {area id, directive flags 1..3}.</summary>
		public Dictionary<string, SortedDictionary<int, int[]>> Cleared = new Dictionary<string, SortedDictionary<int, int[]>>();
		/// <summary>The quest being played (quest/start .. set_result/retire), or null.</summary>
		public D Active;
		public Dictionary<int, D> Trials = new Dictionary<int, D>();
		public Dictionary<int, int> GachaSteps = new Dictionary<int, int>();
		public Dictionary<int, DateTime> GachaStepAt = new Dictionary<int, DateTime>();
		public Dictionary<int, DateTime> WeekdayOpen = new Dictionary<int, DateTime>();
		public Dictionary<int, List<int>> ShopBought = new Dictionary<int, List<int>>();
		public List<D> Mails = new List<D>();
		public int NextMail = 1;
		public DateTime LastLogin = DateTime.MinValue, LastAction;
		public int TotalLogins, ContinuityLogins;
		public HashSet<int> Album = new HashSet<int>();
		public int HelperMain, HelperSub;
		public Dictionary<string, D> Charges = new Dictionary<string, D>();
		public int BirthYear, BirthMonth;
		public Dictionary<int, int> RankingPoints = new Dictionary<int, int>();
		public string InformationRead = string.Empty;
	}

	public class Team
	{
		public int Rod;
		public List<int> Main = new List<int>(), Sub = new List<int>();
	}

	public partial class GameServer
	{
		readonly Dictionary<int, User> users = new Dictionary<int, User>();
		/// <summary>native session id -> shared security key (from bridge session create).</summary>
		readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		readonly HashSet<string> nativeTokens = new HashSet<string>();
		int nextUserId = 100001;

		internal D Constants { get { return Rows("constant_masters").FirstOrDefault(r => I(r, "operation_mode_type") == 1) ?? new D(); } }

		internal D RankRow(int rank)
		{
			return Rows("rank_calculate_masters").Where(r => I(r, "rank") <= rank).OrderBy(r => I(r, "rank")).LastOrDefault() ?? new D();
		}

		internal int MaxStamina(User u) { return Math.Max(1, I(RankRow(u.Rank), "stamina")); }

		/// <summary>Brings stamina up to date with the time passed since the last recovery tick.</summary>
		internal void Recover(User u, DateTime now)
		{
			int sec = Math.Max(1, I(Constants, "stamina_recovery_seconds"));
			int max = MaxStamina(u);
			if (u.Stamina >= max) { u.StaminaAt = now; return; }
			int ticks = (int)((now - u.StaminaAt).TotalSeconds / sec);
			if (ticks <= 0) return;
			u.Stamina = Math.Min(max, u.Stamina + ticks);
			u.StaminaAt = u.Stamina >= max ? now : u.StaminaAt.AddSeconds(ticks * sec);
		}

		internal User U(Req q)
		{
			User u;
			if (!users.TryGetValue(q.I("user_masters_id"), out u) || u.AuthKey != q.S("auth_key")) throw new ApiError(ResCodeDefine.NO_USER_MASTERS, "user not found");
			Recover(u, q.Now);
			u.LastAction = q.Now;
			return u;
		}

		internal D Status(User u)
		{
			D rank = RankRow(u.Rank);
			return new D
			{
				{ "exp", u.Exp }, { "rank", u.Rank }, { "coin", u.Coin }, { "bonds_point", u.BondsPoint },
				{ "now_stamina", u.Stamina }, { "max_stamina", MaxStamina(u) },
				{ "recovery_seconds", Math.Max(1, I(Constants, "stamina_recovery_seconds")) },
				{ "previous_recovery_datetime", Date(u.StaminaAt) },
				{ "max_friend", I(rank, "max_friend") }, { "max_unit", u.MaxUnit },
				{ "priestess_point", u.PriestessPoint }, { "open_unique_id", u.OpenUniqueId },
			};
		}

		internal D Stone(User u) { return new D { { "possession_number", u.StonePaid }, { "possession_number_free", u.StoneFree } }; }

		internal int Stones(User u) { return u.StonePaid + u.StoneFree; }

		/// <summary>Spends stones, free ones first.</summary>
		internal void SpendStones(User u, int n)
		{
			if (Stones(u) < n) throw new ApiError(ResCodeDefine.STONE_NOT_ENOUGH, "not enough stones");
			int free = Math.Min(u.StoneFree, n);
			u.StoneFree -= free;
			u.StonePaid -= n - free;
		}

		internal void SpendCoin(User u, int n)
		{
			if (u.Coin < n) throw new ApiError(ResCodeDefine.COIN_NOT_ENOUGH, "not enough coin");
			u.Coin -= n;
		}

		internal void AddCoin(User u, int n) { u.Coin = Math.Min(Math.Max(I(Constants, "coin_max"), 1) , u.Coin + n); }

		internal L UnitsJson(User u)
		{
			L l = new L();
			foreach (D unit in u.Units)
			{
				D r = (D)Clone(unit);
				int n = I(unit, "number");
				r["user_team_number"] = u.Teams.Where(t => t.Value.Main.Contains(n) || t.Value.Sub.Contains(n)).Select(t => t.Key).FirstOrDefault();
				r["is_set_helper"] = n == u.HelperMain ? 1 : n == u.HelperSub ? 2 : 0;
				l.Add(r);
			}
			return l;
		}

		internal D Unit(User u, int number)
		{
			D unit = u.Units.FirstOrDefault(x => I(x, "number") == number);
			if (unit == null) throw new ApiError(ResCodeDefine.NO_EXIST_UNIT_NUMBER, "no such unit");
			return unit;
		}

		/// <summary>Gives a unit of the master id; it lands in the box and in the album.</summary>
		internal D AddUnit(User u, int unitMastersId, int level = 1)
		{
			D m = Row("unit_masters", unitMastersId) ?? new D();
			D unit = new D
			{
				{ "number", u.NextUnit++ }, { "unit_masters_id", unitMastersId }, { "level", level }, { "exp", 0 },
				{ "active_skill_lv", 1 }, { "plus_hp", 0 }, { "plus_attack", 0 }, { "plus_recovery", 0 },
				{ "is_set_favorite", 0 }, { "user_unit_passive_skills", new L() },
			};
			for (int i = 1; i <= 5; i++)
			{
				unit["target_0" + i + "__enemy_unit_masters_album_no"] = I(m, "target_0" + i + "__enemy_unit_masters_album_no");
				unit["target_0" + i + "__subjugation_flag"] = 0;
			}
			u.Units.Add(unit);
			u.Album.Add(I(m, "album_no"));
			return unit;
		}

		internal L RodsJson(User u)
		{
			L l = new L();
			foreach (D rod in u.Rods)
			{
				D r = (D)Clone(rod);
				r["is_set_team"] = u.Teams.Values.Any(t => t.Rod == I(rod, "user_rods_number")) ? 1 : 0;
				l.Add(r);
			}
			return l;
		}

		internal D AddRod(User u, int rodMastersId)
		{
			D m = Row("rod_masters", rodMastersId) ?? new D();
			D rod = new D { { "user_rods_number", u.NextRod++ }, { "rod_masters_id", rodMastersId }, { "extend_stage", I(m, "extend_stage") } };
			u.Rods.Add(rod);
			return rod;
		}

		internal int RodMastersId(User u, int rodNumber)
		{
			D rod = u.Rods.FirstOrDefault(r => I(r, "user_rods_number") == rodNumber);
			return rod == null ? 0 : I(rod, "rod_masters_id");
		}

		internal L TeamsJson(User u)
		{
			L l = new L();
			foreach (KeyValuePair<int, Team> t in u.Teams)
			{
				// Every slot is listed (0 = empty); sub slots number on after the main ones, as the client reads them.
				int slots = Math.Max(4, Math.Max(t.Value.Main.Count, t.Value.Sub.Count));
				L members = new L();
				for (int i = 0; i < slots; i++) members.Add(new D { { "order_number", i + 1 }, { "team_type", 1 }, { "user_units_number", i < t.Value.Main.Count ? Math.Max(0, t.Value.Main[i]) : 0 } });
				for (int i = 0; i < slots; i++) members.Add(new D { { "order_number", slots + i + 1 }, { "team_type", 2 }, { "user_units_number", i < t.Value.Sub.Count ? Math.Max(0, t.Value.Sub[i]) : 0 } });
				l.Add(new D { { "user_teams_number", t.Key }, { "rod_masters_id", RodMastersId(u, t.Value.Rod) }, { "user_rods_number", t.Value.Rod }, { "user_team_units", members } });
			}
			return l;
		}

		internal L MaterialsJson(User u)
		{
			return u.Materials.Select(m => (object)new D { { "rod_material_masters_id", m.Key }, { "possession_number", m.Value } }).ToList();
		}

		/// <summary>Materials with their master text (merge_user_rod_materials).</summary>
		internal L MergeMaterialsJson(User u)
		{
			L l = new L();
			foreach (KeyValuePair<int, int> m in u.Materials)
			{
				D r = Row("rod_material_masters", m.Key) ?? new D();
				l.Add(new D
				{
					{ "rod_material_masters_id", m.Key }, { "possession_number", m.Value }, { "name", Str(r, "name") },
					{ "ingame_text", Str(r, "ingame_text") }, { "graphic_no", I(r, "graphic_no") }, { "rod_material_rarity_masters_id", I(r, "rod_material_rarity_masters_id") },
				});
			}
			return l;
		}

		internal void AddMaterial(User u, int id, int n)
		{
			int have;
			u.Materials.TryGetValue(id, out have);
			u.Materials[id] = have + n;
		}

		/// <summary>merge_user_quest_progresses: one row per quest type and world played.</summary>
		internal L ProgressJson(User u)
		{
			L l = new L();
			foreach (KeyValuePair<string, SortedDictionary<int, int[]>> c in u.Cleared)
			{
				string[] k = c.Key.Split(':');
				int type = int.Parse(k[0]), world = int.Parse(k[1]);
				if (type > 1) continue;
				l.Add(new D
				{
					{ "quest_type_masters_id", type }, { "quest_world_masters_id", world },
					{ "stage_information_ssv", Ssv(c.Value) }, { "world_clear_flag", WorldCleared(u, type, world) ? 1 : 0 },
				});
			}
			return l;
		}

		/// <summary>"area,stage,flag1,flag2,flag3" per cleared stage, joined by ';'.</summary>
		internal static string Ssv(SortedDictionary<int, int[]> stages)
		{
			return string.Join(";", stages.Select(s => s.Value[0] + "," + s.Key + "," + s.Value[1] + "," + s.Value[2] + "," + s.Value[3]));
		}

		internal SortedDictionary<int, int[]> ClearedOf(User u, int type, int group)
		{
			SortedDictionary<int, int[]> done;
			if (!u.Cleared.TryGetValue(type + ":" + group, out done)) u.Cleared[type + ":" + group] = done = new SortedDictionary<int, int[]>();
			return done;
		}

		internal bool WorldCleared(User u, int type, int world)
		{
			SortedDictionary<int, int[]> done;
			if (!u.Cleared.TryGetValue(type + ":" + world, out done)) return false;
			List<D> stages = Rows("main_quest_stage_masters").Where(s => I(s, "main_quest_world_masters_id") == world).ToList();
			return stages.Count > 0 && stages.All(s => done.ContainsKey(I(s, "id")));
		}

		/// <summary>Grants one reward item (item_category_type_masters_id, masters_id, value).</summary>
		internal void Grant(User u, int category, int mastersId, int value)
		{
			switch ((ItemDefineManager.ItemCategoryType)category)
			{
				case ItemDefineManager.ItemCategoryType.CompensationCurrency: u.StoneFree += value; break;
				case ItemDefineManager.ItemCategoryType.FreeCurrency: u.Coin += value; break;
				case ItemDefineManager.ItemCategoryType.BondsPoint: u.BondsPoint += value; break;
				case ItemDefineManager.ItemCategoryType.PriestessPoint: u.PriestessPoint += value; break;
				case ItemDefineManager.ItemCategoryType.Unit: for (int i = 0; i < Math.Max(1, value); i++) AddUnit(u, mastersId); break;
				case ItemDefineManager.ItemCategoryType.Rod: if (!u.Rods.Any(r => I(r, "rod_masters_id") == mastersId)) AddRod(u, mastersId); break;
				case ItemDefineManager.ItemCategoryType.RodMaterial: AddMaterial(u, mastersId, value); break;
			}
		}

		internal static D Item(int category, int mastersId, int value)
		{
			return new D { { "item_category_type_masters_id", category }, { "masters_id", mastersId }, { "value", value } };
		}
	}
}
