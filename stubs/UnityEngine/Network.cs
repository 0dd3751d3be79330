// Stand-in for the game engine's Ping, network reachability and the Application members that leave the
// game (OpenURL, CaptureScreenshot): a ping connects to the host of GAME_SERVER_URL (never to the address
// the code names), reachability follows whether GAME_SERVER_URL is set, a URL to open and a screenshot
// (a blank file under the data folder) are logged. Written from what the game's scripts call.
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	/// <summary>
	/// A TCP connect to the host and port of GAME_SERVER_URL. Reading isDone waits for the connect (at
	/// most 2 s): true when it connected; false when it could not, or when GAME_SERVER_URL is not set.
	/// </summary>
	public sealed class Ping
	{
		static readonly TimeSpan timeLimit = TimeSpan.FromSeconds(2);

		readonly Task<bool> connect;

		public Ping(string address)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			connect = Uri.TryCreate(server, UriKind.Absolute, out Uri uri) ? Connect(uri.Host, uri.Port) : Task.FromResult(false);
		}

		static async Task<bool> Connect(string host, int port)
		{
			using (var timer = new CancellationTokenSource(timeLimit))
			using (var tcp = new TcpClient())
			{
				try
				{
					await tcp.ConnectAsync(host, port, timer.Token);
					return true;
				}
				catch (Exception) { return false; }
			}
		}

		public bool isDone { get { return connect.Result; } }
	}

	public static partial class Application
	{
		/// <summary>Reachable over the local network when GAME_SERVER_URL is set, else not reachable.</summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL"))
					? NetworkReachability.NotReachable
					: NetworkReachability.ReachableViaLocalAreaNetwork;
			}
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>Writes a blank file of that name under the data folder and logs it.</summary>
		public static void CaptureScreenshot(string filename, int superSize)
		{
			string path = Path.Combine(persistentDataPath, filename);
			File.WriteAllBytes(path, new byte[0]);
			Debug.Log("CaptureScreenshot: " + path);
		}
	}
}
