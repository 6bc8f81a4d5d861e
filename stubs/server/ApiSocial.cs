// Stand-in for the game's server: friend/*, mail/*, ranking/* and trial/* endpoints, answered from
// the users, friendships and mails kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public partial class GameServer
	{
		const int FriendPending = 1, FriendAccepted = 2;
		/// <summary>Friendships: number, from (who asked), to, status (pending/accepted).</summary>
		readonly List<D> friendships = new List<D>();
		int nextFriendship = 1;

		internal D FriendOf(User u, User other)
		{
			return friendships.FirstOrDefault(f => (I(f, "from") == u.Id && I(f, "to") == other.Id) || (I(f, "from") == other.Id && I(f, "to") == u.Id));
		}

		/// <summary>The leader unit of a user's first team (shown to others).</summary>
		internal D LeaderUnit(User u)
		{
			int n = u.HelperMain != 0 ? u.HelperMain : u.Teams.Values.SelectMany(t => t.Main).FirstOrDefault(x => x != 0);
			D unit = u.Units.FirstOrDefault(x => I(x, "number") == n) ?? u.Units.FirstOrDefault();
			return unit == null ? new D() : (D)Clone(unit);
		}

		internal D SubLeaderUnit(User u)
		{
			D unit = u.Units.FirstOrDefault(x => I(x, "number") == u.HelperSub);
			return unit == null ? new D() : (D)Clone(unit);
		}

		/// <summary>A friendship as user u sees it (status_type 1 sent, 2 received, 3 friend).</summary>
		D FriendJson(User u, D f)
		{
			User other = users[I(f, "from") == u.Id ? I(f, "to") : I(f, "from")];
			int status = I(f, "status") == FriendAccepted ? (int)FRIEND_STATUS_TYPE.FRIEND : I(f, "to") == u.Id ? (int)FRIEND_STATUS_TYPE.OWN_FILED : 1;
			D lead = LeaderUnit(other);
			return new D
			{
				{ "user_friends_number", I(f, "number") }, { "friend__user_masters_id", other.Id }, { "status_type", status },
				{ "name", other.Name }, { "open_unique_id", other.OpenUniqueId }, { "rank", other.Rank },
				{ "unit_masters_id", I(lead, "unit_masters_id") }, { "user_units_level", I(lead, "level") }, { "last_action_datetime", Date(other.LastAction) },
			};
		}

		/// <summary>A user's friendships as friend/get_list answers them (a test reads what the server holds).</summary>
		public List<D> FriendsOf(int userId)
		{
			return friendships.Where(f => I(f, "from") == userId || I(f, "to") == userId).Select(f => FriendJson(users[userId], f)).ToList();
		}

		D Friendship(User u, int number)
		{
			D f = friendships.FirstOrDefault(x => I(x, "number") == number && (I(x, "from") == u.Id || I(x, "to") == u.Id));
			if (f == null) throw new ApiError(ResCodeDefine.FRIEND_REQ_FAILD, "no such friend");
			return f;
		}

		int FriendCount(User u) { return friendships.Count(f => I(f, "status") == FriendAccepted && (I(f, "from") == u.Id || I(f, "to") == u.Id)); }

		int MaxFriend(User u) { return I(RankRow(u.Rank), "max_friend"); }

		/// <summary>A mail with items (kept on the server side; the reply rows leave the items out).</summary>
		internal void SendMail(User u, string title, string message, L items, DateTime now)
		{
			u.Mails.Add(new D
			{
				{ "number", u.NextMail++ }, { "replacement_numeric_value", items.Count > 0 ? I((D)items[0], "value") : 0 }, { "title", title }, { "message", message },
				{ "limit_datetime", Date(now.AddDays(Math.Max(1, I(Constants, "present_box_period_unopened")))) }, { "receipt_flag", items.Count > 0 ? 0 : 1 },
				{ "view_flag", 0 }, { "send_datetime", Date(now) }, { "items", items },
			});
		}

		L MailsJson(User u, DateTime now)
		{
			u.Mails.RemoveAll(m => DateTime.Parse(Str(m, "limit_datetime")) < now);
			return u.Mails.Select(m => (object)m.Where(kv => kv.Key != "items").ToDictionary(kv => kv.Key, kv => kv.Value)).ToList();
		}

		D Mail(User u, int number)
		{
			D m = u.Mails.FirstOrDefault(x => I(x, "number") == number);
			if (m == null) throw new ApiError(ResCodeDefine.NO_MAIL_ACTIVE, "no such mail");
			return m;
		}

		internal int RankingOrder(User u, int term)
		{
			int mine;
			u.RankingPoints.TryGetValue(term, out mine);
			return 1 + users.Values.Count(x => x.RankingPoints.ContainsKey(term) && x.RankingPoints[term] > mine);
		}

		L TrialsJson(User u, DateTime now)
		{
			L l = new L();
			foreach (D t in ((L)Open(Data["trials"], now)).OfType<D>())
			{
				D mine;
				u.Trials.TryGetValue(I(t, "xxx_trial_masters_id"), out mine);
				D r = (D)Clone(t);
				r.Remove("need_count");
				r.Remove("count");
				r["progress_count"] = I(mine, "progress_count");
				r["success_flag"] = TrialDone(t, mine) ? 1 : 0;
				r["receipt_flag"] = I(mine, "receipt_flag");
				l.Add(r);
			}
			return l;
		}

		/// <summary>A trial is achieved when the client reports it (client trials) or the server count reaches need_count.</summary>
		static bool TrialDone(D trial, D mine)
		{
			return I(mine, "success") == 1 || (Str(trial, "count").Length > 0 && I(mine, "progress_count") >= I(trial, "need_count"));
		}

		D TrialState(User u, D trial)
		{
			D mine;
			if (!u.Trials.TryGetValue(I(trial, "xxx_trial_masters_id"), out mine)) u.Trials[I(trial, "xxx_trial_masters_id")] = mine = new D { { "progress_count", 0 }, { "receipt_flag", 0 }, { "success", 0 } };
			return mine;
		}

		/// <summary>Counts an event (e.g. "quest_clear") for the open trials that count it.</summary>
		internal void CountTrials(User u, string what, DateTime now)
		{
			foreach (D t in ((L)Open(Data["trials"], now)).OfType<D>().Where(t => Str(t, "count") == what))
			{
				D mine = TrialState(u, t);
				mine["progress_count"] = I(mine, "progress_count") + 1;
			}
		}

		D Trial(int type, int id)
		{
			D t = Rows("trials").FirstOrDefault(x => I(x, "xxx_trial_masters_id") == id && I(x, "trial_type_masters_id") == type);
			if (t == null) throw new ApiError(ResCodeDefine.SERVER_ERR_GENERIC_NONE_DATA, "no such trial");
			return t;
		}

		/// <summary>Players from the start that ask every new player for friendship once (npc_users rows with asks_friend).</summary>
		readonly HashSet<string> npcAsked = new HashSet<string>();

		void AskFromNpcs(User u)
		{
			foreach (D npc in Rows("npc_users").Where(n => I(n, "asks_friend") == 1))
			{
				User from = users.Values.FirstOrDefault(x => x.Name == Str(npc, "name") && x != u);
				if (from == null || !npcAsked.Add(from.Id + ":" + u.Id) || FriendOf(u, from) != null) continue;
				friendships.Add(new D { { "number", nextFriendship++ }, { "from", from.Id }, { "to", u.Id }, { "status", FriendPending } });
			}
		}

		void RegisterSocial()
		{
			// Players from the start keep the public ID their row names, so that one can search for them.
			foreach (D npc in Rows("npc_users").Where(n => Str(n, "open_unique_id").Length > 0))
				foreach (User x in users.Values.Where(x => x.Name == Str(npc, "name"))) x.OpenUniqueId = Str(npc, "open_unique_id");
			// and the ranking points their row names (term id: points).
			foreach (D npc in Rows("npc_users").Where(n => n.ContainsKey("ranking_points")))
				foreach (User x in users.Values.Where(x => x.Name == Str(npc, "name")))
					foreach (KeyValuePair<string, object> p in (D)npc["ranking_points"]) x.RankingPoints[int.Parse(p.Key)] = Convert.ToInt32(p.Value);

			Register("friend/get_list.php", q =>
			{
				User u = U(q);
				AskFromNpcs(u);
				q.Reply["merge_user_friends"] = FriendsOf(u.Id).Cast<object>().ToList();
			});

			Register("friend/request.php", q =>
			{
				User u = U(q);
				User t;
				if (!users.TryGetValue(q.I("target_user_masters_id"), out t) || t == u) throw new ApiError(ResCodeDefine.FRIEND_REQ_FAILD, "no such user");
				if (FriendOf(u, t) != null) throw new ApiError(ResCodeDefine.FRIEND_REQ_FAILD, "already friends or asked");
				if (FriendCount(u) >= MaxFriend(u)) throw new ApiError(ResCodeDefine.FRIEND_OVER_SELF, "friend list full");
				if (FriendCount(t) >= MaxFriend(t)) throw new ApiError(ResCodeDefine.FRIEND_OVER_OPPONENT, "their friend list is full");
				D f = new D { { "number", nextFriendship++ }, { "from", u.Id }, { "to", t.Id }, { "status", FriendPending } };
				friendships.Add(f);
				q.Reply["merge_user_friends"] = FriendJson(u, f);
			});

			Register("friend/permit.php", q =>
			{
				User u = U(q);
				D f = Friendship(u, q.I("user_friends_number"));
				if (I(f, "to") != u.Id || I(f, "status") != FriendPending) throw new ApiError(ResCodeDefine.FRIEND_REQ_FAILD, "no request to permit");
				if (FriendCount(u) >= MaxFriend(u)) throw new ApiError(ResCodeDefine.FRIEND_OVER_SELF, "friend list full");
				if (FriendCount(users[I(f, "from")]) >= MaxFriend(users[I(f, "from")])) throw new ApiError(ResCodeDefine.FRIEND_OVER_OPPONENT, "their friend list is full");
				f["status"] = FriendAccepted;
				q.Reply["merge_user_friends"] = FriendJson(u, f);
			});

			Register("friend/reject_request.php", q =>
			{
				User u = U(q);
				D f = Friendship(u, q.I("user_friends_number"));
				if (I(f, "status") != FriendPending) throw new ApiError(ResCodeDefine.FRIEND_REQ_FAILD, "no request to reject");
				friendships.Remove(f);
				q.Reply["merge_user_friends"] = FriendJson(u, f);
			});

			Register("friend/remove.php", q =>
			{
				User u = U(q);
				D f = Friendship(u, q.I("user_friends_number"));
				friendships.Remove(f);
				q.Reply["merge_user_friends"] = FriendJson(u, f);
			});

			Register("mail/get_list.php", q => { User u = U(q); q.Reply["merge_user_mails"] = MailsJson(u, q.Now); });

			Register("mail/open.php", q =>
			{
				User u = U(q);
				D m = Mail(u, q.I("user_mails_number"));
				m["view_flag"] = 1;
				q.Reply["item_list"] = Clone(m["items"]);
				q.Reply["merge_user_mails"] = MailsJson(u, q.Now);
			});

			Register("mail/get_present.php", q =>
			{
				User u = U(q);
				// Number 0 receives every present not yet received.
				List<D> ms = q.I("user_mails_number") == 0 ? u.Mails.Where(x => I(x, "receipt_flag") == 0).ToList() : new List<D> { Mail(u, q.I("user_mails_number")) };
				if (ms.Count == 0 || ms.Any(m => I(m, "receipt_flag") == 1)) throw new ApiError(ResCodeDefine.PRESENT_RECEIVED, "already received");
				L got = new L();
				foreach (D m in ms)
				{
					foreach (D it in ((L)m["items"]).OfType<D>()) Grant(u, I(it, "item_category_type_masters_id"), I(it, "masters_id"), I(it, "value"));
					m["receipt_flag"] = 1;
					m["view_flag"] = 1;
					got.AddRange((L)Clone(m["items"]));
				}
				q.Reply["item_list"] = got;
				q.Reply["merge_user_mails"] = MailsJson(u, q.Now);
				q.Reply["user_status"] = Status(u);
				q.Reply["user_stone"] = Stone(u);
			});

			Register("mail/delete.php", q =>
			{
				User u = U(q);
				// Number 0 deletes every mail whose present was received.
				if (q.I("user_mails_number") == 0) u.Mails.RemoveAll(m => I(m, "receipt_flag") == 1);
				else u.Mails.Remove(Mail(u, q.I("user_mails_number")));
				q.Reply["merge_user_mails"] = MailsJson(u, q.Now);
			});

			Register("ranking/get_list.php", q =>
			{
				User u = U(q);
				// type: 1 daily, 2 period; term: 1 the latest term, 2 the one before, ...; disp_mode 2: around me.
				List<D> terms = Rows("merge_ranking_quest_term_masters").Where(t => I(t, "ranking_type") == q.I("type") && !(DateTime.Parse(Str(t, "open_datetime")) > q.Now))
					.OrderByDescending(t => Str(t, "open_datetime")).ToList();
				D term = terms.Skip(Math.Max(0, q.I("term") - 1)).FirstOrDefault();
				int id = I(term, "id");
				int mine;
				u.RankingPoints.TryGetValue(id, out mine);
				q.Reply["my_order_no"] = mine > 0 ? RankingOrder(u, id) : 0;
				q.Reply["my_acquire_point"] = mine;
				if (term != null) q.Reply["merge_ranking_quest_term_masters"] = Clone(term);
				List<User> ranked = users.Values.Where(x => x.RankingPoints.ContainsKey(id)).OrderByDescending(x => x.RankingPoints[id]).ToList();
				if (q.I("disp_mode") == 2 && ranked.Contains(u)) ranked = ranked.Skip(Math.Max(0, ranked.IndexOf(u) - 10)).ToList();
				q.Reply["ranking_list"] = ranked.Take(100).Select(x =>
				{
					D lead = LeaderUnit(x);
					return (object)new D
					{
						{ "order_no", RankingOrder(x, id) }, { "user_masters_id", x.Id }, { "user_name", x.Name }, { "acquire_point", x.RankingPoints[id] },
						{ "user_rank", x.Rank }, { "unit_masters_id", I(lead, "unit_masters_id") }, { "unit_level", I(lead, "level") },
					};
				}).ToList();
			});

			Register("ranking/get_history.php", q =>
			{
				User u = U(q);
				// term counts back per type as get_list takes it: 1 the latest opened, 2 the one before, ...
				L l = new L();
				foreach (IGrouping<int, D> type in Rows("merge_ranking_quest_term_masters").Where(t => !(DateTime.Parse(Str(t, "open_datetime")) > q.Now)).GroupBy(t => I(t, "ranking_type")))
				{
					int term = 0;
					foreach (D t in type.OrderByDescending(t => Str(t, "open_datetime")))
					{
						int mine;
						u.RankingPoints.TryGetValue(I(t, "id"), out mine);
						l.Add(new D
						{
							{ "open_datetime", Str(t, "open_datetime") }, { "close_datetime", Str(t, "close_datetime") }, { "type", type.Key }, { "term", ++term },
							{ "my_order_no", mine > 0 ? RankingOrder(u, I(t, "id")) : 0 }, { "my_aquire_point", mine }, { "banner_name", Str(t, "banner_name") },
						});
					}
				}
				q.Reply["merge_ranking_banner_info"] = l;
			});

			Register("trial/get_list.php", q => { User u = U(q); q.Reply["merge_trial_masters"] = TrialsJson(u, q.Now); });

			Register("trial/set_client_data.php", q =>
			{
				User u = U(q);
				D t = Trial(q.I("trial_type_masters_id"), q.I("xxx_trial_masters_id"));
				D mine = TrialState(u, t);
				mine["progress_count"] = Math.Max(I(mine, "progress_count"), q.I("progress"));
				mine["success"] = 1;
				q.Reply["merge_trial_masters"] = TrialsJson(u, q.Now);
			});

			Register("trial/get_reward.php", q =>
			{
				User u = U(q);
				D t = Trial(q.I("trial_type_masters_id"), q.I("xxx_trial_masters_id"));
				D mine = TrialState(u, t);
				if (!TrialDone(t, mine)) throw new ApiError(ResCodeDefine.NO_PROGRESS, "trial not achieved");
				if (I(mine, "receipt_flag") == 1) throw new ApiError(ResCodeDefine.PRESENT_RECEIVED, "reward already received");
				foreach (D it in List(t, "item_list")) Grant(u, I(it, "item_category_type_masters_id"), I(it, "masters_id"), I(it, "value"));
				mine["receipt_flag"] = 1;
				q.Reply["item_list"] = Clone(t["item_list"]);
				q.Reply["merge_trial_masters"] = TrialsJson(u, q.Now);
				q.Reply["user_status"] = Status(u);
				q.Reply["user_stone"] = Stone(u);
			});

			Register("trial/get_have_list.php", q =>
			{
				User u = U(q);
				q.Reply["merge_user_rod_materials"] = MergeMaterialsJson(u);
				q.Reply["user_units"] = UnitsJson(u);
			});
		}
	}
}
