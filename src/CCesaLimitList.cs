using System.Collections;

/// <summary>
/// cesa_limit_list
/// </summary>
public class CCesaLimitList
{
	/// <summary>
	/// age
	/// </summary>
	private int m_age;
	/// <summary>
	/// limit
	/// </summary>
	private int m_limit;

	/// <summary>
	/// Initializes a new instance of the CCesaLimitList class.
	/// </summary>
	public CCesaLimitList()
	{
	}
	#region Property

	/// <summary>
	/// age
	/// </summary>
	public int Age
	{
		get { return this.m_age; }
	}

	/// <summary>
	/// limit
	/// </summary>
	public int Limit
	{
		get { return this.m_limit; }
	}
	#endregion
	#region Method

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CCesaLimitList[] ConvertToModel(IDictionary dict)
	{
		// リストを取得
		IList list = WWWReceivedBaseModel.GetList(dict, "cesa_limit_list");
		// A missing or non-list key gives null, not an empty array.
		if (list == null)
		{
			return null;
		}

		// 要素数を取得
		int count = list.Count;
		// One age and limit pair per element, in server order; lookup by age is left to callers.
		CCesaLimitList[] data = new CCesaLimitList[count];

		for (int i = 0; i < count; ++i)
		{
			// A non-dictionary element gives a null body that is still read from.
			IDictionary body = list[i] as IDictionary;

			// インスタンスの作成
			data[i] = new CCesaLimitList();
			data[i].m_age = WWWReceivedBaseModel.GetInteger(body, "age");
			data[i].m_limit = WWWReceivedBaseModel.GetInteger(body, "limit");
		}

		return data;
	}

	/// <summary>
	/// IDictionaryからインスタンスを作成する
	/// </summary>
	public static CCesaLimitList ConvertToModelSingle(IDictionary dict)
	{
		// リストを取得
		IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "cesa_limit_list");
		// Returns null when the key is missing or not an object.
		if (body == null)
		{
			return null;
		}


		return new CCesaLimitList() { m_age = WWWReceivedBaseModel.GetInteger(body, "age"), m_limit = WWWReceivedBaseModel.GetInteger(body, "limit") } ;
	}
	#endregion
}
