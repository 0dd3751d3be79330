/*
 * Lists achievement selections; NONE, being first, is the enum's default value.
 */
using UnityEngine;

public enum AchievementSelector
{
	NONE,
	ACHIEVEMENT_ARSENAL_ID,
	ACHIEVEMENT_STAR_PILOT_ID,
	ACHIEVEMENT_WAR_HERO_ID,
	ACHIEVEMENT_ECONOMY_BREAKDOWN_ID,
	ACHIEVEMENT_OVERACHIEVER_ID
}
