using UnityEngine;

/// <summary>StagePlayerSkillUIFactory
/// [en] What is displayed when the skill of Player was used spends
/// [ja] Playerのスキルが使用されたときに表示される演出
/// </summary>
public class StagePlayerSkillUIFactory : AbstractManager<StagePlayerSkillUIFactory>
{
	public enum SkillUIId
	{
		FeverUse = 0,
		Effect_Skillupdown_Hitoketa,
		SkillWindow,
		SkillUse,
		CutinPlayer,
		CutinPlayerSkillName,
		CutinEnemy,
		CutinEnemySkillName,
		SkillGaugeNew,
	}

	public GameObject[] SkillUIPrefab;	// It looks like UI skill

	/// <summary>
	/// Finish is not called; the instance is returned directly.
	/// </summary>
	public GameObject CreatePlayerSkillUIObj(SkillUIId UIId, Handler Finish)
	{
		GameObject cloneObject = null;

		// SkillUIPrefab must have an entry for each SkillUIId in enum order, or this indexing
		// throws.
		cloneObject = Instantiate(SkillUIPrefab[(int)UIId]) as GameObject;

		if (cloneObject != null)
		{
			SoundManager.GetInstance().StartupSoundTriggers(cloneObject);
		}

		return cloneObject;
	}
}
