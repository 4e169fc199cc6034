// A plain stand-in of the Unity engine for running the scripts outside Unity: PlayerPrefs kept in memory and saved to a text file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string path = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")) ? "playerprefs.txt" : Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
		static Dictionary<string, object> data;

		// Not Unity API: where the prefs are saved; setting it reads that file on next use.
		public static string FilePath { get { return path; } set { path = value; data = null; } }

		static Dictionary<string, object> D { get { if (data == null) Load(); return data; } }

		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { object v; return D.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return D.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		/// <summary>
		/// Every set or delete rewrites the whole file at once, unlike Unity, which keeps changes
		/// in memory until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value) { D[key] = value; Save(); }
		public static void SetString(string key, string value) { D[key] = value ?? ""; Save(); }
		public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
		public static void DeleteAll() { D.Clear(); Save(); }

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> p in D)
				sb.Append(Esc(p.Key)).Append('\t').Append(p.Value is int ? "i" : "s").Append('\t').Append(Esc(p.Value.ToString())).Append('\n');
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		static void Load()
		{
			data = new Dictionary<string, object>();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				int n;
				if (f[1] == "i" && int.TryParse(f[2], out n)) data[Unesc(f[0])] = n;
				else data[Unesc(f[0])] = Unesc(f[2]);
			}
		}

		static string Esc(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unesc(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					c = n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
