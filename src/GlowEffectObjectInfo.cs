using UnityEngine;

/// <summary>
/// Plays the enhancement effects of a unit view: the trail while the level is raised, and the
/// level-up background with the gained HP, REC and ATK in digit sprites. Each effect removes
/// itself when its animation ends.
/// </summary>
public class GlowEffectObjectInfo
{
	private HomeEffectMaInfo TextEffect;

	public GlowEffectObjectInfo(MonoBehaviour CoroutineObj)
	{
	}

	public void TrailPlay()
	{
		AbstractManager<HomeEffectManager>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.GlowTrail);
	}

	public void GlowUpPlay(int ATK, int Rec, int HP)
	{
		AbstractManager<HomeEffectManager>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.LevelUpBackGround);
		Destroy();
		GameObject obj = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.LevelUpTextEvent);
		if (obj == null)
			return;
		TextEffect = new HomeEffectMaInfo(obj);
		HomeEffectLevelUpTextModel m = obj.GetComponent<HomeEffectLevelUpTextModel>();
		SetCount(m, new tk2dSprite[] { m.HP_Count_1, m.HP_Count_2, m.HP_Count_3, m.HP_Count_4 }, HP);
		SetCount(m, new tk2dSprite[] { m.REC_Count_1, m.REC_Count_2, m.REC_Count_3, m.REC_Count_4 }, Rec);
		SetCount(m, new tk2dSprite[] { m.ATK_Count_1, m.ATK_Count_2, m.ATK_Count_3, m.ATK_Count_4 }, ATK);
	}

	/// <summary>
	/// Slot 0 shows the ones digit; slots above the number's length are hidden, so 25 shows "2" and
	/// "5" in slots 1 and 0.
	/// </summary>
	private void SetCount(HomeEffectLevelUpTextModel m, tk2dSprite[] slots, int value)
	{
		string digits = value.ToString();
		for (int i = 0; i < slots.Length; i++)
		{
			bool show = i < digits.Length;
			slots[i].gameObject.GetComponent<MeshRenderer>().enabled = show;
			if (show)
				slots[i].SetSprite(m.SpriteNames[digits[digits.Length - 1 - i] - '0']);
		}
	}

	public void Destroy()
	{
		if (TextEffect != null && TextEffect.EffectObject != null)
			TextEffect.ClearObj();
		TextEffect = null;
	}
}
