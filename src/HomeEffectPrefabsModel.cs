/*
 * Holds two arrays of effect prefab references, EffectObjects and ElementEffects, and an enum
 * naming home effects.
 */
using UnityEngine;

public class HomeEffectPrefabsModel : MonoBehaviour {
	/// <summary>
	/// Values count from 0 (GlowTrail) to 10 (QuestRankUp) in declaration order, so inserting a
	/// name renumbers every later one.
	/// </summary>
	public enum HomeEffectName
	{
		GlowTrail,
		LevelUpBackGround,
		LevelUpTextEvent,
		LevelUpMaxEffect,
		EvolutionEffect,
		UnitOpenEffect,
		GatyaConfirmEffect,
		GatyaCutinEffect,
		RodEvolutionEffect,
		JoinEffect,
		QuestRankUp,
	}
	
	public GameObject[] EffectObjects;
	public GameObject[] ElementEffects;
}
