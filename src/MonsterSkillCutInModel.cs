/*
 * References for a skill cut-in: a player base, two skill text objects and a sprite.
 */
using UnityEngine;

public class MonsterSkillCutInModel : MonoBehaviour {
    public GameObject CutinPlayerBase;
    public GameObject SkillText;
    public GameObject SkillText1;
	public tk2dSprite CutInSprite;

}
