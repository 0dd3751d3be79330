/// <summary>
/// The ids of the game's achievements, as the achievement calls take them.
/// </summary>
public static class Achievements
{
	public const string ACHIEVEMENT_ARSENAL_ID = "achievement_arsenal";
	public const string ACHIEVEMENT_STAR_PILOT_ID = "achievement_star_pilot";
}
