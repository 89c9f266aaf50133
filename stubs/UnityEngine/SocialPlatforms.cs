// Stand-in for UnityEngine (Unity engine): UnityEngine.SocialPlatforms, the device's game-center/social
// service. Social.Active is a Local platform: the user authenticates locally, reported scores and achievement
// progress are recorded, and every call answers its callback with success. Loaded scores are the board's
// reported ones ranked by value (rank 1 the highest); the only user it knows is the local one.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string id { get; }
		string userName { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; }
		string userID { get; }
		long value { get; }
		int rank { get; }
		string formattedValue { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void LoadScores(string leaderboardID, Action<IScore[]> callback);
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ShowLeaderboardUI();
	}

	public class Score : IScore
	{
		public Score(string leaderboardID, long value, string userID, int rank)
		{
			this.leaderboardID = leaderboardID;
			this.value = value;
			this.userID = userID;
			this.rank = rank;
		}

		public string leaderboardID { get; }
		public string userID { get; }
		public long value { get; }
		public int rank { get; }
		public string formattedValue => value.ToString();
	}

	public class LocalUser : ILocalUser
	{
		public string id => "0";
		public string userName => "Local User";
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			callback?.Invoke(true);
		}
	}

	public class Local : ISocialPlatform
	{
		// What was reported: scores in order, and each achievement's latest progress (0 to 100).
		public readonly List<Score> reportedScores = new List<Score>();
		public readonly Dictionary<string, double> achievementProgress = new Dictionary<string, double>();

		public ILocalUser localUser { get; } = new LocalUser();

		public int leaderboardUIShown { get; private set; }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievementProgress[achievementID] = progress;
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			reportedScores.Add(new Score(board, score, localUser.id, 0));
			callback?.Invoke(true);
		}

		public void LoadScores(string leaderboardID, Action<IScore[]> callback) =>
			callback(reportedScores.Where(s => s.leaderboardID == leaderboardID).OrderByDescending(s => s.value)
				.Select((s, i) => (IScore)new Score(s.leaderboardID, s.value, s.userID, i + 1)).ToArray());

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) =>
			callback(userIDs.Contains(localUser.id) ? new IUserProfile[] { localUser } : new IUserProfile[0]);

		public void ShowLeaderboardUI() { leaderboardUIShown++; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static Social() { Host.Resetting += () => Active = new SocialPlatforms.Local(); }

		public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
	}
}
