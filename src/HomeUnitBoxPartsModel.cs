/*
 * Holds the overlay parts drawn on a unit box icon: team, cost over, sale, exempt, favorite,
 * shadows, level, rarity, plus status, usage, evolution, type and skill level objects.
 * HideAllGameObjects resets the icon by deactivating most of them.
 */
using UnityEngine;

public class HomeUnitBoxPartsModel : MonoBehaviour
{	
	public GameObject Team;
	public GameObject CostOver;
	public GameObject SaleObject; //!< <<売却
	public GameObject ExemptObject; //!< <<除外
	public GameObject FavoriteObject; //!< <<いいね
	public tk2dTextMesh SaleCount;  //!< <<売却チケット数
	public GameObject HideShadow1;
	public GameObject HideShadow2;
	public GameObject LevelObject;
	public tk2dTextMesh[] LevelCount;
	public GameObject NewObject; //!< <<新規    
	public GameObject FavoriteIcon;	
	public GameObject RareRoot;	
	public GameObject [] RareObjects;
	public GameObject PlusStatus;
	public tk2dTextMesh[] PlusHP;
	public tk2dTextMesh[] PlusATK;
	public tk2dTextMesh[] PlusREC;
	public GameObject SelectEffectObject;
	public GameObject Using;
	public GameObject UsingTeamMain;
	public GameObject UsingTeamSub;
	public GameObject UsingHelper;
	public GameObject Evolutionable; //!< <<進化Enable    
	public tk2dSprite TypeIcon;
	public GameObject SkillLevelObject;
	public tk2dTextMesh []SkillLevelText;
	public GameObject SelectFlashEffect;
	
	/// <summary>
	/// Deactivates nineteen objects so a caller can start from a bare icon and turn on only what
	/// applies. NewObject, SelectFlashEffect and the RareObjects entries are not touched here, and
	/// text values stay as they were. Every referenced field must be assigned, or the call throws
	/// at the first unassigned one and later objects keep their state.
	/// </summary>
	public void HideAllGameObjects()
	{
		Team.SetActive (false);
		ExemptObject.SetActive(false);
		FavoriteObject.SetActive(false);
		FavoriteIcon.SetActive(false);
		CostOver.SetActive (false);
		SaleObject.SetActive(false);
		HideShadow1.SetActive(false);
		HideShadow2.SetActive(false);
		LevelObject.SetActive(false);
		RareRoot.SetActive(false);
		Using.SetActive (false);
		UsingTeamMain.SetActive (false);
		UsingTeamSub.SetActive (false);
		UsingHelper.SetActive (false);
		PlusStatus.SetActive (false);
		// TypeIcon is a sprite component, so its GameObject is the one deactivated.
		TypeIcon.gameObject.SetActive (false);
		SkillLevelObject.SetActive (false);
		SelectEffectObject.SetActive (false);
		Evolutionable.SetActive(false);
	}
}
