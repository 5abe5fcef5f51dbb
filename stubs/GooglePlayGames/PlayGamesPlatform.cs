// Stand-in for the Google Play Games sign-in service, which can't be had here. It signs the player in
// and out, keeps what is reported to it while signed in (achievements, the best score per leaderboard),
// and prints each report and what its achievements and leaderboard screens would list.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public readonly HashSet<string> unlocked = new HashSet<string>();
		public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
		public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		bool signedIn;

		/// <summary>
		/// The configuration is ignored in this stub, whereas the plugin's InitializeInstance sets
		/// up the platform with it.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

		public static void Activate() => Social.Active = Instance;

		public ILocalUser localUser => this;

		/// <summary>
		/// Sign-in succeeds at once here, with no account prompt or network call, unlike the real
		/// service.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			signedIn = true;
			Console.WriteLine("Play Games: signed in");
			callback(true);
		}

		public bool IsAuthenticated() => signedIn;

		public void SignOut()
		{
			signedIn = false;
			Console.WriteLine("Play Games: signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (signedIn && progress >= 100) unlocked.Add(achievementID);
			Reported(callback, $"achievement {achievementID} at {progress}%");
		}

		public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
		{
			if (signedIn) steps[achievementID] = steps.GetValueOrDefault(achievementID) + stepsToIncrement;
			Reported(callback, $"achievement {achievementID} +{stepsToIncrement} steps");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (signedIn) scores[board] = Math.Max(score, scores.GetValueOrDefault(board));
			Reported(callback, $"score {score} on {board}");
		}

		void Reported(Action<bool> callback, string report)
		{
			Console.WriteLine("Play Games: " + (signedIn ? "" : "not signed in, refused ") + report);
			callback(signedIn);
		}

		public void ShowAchievementsUI()
		{
			Console.WriteLine("Play Games achievements: unlocked [" + string.Join(", ", unlocked)
				+ "], steps [" + string.Join(", ", steps.Select(s => s.Key + " " + s.Value)) + "]");
		}

		public void ShowLeaderboardUI(string board)
		{
			Console.WriteLine($"Play Games leaderboard {board}: best {scores.GetValueOrDefault(board)}");
		}
	}
}
