// Stand-ins for Play Game Services (Prime31) and Amazon GameCircle, sign-in services that are not
// rebuilt here: they keep what the game unlocks or reports, for the host to read, and print it.
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	public static readonly List<string> unlocked = new List<string>();

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		unlocked.Add(achievementId);
		Debug.Log("Play Game Services: unlocked " + achievementId);
	}
}

public static class AGSAchievementsClient
{
	public static readonly Dictionary<string, float> progress = new Dictionary<string, float>();

	public static void UpdateAchievementProgress(string achievementId, float percentComplete, int requestId)
	{
		progress[achievementId] = percentComplete;
		Debug.Log("GameCircle: " + achievementId + " at " + percentComplete + "%");
	}
}
