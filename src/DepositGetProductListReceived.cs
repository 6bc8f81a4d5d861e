/*
 * Parses the product list reply. age_limit and chargeable_amount are read as integers and
 * birth_year_month as a string, while CProductList builds the product entries from the whole body
 * rather than from one key.
 */
using System.Collections;

/// <summary>
/// 課金 商品リスト取得
/// </summary>
public class DepositGetProductListReceived : WWWReceivedBaseModel
{
	#region 変数

	private int age_limit;
	private int chargeable_amount;
	private string birth_year_month;
	private CProductList[] product_list;

	#endregion

	#region プロパティ

	public int AgeLimit { get { return age_limit; } }
	public int ChargeableAmount { get { return chargeable_amount; } }
	public string BirthYearMonth { get { return birth_year_month; } }
	public CProductList[] ProductList { get { return product_list; } }

	#endregion

	#region 変換

	protected override void ConvertToModel(IDictionary body)
	{
		age_limit = GetInteger(body, "age_limit");
		chargeable_amount = GetInteger(body, "chargeable_amount");
		// Kept as one string, whereas DepositSetChargeRatingInfoPost sends the year and the month
		// as two separate integers.
		birth_year_month = GetString(body, "birth_year_month");
		product_list = CProductList.ConvertToModel(body);
	}

	#endregion
}
