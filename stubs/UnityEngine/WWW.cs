// Stand-in for the game engine's WWW, WWWForm and AssetBundle: real HTTP with HttpClient (every http(s)
// request goes to the base named by GAME_SERVER_URL when it is set, keeping path and query), file://
// URLs and plain paths read local files. Reading isDone blocks until the request has finished (at most
// 10 s, then it is done with an error), so results do not depend on how fast frames are stepped.
// Written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A request started when it is made. A coroutine that yields it resumes in a later frame, once it is done.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };
		static readonly TimeSpan timeLimit = TimeSpan.FromSeconds(10);

		readonly Task request;
		readonly int startFrame;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			startFrame = Time.frameCount;
			request = Run(url, form == null ? null : form.data);
		}

		/// <summary>Opens a URL; there is no cache here, so this is a plain request.</summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		/// <summary>The GAME_SERVER_URL base with the path and query of the given http(s) address.</summary>
		internal static Uri Redirect(Uri uri)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) return uri;
			return new Uri(server.TrimEnd('/') + uri.PathAndQuery);
		}

		async Task Run(string url, byte[] postData)
		{
			await Task.Yield();
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
			{
				failure = "Malformed URL: " + url;
				return;
			}
			if (uri.IsFile)
			{
				try { body = File.ReadAllBytes(uri.LocalPath); }
				catch (Exception e) { failure = "Couldn't open file " + uri.LocalPath + ": " + e.Message; }
				return;
			}
			if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
			{
				failure = "Unsupported URL: " + url;
				return;
			}
			using (var timer = new CancellationTokenSource(timeLimit))
			{
				try
				{
					HttpResponseMessage response;
					if (postData == null)
						response = await client.GetAsync(Redirect(uri), timer.Token);
					else
					{
						var content = new ByteArrayContent(postData);
						content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
						response = await client.PostAsync(Redirect(uri), content, timer.Token);
					}
					using (response)
					{
						body = await response.Content.ReadAsByteArrayAsync(timer.Token);
						if (!response.IsSuccessStatusCode)
							failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (OperationCanceledException) { failure = "Request timed out"; }
				catch (Exception e) { failure = e.Message; }
			}
		}

		/// <summary>Waits until the request has finished (it ends with an error after 10 s), then true.</summary>
		public bool isDone
		{
			get
			{
				Finish();
				return true;
			}
		}

		void Finish() { request.Wait(); }

		/// <summary>The coroutine that yields this waits at least until the next frame, then until done.</summary>
		public override bool keepWaiting { get { return Time.frameCount == startFrame || !isDone; } }

		public float progress { get { return request.IsCompleted ? 1f : 0f; } }

		/// <summary>Null on success; an error text when the request failed or the reply was not 2xx.</summary>
		public string error { get { Finish(); return failure; } }

		public byte[] bytes { get { Finish(); return body; } }

		public string text { get { Finish(); return Encoding.UTF8.GetString(body); } }

		/// <summary>Images are not decoded here: the texture stays the blank placeholder it is.</summary>
		public void LoadImageIntoTexture(Texture2D tex) { Finish(); }

		/// <summary>Asset bundles cannot be read here: always null.</summary>
		public AssetBundle assetBundle { get { return null; } }
	}

	/// <summary>Form fields, posted as application/x-www-form-urlencoded.</summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		internal byte[] data
		{
			get
			{
				var s = new StringBuilder();
				foreach (KeyValuePair<string, string> f in fields)
				{
					if (s.Length > 0) s.Append('&');
					s.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
				}
				return Encoding.UTF8.GetBytes(s.ToString());
			}
		}
	}

	/// <summary>A bundle of assets; none is ever loaded here.</summary>
	public sealed class AssetBundle : Object
	{
		public Object[] LoadAll() { return new Object[0]; }
	}
}
