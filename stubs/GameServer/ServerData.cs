// Stand-in for the game's server: the content of the data file serverdata.json (news, events,
// the store's current version and the ad service), read once when the server starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public class ServerData
    {
        /// <summary>Answer to CURRENT_VERSION; must equal the game's own version (APKVersionCheck).</summary>
        public string CurrentVersion { get; set; } = "1.0";
        /// <summary>Answer to ad_mediator.php.</summary>
        public string AdService { get; set; } = "UNITY_ADS";
        public List<NewsItem> News { get; set; } = new List<NewsItem>();
        public List<EventItem> Events { get; set; } = new List<EventItem>();

        public static ServerData Load(string path)
        {
            if (!File.Exists(path))
            {
                Console.WriteLine("[GameServer] no data file at " + path + ", serving no news and no events");
                return new ServerData();
            }
            JsonSerializerOptions options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip };
            return JsonSerializer.Deserialize<ServerData>(File.ReadAllText(path), options) ?? new ServerData();
        }
    }

    public class NewsItem
    {
        public string Title { get; set; } = "";
        public List<string> Texts { get; set; } = new List<string>();
        public string ImageUrl { get; set; } = "";
    }

    public class EventItem
    {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>Start and end in days from the day the server starts (midnight, local time).</summary>
        public double StartDays { get; set; }
        public double EndDays { get; set; }
        public int EntryFee { get; set; }
        /// <summary>Mission type as PvpUtils.IntToJobType reads it (0 CollectResources, 3 Kill, ...).</summary>
        public int Mission { get; set; }
        /// <summary>Store item id per placing (first place first); "NULL" for no prize.</summary>
        public List<string> Prizes { get; set; } = new List<string>();
    }
}
