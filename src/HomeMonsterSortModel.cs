/*
 * Describes sort panels as a list of infos; each info pairs a sort order type with its own on and
 * off buttons and root object, and lists option buttons keyed by an integer ID with their own on
 * and off objects.
 */
using UnityEngine;

[System.Serializable]
public class MonsterSortTypeButtonModel
{	
	/// <summary>
	/// ソートオプションのID
	/// サーバーにいれるやつを使うのだ
	/// FieldResultBoxOption(クエスト終わった時の第二ボックスID)を参照してください
	/// </summary>
	public int ID;
	public GameObject ButtonOn;
	public GameObject ButtonOff;
}

[System.Serializable]
public class MonsterSortRootInfoModel
{	
	/// <summary>
	/// 降順/昇順のタイプ
	/// </summary>
	public BoxManager.BoxSortType SortType;
	public GameObject ButtonOn;
	public GameObject ButtonOff;
	public GameObject RootObject;
	/// <summary>
	/// Option buttons shown under RootObject for this sort order type.
	/// </summary>
	public MonsterSortTypeButtonModel[] Buttons;
}

public class HomeMonsterSortModel : MonoBehaviour {
	
	public MonsterSortRootInfoModel[] Infos;
}
