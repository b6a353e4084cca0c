// Stand-in for Google Play Games (the sign-in and leaderboard service is not rebuilt): a local
// user that signs in, and the best score of each leaderboard, kept while the program runs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate(Action<bool> callback)
			{
				Console.WriteLine("Play Games: signed in as " + userName);
				callback(true);
			}

			public string userName { get { return "player"; } }
			public string id { get { return "local"; } }
			public bool underage { get { return false; } }
		}

		public static bool DebugLogEnabled;
		static PlayGamesPlatform instance = new PlayGamesPlatform();
		readonly LocalUser user = new LocalUser();
		readonly Dictionary<string, long> best = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long old;
			if (!best.TryGetValue(board, out old) || score > old) best[board] = score;
			Console.WriteLine("Play Games: score " + score + " reported to " + board);
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			long score;
			Console.WriteLine("Play Games: leaderboard " + board + ": " + (best.TryGetValue(board, out score)
				? user.userName + " " + score : "no scores"));
		}
	}
}
