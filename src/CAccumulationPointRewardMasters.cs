/*
 * Turns the "accumulation_point_reward_masters" entry of a response dictionary into objects that
 * pair a needed value with a nested array of CItemList rewards. ConvertToModel maps each list
 * element, and ConvertToModelSingle reads the key as one dictionary. Both pass the element
 * dictionary itself to CItemList.ConvertToModel, so the nested rewards are read from inside each
 * element rather than from the outer response.
 */
using System.Collections;

/// <summary>
/// accumulation_point_reward_masters
/// </summary>
public class CAccumulationPointRewardMasters
{
    /// <summary>
    /// need_value
    /// </summary>
    private int m_need_value;
    /// <summary>
    /// item_list
    /// </summary>
    private CItemList[] m_item_list;

    /// <summary>
    /// Initializes a new instance of the CAccumulationPointRewardMasters class.
    /// </summary>
    public CAccumulationPointRewardMasters()
    {
    }
    #region Property

    /// <summary>
    /// need_value
    /// </summary>
    public int NeedValue
    {
        get { return this.m_need_value; }
    }

    /// <summary>
    /// item_list
    /// </summary>
    public CItemList[] ItemList
    {
        get { return this.m_item_list; }
    }
    #endregion
    #region Method

    /// <summary>
    /// IDictionaryからインスタンスを作成する
    /// </summary>
    public static CAccumulationPointRewardMasters[] ConvertToModel(IDictionary dict)
    {
        // リストを取得
        IList list = WWWReceivedBaseModel.GetList(dict, "accumulation_point_reward_masters");
        // A null list gives a null result, while an empty list gives an empty array.
        if (list == null)
        {
            return null;
        }

        // 要素数を取得
        int count = list.Count;
        CAccumulationPointRewardMasters[] data = new CAccumulationPointRewardMasters[count];

        for (int i = 0; i < count; ++i)
        {
            IDictionary body = list[i] as IDictionary;

            // インスタンスの作成
            data[i] = new CAccumulationPointRewardMasters();
            data[i].m_need_value = WWWReceivedBaseModel.GetInteger(body, "need_value");
            // Passing body rather than dict scopes the nested lookup to this element. Each master
            // therefore gets its own item array, whatever CItemList.ConvertToModel returns for it.
            data[i].m_item_list = CItemList.ConvertToModel(body);
        }

        return data;
    }

    /// <summary>
    /// IDictionaryからインスタンスを作成する
    /// </summary>
    public static CAccumulationPointRewardMasters ConvertToModelSingle(IDictionary dict)
    {
        // リストを取得
        IDictionary body = WWWReceivedBaseModel.GetDictionary(dict, "accumulation_point_reward_masters");
        if (body == null)
        {
            return null;
        }


        // This mirrors the per-element mapping in ConvertToModel. Keep the two in step when fields
        // change.
        return new CAccumulationPointRewardMasters()
        {
            m_need_value = WWWReceivedBaseModel.GetInteger(body, "need_value"),
            m_item_list = CItemList.ConvertToModel(body)
        };
    }
    #endregion
}
