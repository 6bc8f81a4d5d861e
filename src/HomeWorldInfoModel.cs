/*
 * Holds world map references: chapter buttons, each with a root and on and off objects, chapter
 * and chapter name texts, mini world map entries with name texts and clear, new and all clear
 * objects, and map and Yorihime anchors.
 */
using UnityEngine;

[System.Serializable]
public class HomeWorldMapChapterButtonInfoModel
{	
	public GameObject ButtonRoot;
	public GameObject OnButton;
	public GameObject OffButton;
}

[System.Serializable]
public class HomeWorldMapSelectInfoModel
{	
	public GameObject Root;
	public tk2dTextMesh[] WorldName;
	public GameObject ClearObject;
	public GameObject NewObject;
	public GameObject AllClearObject;
}

public class HomeWorldInfoModel : MonoBehaviour {
	
	public GameObject WorldMapAnchor;
	public HomeWorldMapChapterButtonInfoModel[] Buttons;
	public tk2dTextMesh[] Chapter;	
	public tk2dTextMesh[] ChapterName;
	public HomeWorldMapSelectInfoModel[] WorldMap_mini;
	public GameObject YorihimeAnchor;
}
