// Stand-in for the Play Games plug-in (GooglePlayGames): a local user who signs in unless SignInRefused is set;
// scores and achievement progress are kept in memory per id, and the show calls print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance;
		public static bool SignInRefused;
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance ??= new PlayGamesPlatform());
		public bool IsAuthenticated() => authenticated;
		public void SignOut() => authenticated = false;

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }
		public Texture2D image { get; private set; }
		/// <summary>
		/// Signs in at once and calls back before returning, where the real plug-in calls back
		/// later, after its sign-in flow.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			authenticated = !SignInRefused;
			image = authenticated ? new Texture2D { name = "player picture" } : null;
			Console.WriteLine("play games: sign-in " + (authenticated ? "succeeded" : "refused"));
			callback(authenticated);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated) scores[board] = score;
			callback(authenticated);
		}
		public void ReportProgress(string id, double done, Action<bool> callback)
		{
			if (authenticated) progress[id] = done;
			callback(authenticated);
		}
		public void ShowLeaderboardUI(string board) => Console.WriteLine("play games: leaderboard " + board + ": " + (scores.TryGetValue(board, out long s) ? s.ToString() : "no score"));
		public void ShowLeaderboardUI() => Console.WriteLine("play games: leaderboards " + string.Join(", ", scores));
		public void ShowAchievementsUI() => Console.WriteLine("play games: achievements " + string.Join(", ", progress));
	}
}
