// Stand-in for Prime31's Play Games (PlayGameServices, GPGManager): never signed in; an attempt to
// authenticate is logged and reported failed.
using System;
using UnityEngine;

namespace Prime31
{
	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void RaiseAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null)
				authenticationFailedEvent(error);
		}
	}

	public static class PlayGameServices
	{
		public const string SignInError = "Play Games sign-in is not available";

		public static void authenticate()
		{
			Debug.Log("PlayGameServices.authenticate: " + SignInError);
			// The failure event fires inside this call, so handlers must be subscribed first;
			// Prime31 reports back later.
			GPGManager.RaiseAuthenticationFailed(SignInError);
		}

		public static bool isSignedIn()
		{
			return false;
		}

		public static void signOut()
		{
			Debug.Log("PlayGameServices.signOut");
		}

		public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
		{
			Debug.Log("PlayGameServices.unlockAchievement " + achievementId + ": not signed in");
		}

		public static void showAchievements()
		{
			Debug.Log("PlayGameServices.showAchievements: not signed in");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			Debug.Log("PlayGameServices.showLeaderboard " + leaderboardId + ": not signed in");
		}
	}
}
