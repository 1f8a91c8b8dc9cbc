// Stand-in for the sign-in and leaderboard service behind UnityEngine.Social (a plain stand-in, not the
// service): it signs in a local user, keeps reported scores in memory, answers the callbacks, and its
// leaderboard UI prints the kept scores.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Console.WriteLine("[social] local user signed in");
				callback(true);
			}
		}

		static LocalUser user = new LocalUser();
		static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			List<long> scores;
			if (!boards.TryGetValue(board, out scores)) boards[board] = scores = new List<long>();
			scores.Add(score);
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Console.WriteLine("[social] leaderboards:");
			foreach (KeyValuePair<string, List<long>> board in boards)
			{
				List<long> sorted = new List<long>(board.Value);
				sorted.Sort((a, b) => b.CompareTo(a));
				Console.WriteLine("[social]   " + board.Key + ": " + string.Join(", ", sorted));
			}
		}

		internal static void Reset()
		{
			user = new LocalUser();
			boards.Clear();
		}
	}
}
