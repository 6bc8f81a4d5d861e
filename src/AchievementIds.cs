/// <summary>
/// The achievements the game reports, and the id the social service knows each one by.
/// </summary>
public static class AchievementIds
{
	public enum AchievementType
	{
		Accomplish_PictureBook_30,
		Accomplish_PictureBook_50,
		Accomplish_PictureBook_100,
		Accomplish_PictureBook_150,
		Accomplish_PictureBook_200,
		CLEAR_QUEST_RANK_2,
		CLEAR_QUEST_RANK_3,
		CLEAR_QUEST_RANK_4,
		CLEAR_TUTORIAL_WORLD,
		CLEAR_NORMAL_WORLD,
		CLEAR_PARTY_WORLD,
		POSSESSION_ROD5,
		POSSESSION_ROD10,
		POSSESSION_ROD20,
		POSSESSION_ROD30,
	}

	public static string GetAchievementId(AchievementType type)
	{
		return "achievement_" + type.ToString().ToLowerInvariant();
	}
}
