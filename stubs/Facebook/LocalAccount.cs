// Stand-in for the social networks' side of the player: the local player and their contacts, read from
// player.json in the data folder (UnityEngine.Application.persistentDataPath) on every use. The sign-in
// stand-ins (Facebook, Soomla Profile, Google Play Games) sign in as this player. Without the file the
// player is "Player", with the device's identifier as id, and has no contacts. The file:
// { "profileId": "1001", "firstName": "Ann", "lastName": "Lee", "avatarLink": "http://...",
//   "contacts": [ { "profileId": "1002", "firstName": "Ben", "lastName": "Berg", "avatarLink": "" } ] }
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace Facebook
{
	internal class LocalPerson
	{
		public string profileId { get; set; } = "";
		public string firstName { get; set; } = "";
		public string lastName { get; set; } = "";
		public string avatarLink { get; set; } = "";

		internal string FullName
		{
			get { return (firstName + " " + lastName).Trim(); }
		}
	}

	internal sealed class LocalAccount : LocalPerson
	{
		internal const string FileName = "player.json";

		public List<LocalPerson> contacts { get; set; } = new List<LocalPerson>();

		internal static LocalAccount Read()
		{
			string path = Path.Combine(UnityEngine.Application.persistentDataPath, FileName);
			if (!File.Exists(path))
			{
				return new LocalAccount { profileId = UnityEngine.SystemInfo.deviceUniqueIdentifier, firstName = "Player" };
			}
			LocalAccount account = JsonSerializer.Deserialize<LocalAccount>(File.ReadAllText(path));
			account.contacts = account.contacts ?? new List<LocalPerson>();
			return account;
		}

		/// <summary>The player or one of their contacts by id; null for anyone else.</summary>
		internal LocalPerson Find(string id)
		{
			return id == profileId ? this : contacts.FirstOrDefault(c => c.profileId == id);
		}
	}
}
