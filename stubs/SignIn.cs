// Stand-in for the game-services sign-in (not its code): there is no account service here, so a
// sign-in always fails and the leaderboard needs one.
using System;
using UnityEngine;

public static class GooglePlayCenterWrapper
{
	public static event Action onSignInSucceededEvent;
	public static event Action onSignInFailedEvent;

	public static void beginSignIn()
	{
		Debug.Log("Sign-in: no account service");
		if (onSignInFailedEvent != null) onSignInFailedEvent();
	}

	public static void showLeaderboard(string id) { Debug.Log("Leaderboard " + id + ": needs a sign-in"); }
}
