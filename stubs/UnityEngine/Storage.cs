// Stand-in for the Unity engine's PlayerPrefs (kept in a file, so a second start finds its save)
// and WWW (fetches its URL at once with HttpClient, which honours the http_proxy setting).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine {
	public static class PlayerPrefs {
		static Dictionary<string, string> values;

		/// <summary>PLAYERPREFS_PATH, else a file in the user's home.</summary>
		static string Path {
			get {
				return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ??
					System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".ambulance-playerprefs");
			}
		}

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(Path))
						foreach (string[] pair in File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(p => p.Length == 2))
							values[Uri.UnescapeDataString(pair[0])] = Uri.UnescapeDataString(pair[1]);
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		public static void Save() {
			File.WriteAllLines(Path, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
		}

		/// <summary>
		/// Each set writes the whole file at once; Unity keeps changes in memory until Save is
		/// called or the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static string GetString(string key) { return Values.TryGetValue(key, out string v) ? v : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static int GetInt(string key) { return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
	}

	public class WWW {
		public string text { get; }
		/// <summary>Null on success.</summary>
		public string error { get; }

		public WWW(string url) {
			try {
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
					HttpResponseMessage response = client.GetAsync(url).GetAwaiter().GetResult();
					text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) {
				text = "";
				error = e.GetBaseException().Message;
			}
		}

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
