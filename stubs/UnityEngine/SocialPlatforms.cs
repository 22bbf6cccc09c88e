// Stand-in for Unity's social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the active
// platform that Google Play Games sets, its local user and score reports.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		Texture2D image { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	// The game names this namespace only in a using directive; nothing of it is called.
	internal static class Unused { }
}
