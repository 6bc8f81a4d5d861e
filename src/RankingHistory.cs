/*
 * Plain data holder grouping a ranking's type, term, own order and points, open and close times,
 * and banner name.
 */
using UnityEngine;

public class RankingHistory {
    public int Type;

    public int Term;

    public int MyOrder;

    public int MyPoint;

    public System.DateTime OpenTime;

    public System.DateTime CloseTime;

    public string BannerName;
}
