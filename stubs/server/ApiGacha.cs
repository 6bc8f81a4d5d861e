// Stand-in for the game's server: gacha/* endpoints. Draws pick units by weight from the gacha's
// prize list in data/server.json (step-up gachas from the prize list of the user's next step),
// take the stones and put the units in the box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public partial class GameServer
	{
		const string StepUpTable = M_.STEP_UP_GACHA_MASTERS, StepUpPrizeTable = M_.STEP_UP_GACHA_PRIZE_MASTERS;

		List<D> PrizeList(int gachaId) { return Rows("gacha_prizes").Where(p => I(p, "gacha_masters_id") == gachaId).ToList(); }

		List<D> StepPrizeList(int stepId) { return Rows("step_up_gacha_prizes").Where(p => I(p, "step_up_gacha_masters_id") == stepId).ToList(); }

		D Gacha(int id, DateTime now)
		{
			D g = Row("gacha_masters", id);
			if (g == null || !IsOpen(g, now)) throw new ApiError(ResCodeDefine.GACHA_NOT_OPEN, "gacha not open");
			return g;
		}

		/// <summary>The step row the user draws next on a step-up gacha (steps loop back to 1).</summary>
		D NextStep(User u, D gacha)
		{
			List<D> steps = Rows(StepUpTable).Where(s => I(s, AI_.GROUP_ID) == I(gacha, "step_up_gacha_masters_group_id")).OrderBy(s => I(s, AI_.STEP_NUMBER)).ToList();
			if (steps.Count == 0) throw new ApiError(ResCodeDefine.NO_EXIST_PRIZE, "no steps");
			int last;
			u.GachaSteps.TryGetValue(I(gacha, "id"), out last);
			return steps.FirstOrDefault(s => I(s, AI_.STEP_NUMBER) > last) ?? steps[0];
		}

		int Rarity(D prize) { return I(Row("unit_masters", I(prize, "unit_masters_id")), "unit_rarity_masters_id"); }

		/// <summary>Draws count prizes by weight; with an assurance, the last draw is re-drawn from the assured rarity or higher if none came.</summary>
		internal L Draw(User u, D gacha, List<D> prizes, int count, int assuredRarity, int attribute = 0)
		{
			if (attribute != 0 && prizes.Any(p => I(Row("unit_masters", I(p, "unit_masters_id")), "attribute_masters_id") == attribute))
				prizes = prizes.Where(p => I(Row("unit_masters", I(p, "unit_masters_id")), "attribute_masters_id") == attribute).ToList();
			if (prizes.Count == 0) throw new ApiError(ResCodeDefine.NO_EXIST_PRIZE, "no prizes");
			List<D> got = new List<D>();
			for (int i = 0; i < count; i++)
			{
				List<D> pool = prizes;
				if (i == count - 1 && assuredRarity != 0 && !got.Any(p => Rarity(p) >= assuredRarity) && prizes.Any(p => Rarity(p) >= assuredRarity))
					pool = prizes.Where(p => Rarity(p) >= assuredRarity).ToList();
				int total = pool.Sum(p => Math.Max(1, I(p, "weight")));
				int roll = rng.Next(total);
				D pick = pool.Last();
				foreach (D p in pool) { roll -= Math.Max(1, I(p, "weight")); if (roll < 0) { pick = p; break; } }
				got.Add(pick);
			}
			L result = new L();
			foreach (D p in got)
			{
				bool isNew = !u.Album.Contains(I(Row("unit_masters", I(p, "unit_masters_id")), "album_no"));
				D unit = AddUnit(u, I(p, "unit_masters_id"), Math.Max(1, I(p, "level")));
				result.Add(new D
				{
					{ "id", I(p, "id") }, { "unit_masters_id", I(unit, "unit_masters_id") }, { "level", I(unit, "level") },
					{ "plus_hp", 0 }, { "plus_attack", 0 }, { "plus_recovery", 0 }, { "active_skill_lv", 1 },
					{ "user_units_number", I(unit, "number") }, { "new_flag", isNew ? 1 : 0 },
				});
			}
			return result;
		}

		/// <summary>Takes the draw's stones: free ones first, or paid ones only (a Money gacha or a compensation draw).</summary>
		void Pay(User u, D gacha, int value, bool paidOnly)
		{
			if (paidOnly || I(gacha, "payment_type") == (int)GatyaManager.PaymentType.Money)
			{
				if (u.StonePaid < value) throw new ApiError(ResCodeDefine.STONE_NOT_ENOUGH, "not enough paid stones");
				u.StonePaid -= value;
			}
			else SpendStones(u, value);
		}

		/// <summary>Weights of a prize list as each unit's share, a fraction the game shows as a percentage (gacha_prize_unit_list rows).</summary>
		L Rates(List<D> prizes)
		{
			double total = Math.Max(1, prizes.Sum(p => Math.Max(1, I(p, "weight"))));
			return prizes.Select(p => (object)new D
			{
				{ "album_no", I(Row("unit_masters", I(p, "unit_masters_id")), "album_no") }, { "main_quest_world_masters_id", I(p, "main_quest_world_masters_id") },
				{ "percentage", (Math.Max(1, I(p, "weight")) / total).ToString("0.00000", System.Globalization.CultureInfo.InvariantCulture) },
			}).ToList();
		}

		L PrizeRows(List<D> prizes)
		{
			return prizes.Select(p => (object)new D
			{
				{ "id", I(p, "id") }, { "unit_masters_id", I(p, "unit_masters_id") }, { "level", Math.Max(1, I(p, "level")) },
				{ "plus_hp", 0 }, { "plus_attack", 0 }, { "plus_recovery", 0 }, { "active_skill_lv", 1 },
			}).ToList();
		}

		void RegisterGacha()
		{
			Register("gacha/get_list.php", q =>
			{
				User u = U(q);
				q.Reply["gacha_masters"] = Open(Data["gacha_masters"], q.Now);
				q.Reply[StepUpTable] = Clone(Data[StepUpTable]);
				q.Reply["user_gacha_step_manager"] = u.GachaSteps.Select(s => (object)new D
				{
					{ "gacha_masters_id", s.Key }, { "last_step_number", s.Value },
					{ "last_action_datetime", Date(u.GachaStepAt[s.Key]) }, { "last_reset_datetime", Date(u.GachaStepAt[s.Key]) },
				}).ToList();
			});

			Register("gacha/get_detail.php", q =>
			{
				User u = U(q);
				D g = Gacha(q.I("gacha_masters_id"), q.Now);
				List<D> prizes = PrizeList(I(g, "id"));
				q.Reply["gacha_masters"] = new L { Clone(g) };
				q.Reply["gacha_prize_unit_list"] = Rates(prizes);
				q.Reply["gacha_prize_masters"] = PrizeRows(prizes);
				q.Reply["user_compensation_gacha_managers"] = new D { { "gacha_masters_id", I(g, "id") }, { "last_action_datetime", Date(u.LastAction) } };
				q.Reply["merge_user_quest_progresses"] = ProgressJson(u);
				q.Reply["gacha_recommended_unit_masters"] = Rows("gacha_recommended_unit_masters").Where(r => I(r, "gacha_masters_id") == I(g, "id")).Select(Clone).ToList();
				if (I(g, "step_up_gacha_masters_group_id") != 0)
				{
					List<D> stepPrizes = StepPrizeList(I(NextStep(u, g), "id"));
					q.Reply["step_up_gacha_prize_unit_list"] = Rates(stepPrizes);
					q.Reply[StepUpPrizeTable] = PrizeRows(stepPrizes);
				}
			});

			Register("gacha/get_prize.php", q =>
			{
				User u = U(q);
				D g = Gacha(q.I("gacha_masters_id"), q.Now);
				bool single = q.I("is_single_flag") == 1, paidOnly = q.I("is_compensation_flag") == 1;
				int count = single ? 1 : Math.Max(1, I(g, "lottery_count"));
				if (u.Units.Count + count > u.MaxUnit) throw new ApiError(ResCodeDefine.LIMIT_FAILD, "unit box full");
				Pay(u, g, paidOnly ? I(g, "compensation_spend_value") : single ? I(g, "spend_value") : I(g, "multiple_spend_value"), paidOnly);
				L got = Draw(u, g, PrizeList(I(g, "id")), count, single ? 0 : I(g, "assurance__unit_rarity_masters_id"), q.I("attribute_masters_id"));
				q.Reply["user_status"] = Status(u);
				q.Reply["user_stone"] = Stone(u);
				q.Reply["user_units"] = UnitsJson(u);
				q.Reply["gacha_prize_masters"] = got;
			});

			Register("gacha/get_step_up_prize.php", q =>
			{
				User u = U(q);
				D g = Gacha(q.I("gacha_masters_id"), q.Now);
				D step = NextStep(u, g);
				int count = Math.Max(1, I(g, "lottery_count"));
				if (u.Units.Count + count > u.MaxUnit) throw new ApiError(ResCodeDefine.LIMIT_FAILD, "unit box full");
				Pay(u, g, I(step, AI_.MULTIPLE_SPEND_VALUE), false);
				L got = Draw(u, g, StepPrizeList(I(step, "id")), count, I(step, "assurance__unit_rarity_masters_id"));
				u.GachaSteps[I(g, "id")] = I(step, AI_.STEP_NUMBER);
				u.GachaStepAt[I(g, "id")] = q.Now;
				q.Reply["user_status"] = Status(u);
				q.Reply["user_stone"] = Stone(u);
				q.Reply["user_units"] = UnitsJson(u);
				q.Reply["gacha_prize_masters"] = got;
			});
		}
	}
}
