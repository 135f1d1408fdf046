// Stand-in for Steam through Facepunch.Steamworks, a sign-in and game service: users, stats,
// achievements and leaderboards are held in memory and shared by every Client of the process.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facepunch.Steamworks
{
    public class Client : IDisposable
    {
        private const ulong FirstSteamId = 76561197960265729UL;
        internal static string user = "Player";
        internal static readonly List<string> users = new List<string>();
        internal static readonly Dictionary<(ulong, string), int> stats = new Dictionary<(ulong, string), int>();
        internal static readonly HashSet<(ulong, string)> achievements = new HashSet<(ulong, string)>();
        internal static readonly Dictionary<string, Dictionary<ulong, int>> boards = new Dictionary<string, Dictionary<ulong, int>>();
        private static readonly List<Leaderboard> leaderboards = new List<Leaderboard>();

        public enum LeaderboardSortMethod
        {
            None, Ascending, Descending
        }

        public enum LeaderboardDisplayType
        {
            None, Numeric, TimeMilliSeconds
        }

        public static Client Instance { get; private set; }

        // No app id, no Steam.
        public Client(uint appId)
        {
            // Validity here depends on the app id alone. Facepunch's Client is valid only when the
            // Steam API starts up with the running Steam client.
            Instance = this;
            IsValid = appId != 0;
            Username = user;
            if (!users.Contains(user))
            {
                users.Add(user);
            }
            SteamId = IdOf(user);
            Stats = new Stats(this);
            Achievements = new Achievements(this);
        }

        public bool IsValid { get; }
        public string Username { get; }
        public ulong SteamId { get; }
        public Stats Stats { get; }
        public Achievements Achievements { get; }

        internal static ulong IdOf(string name)
        {
            return FirstSteamId + (ulong)users.IndexOf(name);
        }

        internal static string NameOf(ulong steamId)
        {
            return users[(int)(steamId - FirstSteamId)];
        }

        public Leaderboard GetLeaderboard(string name, LeaderboardSortMethod sortMethod = LeaderboardSortMethod.None, LeaderboardDisplayType displayType = LeaderboardDisplayType.None)
        {
            if (!boards.ContainsKey(name))
            {
                boards[name] = new Dictionary<ulong, int>();
            }
            Leaderboard board = new Leaderboard(this, name, sortMethod);
            leaderboards.Add(board);
            return board;
        }

        // Answers the queries sent since the last call, from any client of the process.
        public void Update()
        {
            foreach (Leaderboard board in leaderboards)
            {
                board.Answer();
            }
        }

        public void Dispose()
        {
            // This only clears Instance, while Facepunch's Dispose also shuts the Steam API down.
            if (Instance == this)
            {
                Instance = null;
            }
        }

        internal static void Clear()
        {
            Instance = null;
            user = "Player";
            users.Clear();
            stats.Clear();
            achievements.Clear();
            boards.Clear();
            leaderboards.Clear();
        }
    }

    public class Stats
    {
        private readonly Client client;

        internal Stats(Client client)
        {
            this.client = client;
        }

        public bool Set(string name, int value, bool store = true)
        {
            // The store argument is ignored and the value lands in memory at once. StoreStats
            // below sends nothing and reports success.
            Client.stats[(client.SteamId, name)] = value;
            return true;
        }

        public int GetInt(string name)
        {
            return Client.stats.TryGetValue((client.SteamId, name), out int value) ? value : 0;
        }

        public bool StoreStats()
        {
            return true;
        }

        /// <summary>
        /// Does nothing here, because GetGlobalInt reads the in-memory totals straight away.
        /// </summary>
        public void UpdateGlobalStats(int days = 1)
        {
        }

        // The stat summed over every user.
        public long GetGlobalInt(string name)
        {
            return Client.stats.Where(s => s.Key.Item2 == name).Sum(s => (long)s.Value);
        }
    }

    public class Achievements
    {
        private readonly Client client;

        internal Achievements(Client client)
        {
            this.client = client;
        }

        public bool Trigger(string identifier, bool apply = true)
        {
            // The apply argument is ignored, and the achievement counts as unlocked at once.
            Client.achievements.Add((client.SteamId, identifier));
            return true;
        }

        public bool IsUnlocked(string identifier)
        {
            return Client.achievements.Contains((client.SteamId, identifier));
        }
    }

    public class Leaderboard
    {
        private readonly Client client;
        private readonly string name;
        private readonly Client.LeaderboardSortMethod sortMethod;
        private (RequestType, int, int)? query;

        public enum RequestType
        {
            Global, Friends
        }

        public class Entry
        {
            public ulong SteamId;
            public int Score;
            public string Name;
            public int GlobalRank;
        }

        internal Leaderboard(Client client, string name, Client.LeaderboardSortMethod sortMethod)
        {
            this.client = client;
            this.name = name;
            this.sortMethod = sortMethod;
        }

        public bool IsQuerying
        {
            get { return query != null; }
        }

        public Entry[] Results { get; private set; }

        private bool Better(int score, int than)
        {
            return sortMethod == Client.LeaderboardSortMethod.Descending ? score > than : score < than;
        }

        // Keeps the user's best score for the board's sort unless told to replace it.
        public bool AddScore(bool onlyIfBeatsOldScore, int score, params int[] subscores)
        {
            Dictionary<ulong, int> scores = Client.boards[name];
            if (!onlyIfBeatsOldScore || !scores.TryGetValue(client.SteamId, out int old) || Better(score, old))
            {
                scores[client.SteamId] = score;
            }
            return true;
        }

        // Global ranks run from 1, both ends included; every user counts as a friend, and a friends
        // query, as on Steam, ignores the range.
        public bool FetchScores(RequestType type, int start, int end)
        {
            query = (type, start, end);
            return true;
        }

        internal void Answer()
        {
            if (query == null)
            {
                return;
            }
            (RequestType type, int start, int end) = query.Value;
            query = null;
            IEnumerable<KeyValuePair<ulong, int>> sorted = sortMethod == Client.LeaderboardSortMethod.Descending
                ? Client.boards[name].OrderByDescending(s => s.Value).ThenBy(s => s.Key)
                : Client.boards[name].OrderBy(s => s.Value).ThenBy(s => s.Key);
            List<Entry> entries = sorted.Select((s, i) => new Entry { SteamId = s.Key, Score = s.Value, Name = Client.NameOf(s.Key), GlobalRank = i + 1 }).ToList();
            Results = type == RequestType.Friends ? entries.ToArray() : entries.Where(e => e.GlobalRank >= start && e.GlobalRank <= end).ToArray();
        }
    }
}
