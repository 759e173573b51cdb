// Plain stand-ins for the ad network, the leaderboard and analytics, which are not rebuilt.
using UnityEngine;

namespace ALVIMEX.Game {
	/// <summary>
	/// Always has an ad, and reports each one as watched.
	/// </summary>
	public class AdService {
		public bool HasAdAvailable() => true;

		public void ShowIncentivized(System.Action<bool> onFinished) => onFinished(true);
	}

	public class AchievementService {
		public int leaderboardsOpened;

		public void OpenLeaderboard() => leaderboardsOpened++;
	}

	public class GameAnalytics {
		public void CustomEvent(string eventName) => Debug.Log("Analytics: " + eventName);
	}
}
