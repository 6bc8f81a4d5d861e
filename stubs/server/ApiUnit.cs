// Stand-in for the game's server: unit/*, rod/* and team/* endpoints (box, growth, rods, teams),
// computed from the unit, rod, rod material and enhance cost masters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public partial class GameServer
	{
		D UnitMaster(D unit) { return Row("unit_masters", I(unit, "unit_masters_id")) ?? new D(); }

		bool InTeam(User u, int number) { return u.Teams.Values.Any(t => t.Main.Contains(number) || t.Sub.Contains(number)); }

		/// <summary>For tests: gives a user an item as a reward does (unit, rod, rod material, stones, points).</summary>
		public void Give(int userId, int category, int mastersId, int value) { lock (gate) Grant(users[userId], category, mastersId, value); }

		/// <summary>For tests: a user's recorded state (read it, or set up what play elsewhere would have done).</summary>
		public User UserOf(int userId) { lock (gate) return users[userId]; }

		/// <summary>Pays a rod row's coin and its five material costs.</summary>
		void PayRod(User u, D rod)
		{
			for (int i = 1; i <= 5; i++)
			{
				int id = I(rod, "material_0" + i + "__rod_material_masters_id"), n = I(rod, "material_0" + i + "_spend_value"), have;
				if (id == 0 || n == 0) continue;
				u.Materials.TryGetValue(id, out have);
				if (have < n) throw new ApiError(ResCodeDefine.ROD_MATERIAL_NOT_ENOUGH, "not enough rod materials");
			}
			SpendCoin(u, I(rod, "spend_coin"));
			for (int i = 1; i <= 5; i++)
			{
				int id = I(rod, "material_0" + i + "__rod_material_masters_id"), n = I(rod, "material_0" + i + "_spend_value");
				if (id != 0 && n != 0) u.Materials[id] -= n;
			}
		}

		void RegisterUnit()
		{
			Register("unit/sell.php", q =>
			{
				User u = U(q);
				List<int> numbers = q.Ints("user_units_number_csv");
				List<D> sold = numbers.Select(n => Unit(u, n)).ToList();
				if (sold.Any(s => InTeam(u, I(s, "number")) || I(s, "is_set_favorite") == 1 || I(s, "number") == u.HelperMain || I(s, "number") == u.HelperSub))
					throw new ApiError(ResCodeDefine.SELL_UNIT_FAIL, "unit in use");
				// As the sale screen reckons it: disposal value per level, 100 per plus point, and the bond points.
				int coin = sold.Sum(s => I(UnitMaster(s), "disposal_value") * Math.Max(1, I(s, "level")) + (I(s, "plus_hp") + I(s, "plus_attack") + I(s, "plus_recovery")) * 100);
				foreach (D s in sold) u.Units.Remove(s);
				AddCoin(u, coin);
				u.BondsPoint = Math.Min(Math.Max(1, I(Constants, "friend_point_max")), u.BondsPoint + sold.Sum(s => I(UnitMaster(s), "bond_point")));
				q.Reply["sell_coin"] = coin;
				q.Reply["user_status"] = Status(u);
				q.Reply["user_units"] = UnitsJson(u);
			});

			Register("unit/enhance.php", q =>
			{
				User u = U(q);
				D unit = Unit(u, q.I("user_units_number"));
				D m = UnitMaster(unit);
				int from = I(unit, "level"), to = q.I("enhanced_level");
				if (to > Math.Max(1, I(m, "max_lv"))) throw new ApiError(ResCodeDefine.END_OF_ENHANCE, "above max level");
				if (to <= from) throw new ApiError(ResCodeDefine.LEVEL_ERROR, "level does not rise");
				int cost = Rows("unit_enhance_cost_masters").Where(c => I(c, "group_id") == I(m, "unit_enhance_cost_masters_group_id") && I(c, "level") > from && I(c, "level") <= to).Sum(c => I(c, "spend_coin"));
				SpendCoin(u, cost);
				unit["level"] = to;
				q.Reply["user_status"] = Status(u);
				q.Reply["user_units"] = UnitsJson(u);
			});

			Register("unit/evolve.php", q =>
			{
				User u = U(q);
				D unit = Unit(u, q.I("user_units_number"));
				D m = UnitMaster(unit);
				int to = I(m, "destination__unit_masters_id");
				if (to == 0 || Row("unit_masters", to) == null) throw new ApiError(ResCodeDefine.NO_EVOLUTION_DESTINATION, "no evolution");
				SpendCoin(u, I(m, "spend_coin_evolution"));
				unit["unit_masters_id"] = to;
				unit["level"] = 1;
				u.Album.Add(I(Row("unit_masters", to), "album_no"));
				q.Reply["user_status"] = Status(u);
				q.Reply["user_units"] = UnitsJson(u);
			});

			Register("unit/combine.php", q =>
			{
				User u = U(q);
				D unit = Unit(u, q.I("user_units_number"));
				D m = UnitMaster(unit);
				List<D> mats = q.Ints("material_user_units_number_csv").Select(n => Unit(u, n)).ToList();
				if (mats.Count == 0 || mats.Contains(unit)) throw new ApiError(ResCodeDefine.ERR_SAME_UNIT, "bad materials");
				if (mats.Any(x => InTeam(u, I(x, "number")) || I(x, "is_set_favorite") == 1)) throw new ApiError(ResCodeDefine.EXCENPT_UNIT, "material in use");
				List<int> skills = ((L)unit["user_unit_passive_skills"]).Select(Convert.ToInt32).ToList();
				List<int> learnable = mats.Select(x => I(UnitMaster(x), "passive_skill_masters_id")).Concat(mats.SelectMany(x => ((L)x["user_unit_passive_skills"]).Select(Convert.ToInt32))).Where(x => x != 0).ToList();
				foreach (int s in q.Ints("remove_passive_skill_masters_id_csv")) skills.Remove(s);
				foreach (int s in q.Ints("learn_passive_skill_masters_id_csv").Where(x => x > 0))
				{
					if (!learnable.Contains(s) || Row("passive_skill_masters", s) == null) throw new ApiError(ResCodeDefine.INVALID_PASSIVE_SKILL, "skill not learnable");
					if (!skills.Contains(s)) skills.Add(s);
				}
				if (skills.Count > I(m, "passive_skill_slot")) throw new ApiError(ResCodeDefine.INVALID_PASSIVE_SKILL, "no free skill slot");
				// As the combine screen reckons it: the materials' combine coin times their count, 1000 per plus point.
				string[] pluses = { "plus_hp", "plus_attack", "plus_recovery" };
				SpendCoin(u, mats.Sum(x => I(UnitMaster(x), "spend_coin_combine")) * mats.Count + mats.Concat(new[] { unit }).Sum(x => pluses.Sum(p => I(x, p))) * 1000);
				int plusMax = I(Constants, "plus_max");
				foreach (string p in pluses)
					unit[p] = Math.Min(plusMax, I(unit, p) + mats.Sum(x => I(x, p)));
				int maxSkill = Math.Max(1, I(Row("active_skill_masters", I(m, "active_skill_masters_id")), "max_lv"));
				foreach (D x in mats)
					if (I(UnitMaster(x), "active_skill_masters_id") == I(m, "active_skill_masters_id") && I(m, "active_skill_masters_id") != 0 && rng.Next(100) < I(Constants, "active_skill_lv_up_rate"))
						unit["active_skill_lv"] = Math.Min(maxSkill, I(unit, "active_skill_lv") + 1);
				unit["user_unit_passive_skills"] = skills.Select(s => (object)s).ToList();
				foreach (D x in mats) u.Units.Remove(x);
				q.Reply["user_status"] = Status(u);
				q.Reply["user_units"] = UnitsJson(u);
			});

			Register("unit/set_favorite.php", q =>
			{
				User u = U(q);
				Unit(u, q.I("user_units_number"))["is_set_favorite"] = q.I("favorite_flag") == 1 ? 1 : 0;
				q.Reply["user_units"] = UnitsJson(u);
			});

			Register("unit/expand_box.php", q =>
			{
				User u = U(q);
				int step = I(Constants, "user_unit_incremental");
				if (u.MaxUnit + step > I(Constants, "user_card_max")) throw new ApiError(ResCodeDefine.NO_EXTENSION_UNIT_BOX, "box at its largest");
				SpendStones(u, I(Constants, "spend_stone_inventory_extension"));
				u.MaxUnit += step;
				q.Reply["user_status"] = Status(u);
				q.Reply["user_stone"] = Stone(u);
			});

			Register("rod/extend.php", q =>
			{
				User u = U(q);
				int series = q.I("rod_series_masters_id"), number = q.I("extend_number");
				D target = Rows("rod_masters").Where(r => I(r, "rod_series_masters_id") == series && I(r, "extend_number") == number && I(r, "extend_stage") > 0).OrderBy(r => I(r, "extend_stage")).FirstOrDefault();
				if (target == null) throw new ApiError(ResCodeDefine.NO_EXIST_ROD_ENHACNE, "no such rod");
				if (u.Rods.Any(r => I(Row("rod_masters", I(r, "rod_masters_id")), "rod_series_masters_id") == series && I(Row("rod_masters", I(r, "rod_masters_id")), "extend_number") == number))
					throw new ApiError(ResCodeDefine.ALREADY_HAVE_ROD, "rod already owned");
				if (!u.Rods.Any(r => I(Row("rod_masters", I(r, "rod_masters_id")), "rod_series_masters_id") == series)) throw new ApiError(ResCodeDefine.NOT_POSSESSION_ROD, "series not owned");
				PayRod(u, target);
				AddRod(u, I(target, "id"));
				q.Reply["user_status"] = Status(u);
				q.Reply["merge_user_rods"] = RodsJson(u);
				q.Reply["user_rod_materials"] = MaterialsJson(u);
			});

			Register("rod/upgrade.php", q =>
			{
				User u = U(q);
				D rod = u.Rods.FirstOrDefault(r => I(r, "user_rods_number") == q.I("user_rods_number"));
				if (rod == null) throw new ApiError(ResCodeDefine.NOT_POSSESSION_ROD, "rod not owned");
				D m = Row("rod_masters", I(rod, "rod_masters_id"));
				D next = Rows("rod_masters").FirstOrDefault(r => I(r, "rod_series_masters_id") == I(m, "rod_series_masters_id") && I(r, "extend_number") == I(m, "extend_number") && I(r, "extend_stage") == I(m, "extend_stage") + 1);
				if (next == null) throw new ApiError(ResCodeDefine.NO_EXIST_ROD_ENHACNE, "rod at its last stage");
				PayRod(u, next);
				rod["rod_masters_id"] = I(next, "id");
				rod["extend_stage"] = I(next, "extend_stage");
				q.Reply["user_status"] = Status(u);
				q.Reply["merge_user_rods"] = RodsJson(u);
				q.Reply["user_rod_materials"] = MaterialsJson(u);
				q.Reply["merge_user_teams"] = TeamsJson(u);
			});

			Register("team/set_data.php", q =>
			{
				User u = U(q);
				Team team;
				if (!u.Teams.TryGetValue(q.I("user_teams_number"), out team)) throw new ApiError(ResCodeDefine.NO_EXIST_TEAM_NUMBER, "no such team");
				List<int> main = q.Ints("main_user_units_number_csv"), sub = q.Ints("sub_user_units_number_csv");
				List<int> all = main.Concat(sub).Where(n => n > 0).ToList();
				if (all.Count != all.Distinct().Count()) throw new ApiError(ResCodeDefine.ERR_SAME_UNIT, "unit twice in team");
				int cost = all.Sum(n => I(UnitMaster(Unit(u, n)), "cost"));
				int rankCost = I(RankRow(u.Rank), "cost");
				if (rankCost > 0 && cost > rankCost) throw new ApiError(ResCodeDefine.TEAM_COST_OVER, "team cost over");
				int rodNumber = q.I("user_rods_number");
				if (rodNumber != 0 && !u.Rods.Any(r => I(r, "user_rods_number") == rodNumber)) throw new ApiError(ResCodeDefine.NOT_POSSESSION_ROD, "rod not owned");
				team.Main = main;
				team.Sub = sub;
				team.Rod = rodNumber;
				q.Reply["merge_user_teams"] = TeamsJson(u);
				q.Reply["user_status"] = Status(u);
			});
		}
	}
}
