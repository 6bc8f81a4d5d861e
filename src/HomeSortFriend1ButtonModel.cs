/*
 * Holds friend sort option buttons, each an integer ID with its own on and off objects.
 */
using UnityEngine;

[System.Serializable]
public class SortFriend1ButtonModel
{	
	/// <summary>
	/// ソートオプションのID
	/// サーバーにいれるやつを使うのだ
	/// </summary>
	public int ID;
	public GameObject ButtonOn;
	public GameObject ButtonOff;
}

public class HomeSortFriend1ButtonModel : MonoBehaviour {
	
	public SortFriend1ButtonModel[] Infos;
}
