/*
 * Holds a news panel's button, panel kind objects, notice type, news and updated date texts, new
 * marker and banner sprite.
 */
using UnityEngine;

public class HomeNewsModel : MonoBehaviour {
	
	public tk2dButton Button;
	public GameObject[] PanelKind;
	public tk2dTextMesh[] NoticeTypeText;
	public tk2dTextMesh[] NewsText;
	public tk2dTextMesh[] UpdatedDateText;
	public GameObject NewSpriteObj;
	public tk2dBaseSprite BannerSprite;
}
