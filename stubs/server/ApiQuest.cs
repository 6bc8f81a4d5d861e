// Stand-in for the game's server: quest/* endpoints. Start takes stamina and lays out the stage's
// waves and enemies (with their drops), result grants exp, coin, drops, first-clear and directive
// rewards and records progress; retire/continue/recovery/release move stamina and stones.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	/// <summary>A stage of any quest type, found in the master or server data.</summary>
	public class Stage
	{
		public int Type, Id, Group, Area, Spend, Exp;
		public string Name;
		public D Row;
		public List<D> Waves = new List<D>();
	}

	public partial class GameServer
	{
		const int QuestMain = 1, QuestDailyRanking = 3, QuestPeriodRanking = 4, QuestEvent = 5, QuestWeekday = 6;

		static IEnumerable<D> List(D row, string key)
		{
			object v;
			return row != null && row.TryGetValue(key, out v) && v is L ? ((L)v).OfType<D>() : Enumerable.Empty<D>();
		}

		internal Stage FindStage(int type, int id)
		{
			if (type <= QuestMain)
			{
				D s = Row("main_quest_stage_masters", id);
				if (s == null) return null;
				return new Stage
				{
					Type = type, Id = id, Row = s, Group = I(s, "main_quest_world_masters_id"), Area = I(s, "main_quest_area_masters_id"),
					Spend = I(s, "spend_stamina"), Exp = I(s, "grant_experience_point"), Name = Str(s, "name"),
					Waves = Rows("main_quest_wave_masters").Where(w => I(w, "main_quest_stage_masters_id") == id).ToList(),
				};
			}
			foreach (Tuple<D, D> ta in EventAreas(type))
				foreach (D s in List(ta.Item2, "xxx_quest_stage_masters"))
					if (I(s, "id") == id)
						return new Stage
						{
							Type = type, Id = id, Row = s, Group = I(ta.Item1, "id"), Area = I(ta.Item2, "id"), Spend = I(s, "spend_stamina"),
							Exp = I(s, "grant_experience_point"), Name = Str(s, "name"), Waves = List(s, "xxx_quest_wave_masters").ToList(),
						};
			return null;
		}

		/// <summary>(group row, area row) pairs of a non-main quest type: weekday areas, event terms, ranking terms.</summary>
		IEnumerable<Tuple<D, D>> EventAreas(int type)
		{
			if (type == QuestWeekday)
				foreach (D a in Rows("merge_weekday_quest_area_masters")) yield return Tuple.Create(a, a);
			if (type == QuestEvent)
				foreach (D t in Rows("special_event_quest_term_masters")) yield return Tuple.Create(t, t["special_event_quest_area_master"] as D);
			if (type == QuestDailyRanking || type == QuestPeriodRanking)
				foreach (D t in Rows("merge_ranking_quest_term_masters"))
					if (I(t, "ranking_type") == RankingType(type)) yield return Tuple.Create(t, t["xxx_quest_area_master"] as D);
		}

		/// <summary>Ranking terms say 1 (daily) or 2 (period) where quests say 3 or 4.</summary>
		static int RankingType(int questType) { return questType == QuestDailyRanking ? 1 : 2; }

		bool IsOpen(D row, DateTime now)
		{
			DateTime o, c;
			if (DateTime.TryParse(Str(row, "open_datetime"), out o) && o > now) return false;
			if (DateTime.TryParse(Str(row, "close_datetime"), out c) && c < now) return false;
			return true;
		}

		/// <summary>A weekday area is open on its day of the week, or until the limit its release bought.</summary>
		DateTime WeekdayLimit(User u, D area, DateTime now)
		{
			DateTime bought;
			if (u.WeekdayOpen.TryGetValue(I(area, "id"), out bought) && bought > now) return bought;
			if (I(area, "week_no") == (int)now.DayOfWeek) return now.Date.AddDays(1).AddSeconds(-1);
			return DateTime.MinValue;
		}

		void RegisterQuest()
		{
			Register("quest/start.php", q =>
			{
				User u = U(q);
				if (u.Active != null) throw new ApiError(ResCodeDefine.ALREADY_ENTERED_QUEST, "a quest is already in progress");
				int type = q.I("quest_type_masters_id");
				Stage st = FindStage(type, q.I("quest_stage_masters_id"));
				if (st == null) throw new ApiError(ResCodeDefine.NO_STAGE_MASTER, "no such stage");
				if ((type == QuestEvent || type == QuestDailyRanking || type == QuestPeriodRanking) && !IsOpen(EventAreas(type).First(a => I(a.Item1, "id") == st.Group).Item1, q.Now))
					throw new ApiError(ResCodeDefine.QUEST_NOT_OPEN, "quest not open");
				if (type == QuestWeekday && WeekdayLimit(u, EventAreas(type).First(a => I(a.Item1, "id") == st.Group).Item1, q.Now) < q.Now)
					throw new ApiError(ResCodeDefine.QUEST_NOT_OPEN, "quest not open today");
				if (!u.Teams.ContainsKey(q.I("user_teams_number"))) throw new ApiError(ResCodeDefine.NO_EXIST_TEAM_NUMBER, "no such team");
				if (u.Stamina < st.Spend) throw new ApiError(ResCodeDefine.STAMINA_SHORTAGE, "not enough stamina");
				if (u.Stamina >= MaxStamina(u)) u.StaminaAt = q.Now;
				u.Stamina -= st.Spend;

				int helper = q.I("helper_user_masters_id");
				User h;
				int bonds = 0;
				if (helper != 0 && users.TryGetValue(helper, out h))
				{
					D f = FriendOf(u, h);
					bonds = I(Constants, f != null && I(f, "status") == FriendAccepted ? "grant_bonds_point_friend" : "grant_bonds_point_not_friend");
				}

				L enemies = new L();
				int dropRate = I((D)Data["version"], "drop_rate_percent");
				foreach (D e in Rows("quest_enemies").Where(e => I(e, "quest_type") == Math.Max(QuestMain, type) && I(e, "stage_id") == st.Id))
				{
					D m = Row("enemy_unit_masters", I(e, "enemy_unit_masters_id")) ?? new D();
					D r = (D)Clone(e);
					r["quest_enemies_masters_id"] = I(e, "id");
					// drop_value tells the client what falls: 0 nothing, 1 the slot-1 unit, 2 the slot-1 item.
					int roll = rng.Next(100);
					bool unit = I(m, "drop_slot01__unit_masters_id") != 0 && roll < dropRate;
					bool item = !unit && I(m, "drop_slot_01__masters_id") != 0 && roll < dropRate * 2;
					r["drop_value"] = unit ? 1 : item ? 2 : 0;
					r["drop_unit_slot_number"] = unit ? 1 : 0;
					r["drop_item_slot_number"] = item ? 1 : 0;
					if (!r.ContainsKey("drop_coin")) r["drop_coin"] = I(m, "coin");
					r["enemy_unit_masters"] = Clone(m);
					enemies.Add(r);
				}

				D start = new D
				{
					{ "all_wave", enemies.Select(e => I((D)e, "wave")).DefaultIfEmpty(0).Max() },
					{ "boss_flag", enemies.Any(e => I((D)e, "boss_flag") == 1) ? 1 : 0 },
					{ "merge_quest_enemies", enemies },
					{ "helper_user_masters_id", helper },
					{ "get_bonds_point", bonds },
					{ "quest_waves", st.Waves.Select(w => (object)new D { { "progress_number", I(w, "progress_number") }, { "command_type", I(w, "command_type") }, { "wave_index", I(w, "wave_index") } }).ToList() },
					{ "acquire_point", 0 },
					{ "daily_ranking_aggregate_term_masters_id", type == QuestDailyRanking ? st.Group : 0 },
					{ "xxx_quest_term_masters_id", type == QuestEvent || type == QuestPeriodRanking ? st.Group : 0 },
				};
				u.Active = new D
				{
					{ "start", start }, { "quest_type_masters_id", type }, { "quest_stage_masters_id", st.Id },
					{ "user_teams_number", q.I("user_teams_number") }, { "user_units_ssv", q.S("user_units_ssv") }, { "continues", 0 },
				};
				foreach (KeyValuePair<string, object> kv in start) q.Reply[kv.Key] = kv.Value;
				q.Reply["user_status"] = Status(u);
			});

			Register("quest/get_quest_temporary.php", q =>
			{
				User u = U(q);
				if (u.Active == null) throw new ApiError(ResCodeDefine.SERVER_ERR_GENERIC_NONE_DATA, "no quest in progress");
				foreach (KeyValuePair<string, object> kv in (D)u.Active["start"]) q.Reply[kv.Key] = kv.Value;
				q.Reply["user_status"] = Status(u);
				foreach (string k in new[] { "quest_type_masters_id", "quest_stage_masters_id", "user_teams_number", "user_units_ssv" }) q.Reply[k] = u.Active[k];
			});

			Register("quest/continue_quest.php", q =>
			{
				User u = U(q);
				if (u.Active == null) throw new ApiError(ResCodeDefine.NO_PROGRESS, "no quest in progress");
				SpendStones(u, I(Constants, "spend_stone_continue"));
				u.Active["continues"] = I(u.Active, "continues") + 1;
				q.Reply["user_stone"] = Stone(u);
			});

			Register("quest/retire.php", q =>
			{
				User u = U(q);
				if (u.Active == null) throw new ApiError(ResCodeDefine.NO_PROGRESS, "no quest in progress");
				u.Active = null;
			});

			Register("quest/set_result.php", q =>
			{
				User u = U(q);
				if (u.Active == null) throw new ApiError(ResCodeDefine.NO_PROGRESS, "no quest in progress");
				D active = u.Active, start = (D)active["start"];
				u.Active = null;
				Stage st = FindStage(I(active, "quest_type_masters_id"), I(active, "quest_stage_masters_id"));
				D r = q.Reply;
				D play = new D();
				try { play = Parse(q.S("play_info_json")) as D ?? new D(); } catch (Exception) { }

				// Exp and rank.
				u.Exp += st.Exp;
				int cap = Math.Max(1, I(Constants, "user_rank_cap"));
				D next;
				while (u.Rank < cap && (next = Rows("rank_calculate_masters").FirstOrDefault(x => I(x, "rank") == u.Rank + 1)) != null && u.Exp >= I(next, "need_exp"))
				{
					u.Rank++;
					u.Stamina = Math.Max(u.Stamina, MaxStamina(u));
				}
				D nextRow = Rows("rank_calculate_masters").FirstOrDefault(x => I(x, "rank") == u.Rank + 1);

				// Drops of the enemies laid out at start.
				int coin = 0;
				L unitsGot = new L(), itemsGot = new L();
				foreach (D e in ((L)start["merge_quest_enemies"]).OfType<D>())
				{
					D m = (D)e["enemy_unit_masters"];
					coin += I(e, "drop_coin");
					int us = I(e, "drop_unit_slot_number");
					if (us != 0)
					{
						D unit = AddUnit(u, I(m, "drop_slot0" + us + "__unit_masters_id"));
						unitsGot.Add(new D
						{
							{ "unit_masters_id", I(unit, "unit_masters_id") }, { "user_units_number", I(unit, "number") }, { "level", I(unit, "level") },
							{ "plus_hp", 0 }, { "plus_attack", 0 }, { "plus_recovery", 0 }, { "active_skill_lv", 1 },
						});
					}
					int its = I(e, "drop_item_slot_number");
					if (its != 0)
					{
						int cat = I(m, "drop_slot_0" + its + "__item_category_type_masters_id"), id = I(m, "drop_slot_0" + its + "__masters_id");
						Grant(u, cat, id, 1);
						itemsGot.Add(new D { { "item_category_masters_id", cat }, { "masters_id", id }, { "quantity", 1 } });
					}
					foreach (D unit in u.Units)
						for (int i = 1; i <= 5; i++)
							if (I(unit, "target_0" + i + "__enemy_unit_masters_album_no") == I(m, "album_no") && I(m, "album_no") != 0) unit["target_0" + i + "__subjugation_flag"] = 1;
				}
				coin = (int)(coin * Math.Max(F(Constants, "adjust_magnification_reward_coin"), 1.0));
				AddCoin(u, coin);
				int bonds = I(start, "get_bonds_point");
				u.BondsPoint += bonds;

				// First clear and directives.
				SortedDictionary<int, int[]> done = ClearedOf(u, st.Type, st.Group);
				bool first = !done.ContainsKey(st.Id);
				int[] flags = first ? new[] { st.Area, 0, 0, 0 } : done[st.Id];
				if (first && I(st.Row, "first_clear__item_category_type_masters_id") != 0)
				{
					Grant(u, I(st.Row, "first_clear__item_category_type_masters_id"), I(st.Row, "first_clear__masters_id"), I(st.Row, "first_clear_reward_value"));
					r["merge_first_clear_reward"] = new D
					{
						{ "item_category_type_masters_id_first_clear", I(st.Row, "first_clear__item_category_type_masters_id") },
						{ "masters_id", I(st.Row, "first_clear__masters_id") }, { "quantity", I(st.Row, "first_clear_reward_value") },
					};
				}
				D keys = (D)Data["directive_keys"];
				L directives = new L();
				string[] nth = { "first", "second", "third" };
				for (int i = 0; i < 3; i++)
				{
					int dir = I(st.Row, nth[i] + "_directive__directive_masters_id");
					if (dir == 0 || flags[i + 1] == 1) continue;
					string key = Str(keys, dir.ToString());
					if (key.Length == 0 || Str(play, key) != "1") continue;
					flags[i + 1] = 1;
					int cat = I(st.Row, nth[i] + "_directive__item_category_type_masters_id"), id = I(st.Row, nth[i] + "_directive__masters_id"), val = I(st.Row, nth[i] + "_directive_reward_value");
					Grant(u, cat, id, val);
					directives.Add(new D { { "item_category_type_masters_id", cat }, { "masters_id", id }, { "value", val }, { "directive_masters_id", dir } });
				}
				if (directives.Count > 0 && flags[1] == 1 && flags[2] == 1 && flags[3] == 1)
				{
					// All three done with this run: the completion prize comes last.
					int cat = I(st.Row, "directive_complete__item_category_type_masters_id"), id = I(st.Row, "directive_complete__masters_id"), val = I(st.Row, "directive_complete_reward_value");
					Grant(u, cat, id, val);
					directives.Add(new D { { "item_category_type_masters_id", cat }, { "masters_id", id }, { "value", val }, { "directive_masters_id", 0 } });
				}
				done[st.Id] = flags;
				CountTrials(u, "quest_clear", q.Now);

				// Ranking points.
				int points = 0;
				if (st.Type == QuestDailyRanking || st.Type == QuestPeriodRanking)
				{
					points = ((L)start["merge_quest_enemies"]).OfType<D>().Sum(e => I(e, "point"));
					int best;
					u.RankingPoints.TryGetValue(st.Group, out best);
					r["update_acquire_point_flag"] = points > best ? 1 : 0;
					if (points > best) u.RankingPoints[st.Group] = points;
					r["merge_user_ranking"] = new D { { "order_no", RankingOrder(u, st.Group) }, { "acquire_point", u.RankingPoints[st.Group] } };
				}

				User h;
				if (I(start, "helper_user_masters_id") != 0 && users.TryGetValue(I(start, "helper_user_masters_id"), out h))
				{
					D lead = LeaderUnit(h);
					D f = FriendOf(u, h);
					r["helper_information"] = new D
					{
						{ "name", h.Name }, { "friend_flag", f != null && I(f, "status") == FriendAccepted ? 1 : 0 }, { "user_rank", h.Rank },
						{ "unit_masters_id", I(lead, "unit_masters_id") }, { "unit_level", I(lead, "level") },
					};
				}
				r["quest_name"] = st.Name;
				r["get_coin"] = coin;
				r["get_exp"] = st.Exp;
				r["need_next_exp"] = nextRow == null ? 0 : Math.Max(0, I(nextRow, "need_exp") - u.Exp);
				r["get_bonds_point"] = bonds;
				r["reward_unit_list"] = unitsGot;
				r["reward_item_list"] = itemsGot;
				r["user_status"] = Status(u);
				r["user_stone"] = Stone(u);
				r["user_units"] = UnitsJson(u);
				r["user_rod_materials"] = MaterialsJson(u);
				r["merge_user_quest_progresses"] = ProgressJson(u);
				r["get_acquire_point"] = points;
				r["accumulation_point_reward_item_list"] = new L();
				r["merge_directive_rewards"] = directives;
				r["merge_user_rods"] = RodsJson(u);
			});

			Register("quest/get_clear_list.php", q =>
			{
				User u = U(q);
				int chapter = q.I("quest_chapter_masters_chapter_number"), number = q.I("quest_world_masters_world_number"), type = Math.Max(QuestMain, q.I("quest_type_masters_id"));
				L l = new L();
				foreach (D w in Rows("main_quest_world_masters").Where(w => I(w, "main_quest_chapter_masters_chapter_number") == chapter && I(w, "world_number") == number))
				{
					SortedDictionary<int, int[]> done;
					if (!u.Cleared.TryGetValue(type + ":" + I(w, "id"), out done) || done.Count == 0) continue;
					int last = done.Keys.Max();
					D stage = Row("main_quest_stage_masters", last);
					D area = Row("main_quest_area_masters", I(stage, "main_quest_area_masters_id"));
					l.Add(new D
					{
						{ "quest_world_masters_id", I(w, "id") }, { "world_clear_flag", WorldCleared(u, type, I(w, "id")) ? 1 : 0 },
						{ "lastest_clear_quest_area_masters_area_number", I(area, "area_number") }, { "lastest_clear_quest_stage_masters_id", last },
						{ "stage_information_ssv", Ssv(done) },
					});
				}
				q.Reply["merge_user_quest_progress_clear_list"] = l;
			});

			Register("quest/get_event_list.php", q =>
			{
				User u = U(q);
				q.Reply["merge_ranking_quest_term_masters"] = Open(Data["merge_ranking_quest_term_masters"], q.Now);
				L weekday = new L();
				foreach (D a in Rows("merge_weekday_quest_area_masters"))
				{
					D r = (D)Clone(a);
					DateTime limit = WeekdayLimit(u, a, q.Now);
					r["unlock"] = limit >= q.Now ? 1 : 0;
					r["limit_datetime"] = limit >= q.Now ? Date(limit) : string.Empty;
					weekday.Add(r);
				}
				q.Reply["merge_weekday_quest_area_masters"] = weekday;
				q.Reply["special_event_quest_term_masters"] = Open(Data["special_event_quest_term_masters"], q.Now);
			});

			Register("quest/get_event_clear_list.php", q =>
			{
				User u = U(q);
				L ranking = new L(), weekday = new L(), events = new L();
				foreach (KeyValuePair<string, SortedDictionary<int, int[]>> c in u.Cleared)
				{
					string[] k = c.Key.Split(':');
					int type = int.Parse(k[0]), group = int.Parse(k[1]);
					if (c.Value.Count == 0) continue;
					int last = c.Value.Keys.Max();
					if (type == QuestWeekday)
						weekday.Add(new D { { "weekday_quest_area_masters_id", group }, { "lastest_clear__weekly_quest_stage_masters_id", last }, { "stage_information_ssv", Ssv(c.Value) } });
					else if (type == QuestEvent)
						events.Add(new D { { "special_event_quest_term_masters_id", group }, { "lastest_clear__special_event_quest_stage_masters_id", last }, { "stage_information_ssv", Ssv(c.Value) } });
					else if (type == QuestDailyRanking || type == QuestPeriodRanking)
					{
						D term = Rows("merge_ranking_quest_term_masters").FirstOrDefault(t => I(t, "id") == group);
						ranking.Add(new D
						{
							{ "ranking_type", RankingType(type) }, { "xxx_ranking_quest_term_masters_id", group }, { "aggregate_type", I(term, "aggregate_type") },
							{ "lastest_clear__xxx_ranking_quest_stage_masters_id", last }, { "stage_information_ssv", Ssv(c.Value) },
						});
					}
				}
				q.Reply["merge_user_event_quest_progress_clear_list"] = ranking;
				q.Reply["user_weekday_quest_progress_clear_list"] = weekday;
				q.Reply["user_special_event_quest_progress_clear_list"] = events;
			});

			Register("quest/get_helper_list.php", q =>
			{
				User u = U(q);
				L l = new L();
				foreach (User h in users.Values.Where(x => x != u && x.Units.Count > 0).OrderByDescending(x => FriendOf(u, x) != null).Take(20))
				{
					D f = FriendOf(u, h);
					bool friend = f != null && I(f, "status") == FriendAccepted;
					l.Add(new D
					{
						{ "user_masters_id", h.Id }, { "user_name", h.Name }, { "rank", h.Rank }, { "is_friend", friend ? 1 : 0 },
						{ "user_friends_number", friend ? I(f, "number") : 0 },
						{ "get_bonds_point", I(Constants, friend ? "grant_bonds_point_friend" : "grant_bonds_point_not_friend") },
						{ "last_action_datetime", Date(h.LastAction) }, { "main_user_unit", LeaderUnit(h) }, { "sub_user_unit", SubLeaderUnit(h) },
					});
				}
				q.Reply["helper_list"] = l;
			});

			Register("quest/release.php", q =>
			{
				User u = U(q);
				int id = q.I("weekday_quest_area_masters_id");
				D area = Rows("merge_weekday_quest_area_masters").FirstOrDefault(a => I(a, "id") == id);
				if (area == null) throw new ApiError(ResCodeDefine.NO_STAGE_MASTER, "no such area");
				SpendStones(u, I(Constants, "weekday_quest_open_spend_stone_value"));
				u.WeekdayOpen[id] = q.Now.AddSeconds(I(Constants, "weekday_quest_open_limit_seconds"));
				q.Reply["user_weekday_quest_open_limit_managers"] = new D { { "week_no", I(area, "week_no") }, { "limit_datetime", Date(u.WeekdayOpen[id]) } };
				q.Reply["user_stone"] = Stone(u);
			});

			Register("quest/recovery_stamina.php", q =>
			{
				User u = U(q);
				if (u.Stamina >= MaxStamina(u)) throw new ApiError(ResCodeDefine.STAMINA_MAX, "stamina is full");
				SpendStones(u, I(Constants, "spend_stone_stamina_recovery"));
				u.Stamina += MaxStamina(u);
				u.StaminaAt = q.Now;
				q.Reply["user_stone"] = Stone(u);
				q.Reply["user_status"] = Status(u);
			});
		}
	}
}
