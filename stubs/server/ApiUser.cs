// Stand-in for the game's server: user/*, bridge native session, info/*, etc/*, link/*, download/*
// and debug endpoints (sign-up, login, keys, version checks, master data addresses).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public partial class GameServer
	{
		/// <summary>
		/// While non-zero, every API call answers this res code with FailMsg: 55 or 56 maintenance, 82 an
		/// outdated app, -4 a failed load the player may retry. FailCount &gt; 0 clears it after that many
		/// calls. From the start: env GAME_SERVER_FAIL_RES, GAME_SERVER_FAIL_MSG, GAME_SERVER_FAIL_COUNT.
		/// </summary>
		public int FailRes = EnvInt("GAME_SERVER_FAIL_RES"), FailCount = EnvInt("GAME_SERVER_FAIL_COUNT");
		public string FailMsg = Environment.GetEnvironmentVariable("GAME_SERVER_FAIL_MSG") ?? string.Empty;
		/// <summary>The app version info/get_version answers (env GAME_SERVER_APP_VERSION); null: data/server.json's.</summary>
		public string AppVersion = Environment.GetEnvironmentVariable("GAME_SERVER_APP_VERSION");
		// Devices: native session -> device uuid, device uuid -> user, transfer code -> user, uuids whose account moved away.
		readonly Dictionary<string, string> sessionUuid = new Dictionary<string, string>();
		readonly Dictionary<string, int> uuidUser = new Dictionary<string, int>(), transferCodes = new Dictionary<string, int>();
		readonly HashSet<string> movedUuids = new HashSet<string>();

		static int EnvInt(string name) { int v; int.TryParse(Environment.GetEnvironmentVariable(name), out v); return v; }

		void Fail()
		{
			if (FailRes == 0) return;
			int res = FailRes;
			if (FailCount > 0 && --FailCount == 0) FailRes = 0;
			throw new ApiError(res, FailMsg);
		}

		/// <summary>The transfer pages the bridge url opens: type 1 gives the device's account a code, type 2 moves it here with the code.</summary>
		string Web(System.Collections.Specialized.NameValueCollection p)
		{
			string uuid = p["uuid"] ?? string.Empty, code = p["code"];
			int id;
			if (p["type"] == "1")
			{
				if (!uuidUser.TryGetValue(uuid, out id)) return "No account on this device.";
				code = NewKey(8);
				transferCodes[code] = id;
				return "Transfer code: " + code;
			}
			if (string.IsNullOrEmpty(code)) return "Enter the transfer code of the old device (code).";
			if (!transferCodes.TryGetValue(code, out id)) return "Unknown transfer code.";
			transferCodes.Remove(code);
			foreach (string old in uuidUser.Where(kv => kv.Value == id).Select(kv => kv.Key).ToList()) { uuidUser.Remove(old); movedUuids.Add(old); }
			uuidUser[uuid] = id;
			return "Account " + users[id].Name + " moved to this device.";
		}

		string NewKey(int length)
		{
			const string chars = "abcdefghijklmnopqrstuvwxyz0123456789";
			char[] c = new char[length];
			for (int i = 0; i < length; i++) c[i] = chars[rng.Next(chars.Length)];
			return new string(c);
		}

		/// <summary>A new player: default stones, coin and box size, the first gift rod, the given units in team 1.</summary>
		internal User NewUser(string name, L units, DateTime now)
		{
			D c = Constants;
			User u = new User
			{
				Id = nextUserId++, AuthKey = NewKey(40), Name = name, OpenUniqueId = rng.Next(100000000, 999999999).ToString(),
				StoneFree = I(c, "default_stone_free"), Coin = I(c, "default_coin"), MaxUnit = I(c, "default_user_unit_max"),
				StaminaAt = now, LastAction = now,
			};
			u.Stamina = MaxStamina(u);
			users[u.Id] = u;
			int rod = I(c, "first_gift_rod_masters_id");
			if (rod != 0) AddRod(u, rod);
			for (int t = 1; t <= Math.Max(1, I(c, "team_max")); t++) u.Teams[t] = new Team { Rod = u.Rods.Count > 0 ? 1 : 0 };
			foreach (object id in units) u.Teams[1].Main.Add(I(AddUnit(u, Convert.ToInt32(id)), "number"));
			return u;
		}

		void RegisterUser()
		{
			// Players that are there from the start (helpers, someone to befriend).
			foreach (D npc in Rows("npc_users")) NewUser(Str(npc, "name"), (L)npc["units"], DateTime.Now).Rank = I(npc, "rank");

			Register("info/get_version.php", q =>
			{
				D v = (D)Data["version"];
				q.Reply["version"] = AppVersion ?? Str(v, "version");
				q.Reply["url"] = Str(v, "url");
				q.Reply["message"] = Str(v, "message");
				q.Reply["primary_flag"] = I(v, "primary_flag");
				q.Reply["for_review_flag"] = I(v, "for_review_flag");
			});

			Register("user/get_native_token.php", q =>
			{
				string token = NewKey(32);
				nativeTokens.Add(token);
				q.Reply["native_token"] = token;
				q.Reply["native_session_create_url"] = BaseUrl + "bridge/native/session/create";
			});

			Register("bridge/native/session/create", q =>
			{
				if (!nativeTokens.Remove(q.S("native_token"))) throw new ApiError(ResCodeDefine.KEY_NG, "unknown native token");
				string id = NewKey(32), key = NewKey(32);
				sessions[id] = key;
				sessionUuid[id] = q.S("uuid");
				q.Reply["native_session_id"] = id;
				q.Reply["shared_security_key"] = key;
			});

			Register("user/create.php", q =>
			{
				string name = q.S("name");
				if (string.IsNullOrEmpty(name) || Rows("ng_word_masters").Any(w => Str(w, "check_word").Length > 0 && name.Contains(Str(w, "check_word"))))
					throw new ApiError(ResCodeDefine.NAME_NG, "name not allowed");
				if (!sessions.ContainsKey(q.S("native_session_id"))) throw new ApiError(ResCodeDefine.KEY_NG, "unknown native session");
				User u = NewUser(name, (L)Data["initial_units"], q.Now);
				foreach (object id in (L)Data["initial_box_units"]) AddUnit(u, Convert.ToInt32(id));
				string uuid = sessionUuid[q.S("native_session_id")];
				if (uuid.Length > 0) uuidUser[uuid] = u.Id;
				foreach (D m in Rows("welcome_mails")) SendMail(u, Str(m, "title"), Str(m, "message"), (L)Clone(m["items"]), q.Now);
				q.Reply["user_masters_id"] = u.Id;
				q.Reply["auth_key"] = u.AuthKey;
			});

			Register("user/login.php", q =>
			{
				string key, uuid;
				int moved;
				if (!sessions.TryGetValue(q.S("native_session_id"), out key)) throw new ApiError(ResCodeDefine.KEY_NG, "unknown native session");
				uuid = sessionUuid[q.S("native_session_id")];
				if (movedUuids.Contains(uuid)) throw new ApiError(ResCodeDefine.ALREADY_ACCOUNT_INHERITED, "this account was moved to another device");
				// A device that took an account over logs in by its uuid alone.
				if (q.I("user_masters_id") == 0 && uuidUser.TryGetValue(uuid, out moved)) { q.Form["user_masters_id"] = moved.ToString(); q.Form["auth_key"] = users[moved].AuthKey; }
				User u = U(q);
				u.SharedKey = key;
				bool firstToday = u.LastLogin.Date != q.Now.Date;
				if (firstToday)
				{
					u.ContinuityLogins = u.LastLogin.Date == q.Now.Date.AddDays(-1) ? u.ContinuityLogins + 1 : 1;
					u.TotalLogins++;
				}
				u.LastLogin = q.Now;
				D r = q.Reply;
				r["user_master"] = new D { { "id", u.Id }, { "name", u.Name }, { "auth_key", u.AuthKey } };
				r["total_login_reward_flag"] = firstToday ? 1 : 0;
				if (firstToday)
				{
					List<D> bonus = Rows("login_bonus_reward_priority_masters");
					if (bonus.Count > 0)
					{
						D b = bonus[rng.Next(bonus.Count)];
						u.StoneFree += I(b, "grant_stone");
						u.PriestessPoint += I(b, "grant_priestess_point");
						r["login_bonus_reward_priority_master"] = Clone(b);
					}
				}
				r["tutorial_step"] = u.TutorialStep;
				r["user_status"] = Status(u);
				r["user_stone"] = Stone(u);
				r["merge_user_teams"] = TeamsJson(u);
				r["merge_user_rods"] = RodsJson(u);
				r["user_rod_materials"] = MaterialsJson(u);
				r["user_units"] = UnitsJson(u);
				r["merge_user_quest_progresses"] = ProgressJson(u);
				r["information_masters"] = Clone(Data["information_masters"]);
				r["user_login_manager"] = new D { { "last_login_datetime", Date(u.LastLogin) }, { "total_login_count", u.TotalLogins }, { "continuity_login_count", u.ContinuityLogins } };
			});

			Register("user/set_security_key.php", q =>
			{
				User u = U(q);
				if (q.I("change_flag") == 1 || string.IsNullOrEmpty(u.SecurityKey)) u.SecurityKey = NewKey(16);
				q.Reply["security_key"] = u.SecurityKey;
			});

			Register("user/fix_security_key.php", q => { q.Reply["security_key"] = U(q).SecurityKey; });

			Register("user/get_bridge_url.php", q =>
			{
				q.Reply["bridge_url"] = BaseUrl + "bridge/web?type=" + q.I("type") + "&uuid={UUID}&platform={typeId}";
			});

			Register("user/search.php", q =>
			{
				User u = U(q);
				User t = users.Values.FirstOrDefault(x => x.OpenUniqueId == q.S("open_unique_id") && x != u);
				if (t == null) throw new ApiError(ResCodeDefine.SEARCH_ID_FAILD, "no user with this id");
				q.Reply["merge_user_status"] = new D
				{
					{ "user_masters_id", t.Id }, { "user_name", t.Name }, { "rank", t.Rank },
					{ "is_friend", FriendOf(u, t) != null && I(FriendOf(u, t), "status") == FriendAccepted ? 1 : 0 },
					{ "main_user_unit", LeaderUnit(t) },
				};
			});

			Register("user/set_helper_icon.php", q =>
			{
				User u = U(q);
				int main = q.I("main_user_units_number"), sub = q.I("sub_user_units_number");
				if (main != 0) Unit(u, main);
				if (sub != 0) Unit(u, sub);
				u.HelperMain = main;
				u.HelperSub = sub;
			});

			Register("user/set_tutorial_step.php", q =>
			{
				User u = U(q);
				int step = q.I("progress_no");
				// The tutorial gacha was drawn by gacha/get_prize; is_gacha_confirm only confirms it. A step's
				// rewards (tutorial_step_rewards in server.json) are given when the step is first reached.
				L items = new L();
				if (step > u.TutorialStep)
					foreach (D w in Rows("tutorial_step_rewards").Where(w => I(w, "progress_no") == step))
					{
						Grant(u, I(w, "item_category_type_masters_id"), I(w, "masters_id"), I(w, "value"));
						items.Add(Item(I(w, "item_category_type_masters_id"), I(w, "masters_id"), I(w, "value")));
					}
				u.TutorialStep = Math.Max(u.TutorialStep, step);
				D r = q.Reply;
				r["user_status"] = Status(u);
				r["user_units"] = UnitsJson(u);
				r["user_stone"] = Stone(u);
				r["merge_user_rods"] = RodsJson(u);
				r["user_rod_materials"] = MaterialsJson(u);
				r["item_list"] = items;
				r["gacha_prize_masters"] = new L();
			});

			Register("user/set_user_profile.php", q =>
			{
				User u = U(q);
				string name = q.S("name");
				if (string.IsNullOrEmpty(name) || Rows("ng_word_masters").Any(w => Str(w, "check_word").Length > 0 && name.Contains(Str(w, "check_word"))))
					throw new ApiError(ResCodeDefine.NAME_NG, "name not allowed");
				u.Name = name;
			});

			Register("info/get_asset_version.php", q =>
			{
				q.Reply["domain"] = BaseUrl.TrimEnd('/');
				q.Reply["asset_version_list"] = Clone(Data["asset_version_list"]);
			});

			Register("info/get_information_list.php", q =>
			{
				User u = U(q);
				L infos = (L)Clone(Data["information_masters"]);
				q.Reply["information_masters"] = infos;
				// The ids read before this call; after it, all are read.
				q.Reply["user_information_managers"] = new D { { "information_masters_ids_csv", u.InformationRead } };
				u.InformationRead = string.Join(",", infos.Select(i => I((D)i, "id")));
			});

			Register("info/get_home_banner_list.php", q =>
			{
				U(q);
				q.Reply["home_banner_list"] = Open(Data["home_banner_list"], q.Now);
			});

			Register("etc/get_user_info.php", q =>
			{
				User u = U(q);
				q.Reply["user_master"] = new D { { "id", u.Id }, { "name", u.Name }, { "auth_key", u.AuthKey } };
				q.Reply["user_status"] = Status(u);
				q.Reply["user_login_manager"] = new D { { "last_login_datetime", Date(u.LastLogin) }, { "total_login_count", u.TotalLogins }, { "continuity_login_count", u.ContinuityLogins } };
			});

			Register("etc/get_have_list.php", q => { q.Reply["merge_user_rod_materials"] = MergeMaterialsJson(U(q)); });

			Register("etc/get_inquiry_info.php", q => { q.Reply["native_tag_name"] = "user" + U(q).Id; });

			Register("etc/get_enable_function_list.php", q => { U(q); q.Reply["enable_function_masters"] = Clone(Data["enable_function_masters"]); });

			Register("link/get_review_url.php", q => { U(q); q.Reply["url"] = Str((D)Data["version"], "review_url"); });

			Register("download/get_data_base", q =>
			{
				U(q);
				q.Reply["master_var"] = MasterVersion;
				q.Reply["daily_var"] = DailyVersion;
				q.Reply["master_url"] = BaseUrl + "download/master/master.json";
				q.Reply["daily_url"] = BaseUrl + "download/master/daily.json";
			});

			Register("debug/basic_auth/test_basic_auth", q => { });
		}

		/// <summary>Rows of a list whose open/close datetimes include now.</summary>
		internal L Open(object list, DateTime now)
		{
			L l = new L();
			foreach (D r in ((L)list).OfType<D>())
			{
				DateTime o, c;
				if (r.ContainsKey("open_datetime") && DateTime.TryParse(Str(r, "open_datetime"), out o) && o > now) continue;
				if (r.ContainsKey("close_datetime") && DateTime.TryParse(Str(r, "close_datetime"), out c) && c < now) continue;
				l.Add(Clone(r));
			}
			return l;
		}
	}
}
