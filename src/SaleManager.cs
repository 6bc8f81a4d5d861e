using System.Collections;
using System.Collections.Generic;

/// <summary>
/// SaleInit must run before any other member, because the selection list is created there.
/// </summary>
public class SaleManager : AbstractManager<SaleManager> {

    bool m_saleflg;
    int m_maxSaleCount;
    List<int> SaleSelectBoxIDList;
    int m_totalMoney;

    // Total sales Points of ordering in the box
    int m_totalTradePoint;

    /// <summary>
    /// Gets a value indicating whether this <see cref="SaleManager"/> is sale flg.
    /// </summary>
    /// <value><c>true</c> if sale flg; otherwise, <c>false</c>.</value>
    public bool SaleFlg
    {
        get { return m_saleflg; }
    }
    /// <summary>
    /// Gets the max count of sale.
    /// </summary>
    /// <value>The max count of sale.</value>
    public int MaxSaleCount
    {
        get { return m_maxSaleCount; }
    }
    /// <summary>
    /// Gets the total money.
    /// </summary>
    /// <value>The total money.</value>
    public int TotalMoney
    {
        get { return m_totalMoney; }
    }
    /// <summary>
    /// Gets the select count.
    /// </summary>
    /// <value>The select count.</value>
    public int SelectCount
    {
        get { return SaleSelectBoxIDList.Count; }
    }

    /// <summary>
    /// Totals the sales point.
    /// </summary>
    /// <value>The total sales point.</value>
    public int TotalTradePoint {
        get {
            return m_totalTradePoint;
        }
    }

    void Awake()
    {
    }

    /// <summary>
    /// Sets the max count of sale.
    /// </summary>
    /// <param name="count">Count.</param>
    public void SetMaxSaleCount(int count)
    {
        m_maxSaleCount = count;
    }

    /// <summary>
    /// Sets the sale flg.
    /// </summary>
    /// <param name="flg">If set to <c>true</c> flg.</param>
    public void SetSaleFlg(bool flg)
    {
        m_saleflg = flg;
    }

    /// <summary>
    /// Sales the connect.
    /// </summary>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    public void SaleConnect(Handler Finish, HandlerINT Error)
    {
        StartCoroutine(SaleCoroutine(Finish, Error));
    }

    /// <summary>
    /// Sales coroutine.
    /// </summary>
    /// <returns>The coroutine.</returns>
    /// <param name="Finish">Finish.</param>
    /// <param name="Error">Error.</param>
    private IEnumerator SaleCoroutine(Handler Finish, HandlerINT Error)
    {
        UnitSellReceived value = null;
        UnitSellPost post = new UnitSellPost();
        string UnitsNumber = string.Empty;
        // Box ids are 0-based and the server expects 1-based numbers joined by commas. For
        // example, [0, 4] is sent as "1,5", and an empty selection sends an empty string.
        for (int i = 0; i < SaleSelectBoxIDList.Count; i++)
        {
            UnitsNumber += (SaleSelectBoxIDList[i] + 1).ToString();
            if (i != SaleSelectBoxIDList.Count - 1)
            {
                UnitsNumber += ",";
            }
        }
        post.SetUserUnitsNumber(UnitsNumber);
        bool loop = true;
        int error = 0;
        AbstractManager<APIManager>.GetInstance().UnitSell(new HandlerUnitSellReceive(
        (UnitSellReceived receive) =>
        {
            value = receive;
            loop = false;
        }),
        new HandlerINT((int _error) =>
        {
            error = _error;
            loop = false;
        }),
        post);
        while (loop)
        {
            yield return 0;
        }
        // Data in a response is applied before the error check, so a response with an error code
        // can still update the box and the user data.
        if (value != null)
        {
            if (value.UserUnits != null)
            {
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeBoxMonster(value.UserUnits);
            }
            if (value.UserStatus != null)
            {
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(value.UserStatus);
            }
        }
        if (error != 0)
        {
            Error(error);
        }
        else
        {
            Finish();
        }
    }

