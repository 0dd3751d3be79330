// Stand-in for the game's server: the answers to every path and service the game scripts call,
// computed from state kept in memory and from the data file. Replies are plain text in the formats
// the callers parse (see the comment on each service); only the registration answers JSON.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GameServer
{
    public class GameServerState
    {
        private class Challenge
        {
            public int Id;
            public string Challenger;
            public string Opponent;
            public DateTime Time;
            public int Mission;
            public int Bet;
            public int ChallengerScore = -1;
            public int OpponentScore = -1;
            public string Status = "pending";
            public int ChallengerNotified;
            public int OpponentNotified;
        }

        private readonly ServerData _Data;
        internal ServerData Data { get { return _Data; } }
        private readonly DateTime _Day0;

        private readonly Dictionary<string, string> _Devices = new Dictionary<string, string>();
        private readonly List<string> _Checkpoints = new List<string>();
        private readonly List<string> _SupportMessages = new List<string>();
        private readonly List<string> _DalbeMexScores = new List<string>();
        private readonly HashSet<string> _Subscriptions = new HashSet<string>();
        private readonly Dictionary<string, int> _Players = new Dictionary<string, int>();
        private readonly List<Challenge> _Challenges = new List<Challenge>();
        // event id -> player id -> best score
        private readonly Dictionary<string, Dictionary<string, int>> _EventResults = new Dictionary<string, Dictionary<string, int>>();
        private readonly HashSet<string> _CollectedPrizes = new HashSet<string>();

        public GameServerState(ServerData data)
        {
            _Data = data;
            _Day0 = DateTime.Today;
        }

        /// <summary>Returns the reply body, or null for 404.</summary>
        public string Handle(string path, Dictionary<string, string> f)
        {
            string p = path.ToLowerInvariant();
            string service = Get(f, "Service");

            if (p.EndsWith("/game_api/api.php")) return Register(f);
            if (p.EndsWith("/localization/localization.php")) return service == "GET_LOCALIZATION" ? "NOT_AVAILABLE" : null;
            // SplashScreenGUI's expansion-file download: a blank placeholder.
            if (p.StartsWith("/obb/") && p.EndsWith(".obb")) return "";

            string last = p.Substring(p.LastIndexOf('/') + 1);
            switch (last)
            {
                case "api_1.php":
                case "api1.php":
                case "api.php":
                    return MainApi(service, f);
                case "ev_challenge.php":
                    return ChallengeApi(service, f);
                case "ev_event.php":
                    return EventApi(service, f);
                case "ev_subscribe.php":
                    return Subscribe(f);
                case "ad_mediator.php":
                    // AdService.ParseAdServices compares the whole text: no newline.
                    return _Data.AdService;
            }
            return null;
        }

        private static string Get(Dictionary<string, string> f, string key)
        {
            string value;
            return f.TryGetValue(key, out value) ? value : "";
        }

        // ---------------- api_1.php (also api1.php, api.php) ----------------

        private string MainApi(string service, Dictionary<string, string> f)
        {
            switch (service)
            {
                case "DEVICE_INFO":
                    // Reply only logged by WebConnection.
                    _Devices[Get(f, "DeviceUID")] = Get(f, "DeviceInfo");
                    return "OK";
                case "CHECKPOINT":
                    _Checkpoints.Add(Get(f, "DeviceUID") + " " + Get(f, "Checkpoint"));
                    return "OK";
                case "GET_NEWS":
                    // NewsDisplayWindowGUI: entries split on '|', each "title;text1,text2;imageUrl".
                    return string.Join("|", _Data.News.Select(n => n.Title + ";" + string.Join(",", n.Texts) + ";" + n.ImageUrl));
                case "CURRENT_VERSION":
                    // APKVersionCheck compares the whole text with the game's version: no newline.
                    return _Data.CurrentVersion;
                case "REDEEM_CODE":
                    // CodeRedeemWindowGUI: first ';' field "success" or "already_used", anything else = not valid.
                    return "invalid";
                case "SUPPORT_MESSAGE":
                    // SupportMessageWindowGUI: lower-cased text == "ok" is success.
                    _SupportMessages.Add(Get(f, "DeviceUID") + " " + Get(f, "EMail") + " " + Get(f, "Version") + " " + Get(f, "Message"));
                    return "OK";
                case "DALBEMEX_SCORE":
                    // DalbeMexJobWindowGUI only logs the reply.
                    _DalbeMexScores.Add(Get(f, "DeviceUID") + " " + Get(f, "EMail") + " " + Get(f, "Score"));
                    return "OK";
            }
            return null;
        }

        // ---------------- game_api/api.php ----------------

        private string Register(Dictionary<string, string> f)
        {
            // MainMenu parses JSON and reads "id"; "WAT???" would mean failure (never sent here).
            string key = Get(f, "username") + "\n" + Get(f, "email");
            int id;
            if (!_Players.TryGetValue(key, out id))
            {
                id = _Players.Count + 1;
                _Players[key] = id;
            }
            return "{\"id\":" + id + "}";
        }

        // ---------------- ev_subscribe.php ----------------

        private string Subscribe(Dictionary<string, string> f)
        {
            // SocialRequestWindowGUI: a reply containing "error" means already subscribed.
            string email = Get(f, "Email").Trim().ToLowerInvariant();
            return _Subscriptions.Add(email) ? "OK" : "error: already subscribed";
        }

        // ---------------- ev_challenge.php ----------------

        /// <summary>Date as PvpChallengeData/PvpEventData parse it: "2026-12-13+09%3A05%3A00".</summary>
        private static string FormatDate(DateTime t)
        {
            return t.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "+" +
                t.ToString("HH", CultureInfo.InvariantCulture) + "%3A" +
                t.ToString("mm", CultureInfo.InvariantCulture) + "%3A" +
                t.ToString("ss", CultureInfo.InvariantCulture);
        }

        /// <summary>The 11 k=v values in the order PvpChallengeData reads them.</summary>
        private static string FormatChallenge(Challenge c)
        {
            return "ChallengeID=" + c.Id + ",Challenger=" + c.Challenger + ",Opponent=" + c.Opponent +
                ",ChallengeTime=" + FormatDate(c.Time) + ",Mission=" + c.Mission + ",Bet=" + c.Bet +
                ",ChallengerScore=" + c.ChallengerScore + ",OpponentScore=" + c.OpponentScore +
                ",Status=" + c.Status + ",ChallengerNotified=" + c.ChallengerNotified +
                ",OpponentNotified=" + c.OpponentNotified;
        }

        private Challenge FindChallenge(Dictionary<string, string> f)
        {
            int id;
            if (!int.TryParse(Get(f, "ChallengeID"), out id)) return null;
            return _Challenges.FirstOrDefault(c => c.Id == id);
        }

        private static int ParseInt(string s)
        {
            int value;
            return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        private string ChallengeApi(string service, Dictionary<string, string> f)
        {
            string player = Get(f, "PlayerID");
            Challenge c;
            switch (service)
            {
                case "GET_CHALLENGES":
                {
                    // "OK!:rec;rec;" — callers take Split(':')[1].Split(';'). With ChallengeID only
                    // that challenge; otherwise the player's challenges that they were not yet
                    // notified of.
                    IEnumerable<Challenge> list;
                    if (Get(f, "ChallengeID") != "")
                    {
                        c = FindChallenge(f);
                        list = c == null ? new Challenge[0] : new[] { c };
                    }
                    else
                    {
                        list = _Challenges.Where(x => (x.Challenger == player && x.ChallengerNotified == 0) ||
                                                      (x.Opponent == player && x.OpponentNotified == 0));
                    }
                    StringBuilder sb = new StringBuilder("OK!:");
                    foreach (Challenge x in list) sb.Append(FormatChallenge(x)).Append(';');
                    return sb.ToString();
                }
                case "CHALLENGE":
                {
                    // SendChallengeFormGUI: Split(':')[1] is the new id; a reply without ':' that
                    // contains DUPLICATED_CHALLENGE means an ongoing match with this player.
                    string challenger = Get(f, "Challenger");
                    string opponent = Get(f, "Opponent");
                    bool ongoing = _Challenges.Any(x =>
                        ((x.Challenger == challenger && x.Opponent == opponent) || (x.Challenger == opponent && x.Opponent == challenger)) &&
                        (x.Status == "pending" || x.Status == "accepted"));
                    if (ongoing) return "DUPLICATED_CHALLENGE";
                    c = new Challenge
                    {
                        Id = _Challenges.Count + 1,
                        Challenger = challenger,
                        Opponent = opponent,
                        Time = DateTime.Now,
                        Mission = ParseInt(Get(f, "Mission")),
                        Bet = ParseInt(Get(f, "Bet")),
                    };
                    _Challenges.Add(c);
                    return "OK!:" + c.Id;
                }
                case "SET_CHALLENGE_VALUE":
                {
                    // Reply ignored. The value is float.ToString() of the client's culture.
                    c = FindChallenge(f);
                    if (c == null) return "ERROR: unknown challenge";
                    float value;
                    float.TryParse(Get(f, "ChallengeValue").Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                    int score = (int)Math.Round(value);
                    if (player == c.Challenger) c.ChallengerScore = Math.Max(c.ChallengerScore, score);
                    else if (player == c.Opponent) c.OpponentScore = Math.Max(c.OpponentScore, score);
                    else return "ERROR: not a participant";
                    UpdateDone(c);
                    return "OK!";
                }
                case "HANDLE_CHALLENGE":
                {
                    // Reply ignored. Only the opponent answers a pending challenge; the one who
                    // rejects it needs no notice of it (the refund is the challenger's).
                    c = FindChallenge(f);
                    if (c == null) return "ERROR: unknown challenge";
                    string response = Get(f, "ResponseStatus").ToLowerInvariant();
                    if (c.Status != "pending" || player != c.Opponent || (response != "accepted" && response != "rejected"))
                        return "ERROR: cannot handle";
                    c.Status = response;
                    if (response == "rejected") c.OpponentNotified = 1;
                    UpdateDone(c);
                    return "OK!";
                }
                case "PLAYER_NOTIFIED":
                {
                    c = FindChallenge(f);
                    if (c == null) return "ERROR: unknown challenge";
                    if (player == c.Challenger) c.ChallengerNotified = 1;
                    if (player == c.Opponent) c.OpponentNotified = 1;
                    return "OK!";
                }
            }
            return null;
        }

        private static void UpdateDone(Challenge c)
        {
            if (c.Status == "accepted" && c.ChallengerScore >= 0 && c.OpponentScore >= 0) c.Status = "done";
        }

        // ---------------- ev_event.php ----------------

        private DateTime Start(EventItem e) { return _Day0.AddDays(e.StartDays); }
        private DateTime End(EventItem e) { return _Day0.AddDays(e.EndDays); }

        /// <summary>Moves the event's end to now (see GameServerHost.EndEvent).</summary>
        public void EndEvent(string eventId)
        {
            EventItem e = _Data.Events.FirstOrDefault(x => x.Id == eventId);
            if (e == null) throw new ArgumentException("no event " + eventId);
            e.EndDays = (DateTime.Now - _Day0).TotalDays;
        }

        private bool IsRunning(EventItem e)
        {
            DateTime now = DateTime.Now;
            return Start(e) <= now && now < End(e);
        }

        /// <summary>PvpEventData reads by position: [0] id, [1] skipped, [2] start, [3] end, [4] fee, [5] mission.</summary>
        private string FormatEvent(EventItem e)
        {
            return "EventID=" + e.Id + ",Name=" + e.Name + ",StartDate=" + FormatDate(Start(e)) +
                ",EndDate=" + FormatDate(End(e)) + ",EntryFee=" + e.EntryFee + ",Mission=" + e.Mission;
        }

        private static string FormatEvents(IEnumerable<EventItem> events, Func<EventItem, string> format)
        {
            StringBuilder sb = new StringBuilder("OK!:");
            foreach (EventItem e in events) sb.Append(format(e)).Append(';');
            return sb.ToString();
        }

        /// <summary>Results of an event, best first.</summary>
        private List<KeyValuePair<string, int>> Ranking(string eventId)
        {
            Dictionary<string, int> results;
            if (!_EventResults.TryGetValue(eventId, out results)) return new List<KeyValuePair<string, int>>();
            return results.OrderByDescending(r => r.Value).ToList();
        }

        private string EventApi(string service, Dictionary<string, string> f)
        {
            string eventId = Get(f, "EventID");
            string player = Get(f, "PlayerID");
            EventItem ev = _Data.Events.FirstOrDefault(e => e.Id == eventId);
            switch (service)
            {
                case "GET_ACTIVE_EVENTS":
                    return FormatEvents(_Data.Events.Where(IsRunning), FormatEvent);
                case "GET_PAST_EVENTS":
                    return FormatEvents(_Data.Events.Where(e => End(e) <= DateTime.Now), FormatEvent);
                case "IS_THERE_AN_EVENT_RUNNIG":
                    // HangarInspectGUI shows its flash when the text is exactly "YEP".
                    return _Data.Events.Any(IsRunning) ? "YEP" : "NOPE";
                case "GET_EVENT_RESULTS":
                {
                    // "OK!:Placing=1,PlayerID=x,Score=n;..." — PvpEventInfoPanelGUI int-parses field 0
                    // as the placing; LeaderboardsWindowGUI reads fields 1 and 2 and ranks itself.
                    // Both need a trailing ';' (they require more than one split piece).
                    List<KeyValuePair<string, int>> ranking = Ranking(eventId);
                    int offset = Math.Max(0, ParseInt(Get(f, "Offset")));
                    int limit = f.ContainsKey("Limit") ? ParseInt(Get(f, "Limit")) : int.MaxValue;
                    StringBuilder sb = new StringBuilder("OK!:");
                    for (int i = offset; i < ranking.Count && i - offset < limit; i++)
                        sb.Append("Placing=" + (i + 1) + ",PlayerID=" + ranking[i].Key + ",Score=" + ranking[i].Value + ";");
                    return sb.ToString();
                }
                case "SUBMIT_EVENT_RESULT":
                {
                    // Reply only logged. Keeps the best score per player.
                    if (ev == null) return "ERROR: unknown event";
                    Dictionary<string, int> results;
                    if (!_EventResults.TryGetValue(eventId, out results)) _EventResults[eventId] = results = new Dictionary<string, int>();
                    int score = ParseInt(Get(f, "Value"));
                    int old;
                    if (!results.TryGetValue(player, out old) || score > old) results[player] = score;
                    return "OK!";
                }
                case "GET_PRIZES":
                    // PvpEventRewardWindow: Split(',')[i].Split('=')[1], "NULL" removed.
                    if (ev == null) return "null";
                    return string.Join(",", ev.Prizes.Select((id, i) => "Prize" + (i + 1) + "=" + id));
                case "COLLECT_PRIZE":
                {
                    // PvpEventInfoPanelGUI: text containing "null" = no reward, else Split('=')[1] is the item id.
                    if (ev == null || End(ev) > DateTime.Now) return "null";
                    int placing = Ranking(eventId).FindIndex(r => r.Key == player);
                    if (placing < 0 || placing >= ev.Prizes.Count) return "null";
                    string prize = ev.Prizes[placing];
                    if (string.IsNullOrEmpty(prize) || prize.ToLowerInvariant() == "null") return "null";
                    if (!_CollectedPrizes.Add(eventId + "\n" + player)) return "null";
                    return "PrizeID=" + prize;
                }
            }
            return null;
        }
    }
}
