// Stand-in for the game's server: shop/* (point exchanges), deposit/* (stone purchases) and album/*.
// No store receipt is verified here, so charge_end answers unpaid unless a test has called
// SetChargePaid for the user's purchase.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServerStandIn
{
	using D = Dictionary<string, object>;
	using L = List<object>;

	public partial class GameServer
	{
		int nextCharge = 1;

		/// <summary>Store payments a test has confirmed, per user: product ids (null: any product), one per purchase.</summary>
		readonly Dictionary<int, List<string>> storePaid = new Dictionary<int, List<string>>();

		/// <summary>Test hook: the store confirms the user's next purchase (of the product, or of any product) as paid.</summary>
		public void SetChargePaid(int userId, string productId = null)
		{
			lock (gate)
			{
				if (!storePaid.ContainsKey(userId)) storePaid[userId] = new List<string>();
				storePaid[userId].Add(productId);
			}
		}

		/// <summary>Whether the store paid for the purchase: a confirmation set by SetChargePaid is used up by it.</summary>
		bool Paid(User u, D charge)
		{
			List<string> paid;
			if (!storePaid.TryGetValue(u.Id, out paid)) return false;
			int i = paid.FindIndex(p => p == null || p == Str(charge, "product_id"));
			if (i < 0) return false;
			paid.RemoveAt(i);
			return true;
		}

		string ExchangeTable(int shopType)
		{
			if (shopType == (int)ShopManager.ShopType.Bonds) return "shop_bonds_point_exchange_masters";
			if (shopType == (int)ShopManager.ShopType.Priestess) return "shop_priestess_point_exchange_masters";
			throw new ApiError(ResCodeDefine.NOT_EXIST_ITEM, "no such shop");
		}

		L Restrictions(User u)
		{
			return u.ShopBought.Where(s => s.Value.Count > 0).Select(s => (object)new D
			{
				{ "id", s.Key }, { "user_masters_id", u.Id }, { "shop_type", s.Key }, { "masters_ids_ssv", string.Join(";", s.Value.GroupBy(id => id).Select(g => g.Key + "," + g.Count())) },
			}).ToList();
		}

		/// <summary>Monthly purchase limit for the user's age (0: none), from the charge limit rows.</summary>
		int AgeLimit(User u, DateTime now)
		{
			if (u.BirthYear == 0) return 0;
			int age = now.Year - u.BirthYear - (now.Month < u.BirthMonth ? 1 : 0);
			D row = Rows("charge_limits").Where(r => age < I(r, "age")).OrderBy(r => I(r, "age")).FirstOrDefault();
			return row == null ? 0 : I(row, "limit");
		}

		int ChargedThisMonth(User u, DateTime now)
		{
			return u.Charges.Values.Where(c => I(c, "done") == 1 && DateTime.Parse(Str(c, "at")).Month == now.Month && DateTime.Parse(Str(c, "at")).Year == now.Year)
				.Sum(c => I(Product(Str(c, "product_id")), "price"));
		}

		D Product(string id)
		{
			D p = Rows("product_list").FirstOrDefault(r => Str(r, "product_id") == id);
			if (p == null) throw new ApiError(ResCodeDefine.NOT_EXIST_ITEM, "no such product");
			return p;
		}

		void RegisterShop()
		{
			Register("shop/get_exchange_list.php", q =>
			{
				User u = U(q);
				q.Reply["shop_priestess_point_exchange_masters"] = Open(Data["shop_priestess_point_exchange_masters"], q.Now);
				q.Reply["shop_bonds_point_exchange_masters"] = Open(Data["shop_bonds_point_exchange_masters"], q.Now);
				q.Reply["user_shop_exchange_restriction_managers"] = Restrictions(u);
				q.Reply["user_status"] = Status(u);
				q.Reply["shop_banner_masters"] = Open(Data["shop_banner_masters"], q.Now);
			});

			Register("shop/exchange_item.php", q =>
			{
				User u = U(q);
				int type = q.I("shop_type"), count = Math.Max(1, q.I("exchange_count"));
				D row = Rows(ExchangeTable(type)).FirstOrDefault(r => I(r, "id") == q.I("shop_xxx_point_exchange_masters_id"));
				if (row == null) throw new ApiError(ResCodeDefine.NOT_EXIST_ITEM, "no such exchange");
				if (!IsOpen(row, q.Now)) throw new ApiError(ResCodeDefine.EXCHANGE_TERM_END, "exchange closed");
				List<int> bought;
				if (!u.ShopBought.TryGetValue(type, out bought)) u.ShopBought[type] = bought = new List<int>();
				if (I(row, "limit_count") > 0 && bought.Count(b => b == I(row, "id")) + count > I(row, "limit_count")) throw new ApiError(ResCodeDefine.ITEM_BOUGHT_LIMIT, "exchange limit reached");
				int cost = I(row, "spend_point") * count;
				if (type == (int)ShopManager.ShopType.Bonds)
				{
					if (u.BondsPoint < cost) throw new ApiError(ResCodeDefine.BONDS_POINT_NOT_ENOUGH, "not enough bonds points");
					u.BondsPoint -= cost;
				}
				else
				{
					if (u.PriestessPoint < cost) throw new ApiError(ResCodeDefine.LOGIN_POINT_NOT_ENOUGH, "not enough points");
					u.PriestessPoint -= cost;
				}
				for (int i = 0; i < count; i++)
				{
					Grant(u, I(row, "item_category_type_masters_id"), I(row, "masters_id"), I(row, "value"));
					bought.Add(I(row, "id"));
				}
				q.Reply["item_list"] = Item(I(row, "item_category_type_masters_id"), I(row, "masters_id"), I(row, "value") * count);
				q.Reply["user_status"] = Status(u);
				q.Reply["user_units"] = UnitsJson(u);
				q.Reply["merge_user_rods"] = RodsJson(u);
				q.Reply["user_shop_exchange_restriction_managers"] = Restrictions(u);
				q.Reply["merge_user_rod_materials"] = MergeMaterialsJson(u);
			});

			Register("deposit/get_product_list", q =>
			{
				User u = U(q);
				if (u.BirthYear == 0) throw new ApiError(ResCodeDefine.NO_REGIST_BIRTH_YEAR, "birth date not registered");
				int limit = AgeLimit(u, q.Now);
				q.Reply["age_limit"] = limit;
				q.Reply["chargeable_amount"] = limit == 0 ? -1 : Math.Max(0, limit - ChargedThisMonth(u, q.Now));
				q.Reply["birth_year_month"] = u.BirthYear.ToString("D4") + "-" + u.BirthMonth.ToString("D2");
				q.Reply["product_list"] = Clone(Data["product_list"]);
			});

			Register("deposit/set_charge_rating_info", q =>
			{
				User u = U(q);
				int y = q.I("birth_year"), m = q.I("birth_month");
				if (y < 1900 || y > q.Now.Year || m < 1 || m > 12) throw new ApiError(ResCodeDefine.ERR_REQPRM_VALUE, "bad birth date");
				u.BirthYear = y;
				u.BirthMonth = m;
			});

			Register("deposit/charge_begin", q =>
			{
				User u = U(q);
				D p = Product(q.S("product_id"));
				if (u.BirthYear == 0) throw new ApiError(ResCodeDefine.NO_REGIST_BIRTH_YEAR, "birth date not registered");
				int limit = AgeLimit(u, q.Now);
				if (limit > 0 && ChargedThisMonth(u, q.Now) + I(p, "price") > limit) throw new ApiError(ResCodeDefine.REACH_CHARGING_UPPER_LIMIT, "monthly limit reached");
				if (Stones(u) + I(p, "set_number") + I(p, "set_number_free") > I(Constants, "stone_max_all") && I(Constants, "stone_max_all") > 0)
					throw new ApiError(ResCodeDefine.POSSESSION_LIMIT_OF_STONE, "too many stones");
				string id = u.Id + "-" + nextCharge++;
				u.Charges[id] = new D { { "product_id", Str(p, "product_id") }, { "done", 0 }, { "at", Date(q.Now) } };
				q.Reply["bridge_trans_id"] = id;
			});

			Register("deposit/charge_end", q =>
			{
				User u = U(q);
				D c;
				if (!u.Charges.TryGetValue(q.S("bridge_trans_id"), out c) || I(c, "done") == 1) throw new ApiError(ResCodeDefine.SETTLEMENT_NONE, "no such purchase");
				if (!Paid(u, c)) throw new ApiError(ResCodeDefine.SETTLEMENT_INVALID, "purchase not confirmed by the store");
				D p = Product(Str(c, "product_id"));
				u.StonePaid += I(p, "set_number");
				u.StoneFree += I(p, "set_number_free");
				c["done"] = 1;
				q.Reply["has_paid_jewel"] = u.StonePaid;
				q.Reply["has_free_jewel"] = u.StoneFree;
			});

			Register("deposit/charge_cancel", q =>
			{
				User u = U(q);
				D c;
				if (!u.Charges.TryGetValue(q.S("bridge_trans_id"), out c) || I(c, "done") == 1) throw new ApiError(ResCodeDefine.SETTLEMENT_NONE, "no such purchase");
				u.Charges.Remove(q.S("bridge_trans_id"));
			});

			Register("deposit/get_charge_info", q =>
			{
				User u = U(q);
				q.Reply["has_paid_jewel"] = u.StonePaid;
				q.Reply["has_free_jewel"] = u.StoneFree;
			});

			Register("album/get_list", q =>
			{
				User u = U(q);
				HashSet<int> seen = new HashSet<int>(u.Units.SelectMany(x => Enumerable.Range(1, 5).Where(i => I(x, "target_0" + i + "__subjugation_flag") == 1).Select(i => I(x, "target_0" + i + "__enemy_unit_masters_album_no"))));
				List<int> all = Rows("unit_masters").Select(m => I(m, "album_no")).Where(a => a != 0).Distinct().OrderBy(a => a).ToList();
				// Only the fish met: the picture book shows an album number missing from the list as unknown.
				q.Reply["album_no_info"] = all.Where(a => u.Album.Contains(a) || seen.Contains(a)).Select(a => (object)new D { { "album_no", a }, { "discovery_type", u.Album.Contains(a) ? 2 : 1 } }).ToList();
				q.Reply["total_get_count"] = all.Count(a => u.Album.Contains(a));
				q.Reply["total_count"] = all.Count;
			});

			Register("album/get_detail", q =>
			{
				User u = U(q);
				int unit = q.I("unit_masters_id");
				HashSet<int> droppers = new HashSet<int>(Rows("enemy_unit_masters").Where(e => Enumerable.Range(1, 4).Any(i => I(e, "drop_slot0" + i + "__unit_masters_id") == unit)).Select(e => I(e, "id")));
				q.Reply["xxx_quest_list"] = Rows("quest_enemies").Where(e => droppers.Contains(I(e, "enemy_unit_masters_id")))
					.Select(e => new { t = I(e, "quest_type"), s = I(e, "stage_id") }).Distinct()
					.Select(x => (object)new D { { "xxx_quest_stage_masters_id", x.s }, { "quest_type", x.t } }).ToList();
				q.Reply["user_xxx_quest_progresses"] = ProgressJson(u).OfType<D>().Select(p =>
				{
					SortedDictionary<int, int[]> done = ClearedOf(u, I(p, "quest_type_masters_id"), I(p, "quest_world_masters_id"));
					int last = done.Count == 0 ? 0 : done.Keys.Max();
					p["lastest_clear_main_quest_stage_masters_id"] = last;
					p["lastest_clear_main_quest_area_masters_area_number"] = I(Row("main_quest_area_masters", I(Row("main_quest_stage_masters", last), "main_quest_area_masters_id")), "area_number");
					return (object)p;
				}).ToList();
			});
		}
	}
}