    /// <summary>
    /// Gets the select countfor box I.
    /// </summary>
    /// <returns>The select countfor box I.</returns>
    /// <param name="BoxID">Box I.</param>
    public int GetSelectCountforBoxID(int BoxID)
    {
        int result = 0;
        for (int i = 0; i < SaleSelectBoxIDList.Count; i++)
        {
            if (SaleSelectBoxIDList[i] == BoxID)
            {
                // This returns the 1-based position in selection order, or 0 when the box is not
                // selected.
                result = i + 1;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Gets the now select box IDArray.
    /// </summary>
    /// <returns>The now select box I array.</returns>
    public int[] GetNowSelectBoxIDArray()
    {
        return SaleSelectBoxIDList.ToArray();
    }

    /// <summary>
    /// Adds the sale monster.
    /// </summary>
    /// <returns><c>true</c>, if sale monster was added, <c>false</c> otherwise.</returns>
    /// <param name="BoxID">Box I.</param>
    public bool AddSaleMonster(int BoxID)
    {
        // The cap is checked only for new ids, so a box already selected can still be toggled off
        // when the cap is reached.
        if (!SaleSelectBoxIDList.Contains(BoxID))
        {
            if (SaleSelectBoxIDList.Count >= m_maxSaleCount)
            {
                return false;
            }
        }

        int BoxMonsterPartsTypeforBoxID_Sale = AbstractManager<BoxManager>.GetInstance().GetBoxMonsterPartsTypeforBoxID_Sale(BoxID);
        // Bit 1 marks a box as already selected, so it is removed. If the bit is set but the id is
        // not in the list, this returns false.
        if ((BoxMonsterPartsTypeforBoxID_Sale & 1) == 1)
        {
            for (int i = 0; i < SaleSelectBoxIDList.Count; i++)
            {
                if (SaleSelectBoxIDList[i] == BoxID)
                {
                    SaleSelectBoxIDList.RemoveAt(i);
                    SaleInfoUpdate();
                    return true;
                }
            }
            return false;
        }
        // A box is added only when its parts type is exactly 128, meaning no other bit is set.
        if ((BoxMonsterPartsTypeforBoxID_Sale ^ 128) == 0)
        {
            SaleSelectBoxIDList.Add(BoxID);
            SaleInfoUpdate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Salings the initialize.
    /// </summary>
    /// <param name="SaleOff">If set to <c>true</c> sale off.</param>
    public void SaleInit(bool SaleOff = true)
    {
        if (SaleSelectBoxIDList == null)
        {
            SaleSelectBoxIDList = new List<int>();
        }
        SaleClear();
        // By default SaleOff is true, which leaves the sale flag false.
        m_saleflg = !SaleOff;
    }

    /// <summary>
    /// Salings the clear.
    /// </summary>
    public void SaleClear()
    {
        SaleSelectBoxIDList.Clear();
        m_totalMoney = 0;
        m_totalTradePoint = 0;
    }

    /// <summary>
    /// Updates my sale info.
    /// </summary>
    public void SaleInfoUpdate()
    {
        // Totals are recomputed from scratch. An id that BoxManager no longer knows throws here,
        // so call SaleInfoReUpdate after box changes.
        int Money = 0;
        int Toro = 0;
        for (int i = 0; i < SaleSelectBoxIDList.Count; i++)
        {
            BoxMonsterStatusInfo BoxMonsterStatusInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SaleSelectBoxIDList[i]);
            Money += BoxMonsterStatusInfo.MonsterStatus.FutureSaleMoney();
            Toro += BoxMonsterStatusInfo.MonsterStatus.FutureTradePoint();
        }
        m_totalMoney = Money;
        m_totalTradePoint = Toro;
    }

    /// <summary>
    /// Updates my sale info again.
    /// </summary>
    public void SaleInfoReUpdate()
    {
        if (SaleSelectBoxIDList != null)
        {
            // The loop walks backward so that RemoveAt does not skip the next entry. It drops ids
            // that are gone from the box or whose parts type lacks bit 1.
            for (int i = SaleSelectBoxIDList.Count - 1; i >= 0; i--)
            {
                if (AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(SaleSelectBoxIDList[i]) != null)
                {
                    int PartsType = AbstractManager<BoxManager>.GetInstance().GetBoxMonsterPartsTypeforBoxID_Sale(SaleSelectBoxIDList[i]);
                    if ((PartsType & 1) != 1)
                    {
                        SaleSelectBoxIDList.RemoveAt(i);
                    }
                }
                else
                {
                    SaleSelectBoxIDList.RemoveAt(i);
                }
            }
            SaleInfoUpdate();
        }
    }
}
