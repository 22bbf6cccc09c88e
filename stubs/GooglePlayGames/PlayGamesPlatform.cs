// Stand-in for Google Play Games (GooglePlayGames): the platform that Activate makes Social.Active.
// Sign-in is a plain stand-in: it succeeds for this machine's user name, with no avatar image.
// ReportScore keeps the best score per board, and ShowLeaderboardUI prints it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		internal static PlayGamesPlatform instance;
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());
		public static void Activate() => Social.Active = Instance;
		public ILocalUser localUser => user;

		public void SignOut() { user.authenticated = false; Host.Print("playgames signed out"); }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			best[board] = Math.Max(score, best.TryGetValue(board, out long b) ? b : 0);
			Host.Print("playgames score " + board + ": " + score);
			callback(true);
		}

		public void ShowLeaderboardUI(string board) =>
			Host.Print("playgames leaderboard " + board + ": best " + (best.TryGetValue(board, out long b) ? b : 0) + " by " + user.userName);

		class LocalUser : ILocalUser
		{
			public bool authenticated { get; internal set; }
			public string userName => Environment.UserName;
			public Texture2D image => null;
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Host.Print("playgames signed in " + userName);
				callback(true);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	// The game names this namespace only in a using directive; nothing of it is called.
	internal static class Unused { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	internal static class Unused { }
}
