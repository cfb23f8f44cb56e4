// Stand-in for NGUI's Localization: looks keys up in Resources/Localization.txt (CSV: KEY,English,Korean).
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class Localization
{
	static readonly Localization self = new Localization();
	static string lang = "English";
	static Dictionary<string, string[]> table;
	static string[] header;

	public static Localization instance { get { return self; } }

	/// <summary>
	/// Setting the language here only stores the name; NGUI's setter also loads that language and
	/// relocalizes the UI.
	/// </summary>
	public static string language { get { return lang; } set { lang = value; } }

	public string currentLanguage { get { return lang; } set { lang = value; } }

	public static string Get(string key)
	{
		if (table == null) Load();
		string[] row;
		if (key == null || !table.TryGetValue(key, out row)) return key;
		int col = Column(lang);
		if (col < 0) col = Column("English");
		return (col > 0 && col < row.Length) ? row[col] : key;
	}

	static int Column(string name)
	{
		for (int i = 1; i < header.Length; i++)
			if (string.Equals(header[i], name, StringComparison.OrdinalIgnoreCase)) return i;
		return -1;
	}

	static void Load()
	{
		table = new Dictionary<string, string[]>();
		header = new string[0];
		TextAsset asset = Resources.Load("Localization") as TextAsset;
		if (asset == null || asset.text == null) return;
		foreach (string line in asset.text.TrimStart('\uFEFF').Split('\n'))
		{
			string[] row = Split(line.TrimEnd('\r'));
			if (row.Length == 0 || row[0].Length == 0) continue;
			if (header.Length == 0) header = row;
			else table[row[0]] = row;
		}
	}

	// One CSV line: fields split by commas; a quoted field may hold commas, "" is a quote; \n is a new line.
	static string[] Split(string line)
	{
		var fields = new List<string>();
		var sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < line.Length; i++)
		{
			char c = line[i];
			if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { sb.Append('"'); i++; }
			else if (c == '"') quoted = !quoted;
			else if (c == ',' && !quoted) { fields.Add(sb.ToString()); sb.Clear(); }
			else sb.Append(c);
		}
		if (line.Length > 0) fields.Add(sb.ToString());
		for (int i = 0; i < fields.Count; i++) fields[i] = fields[i].Replace("\\n", "\n");
		return fields.ToArray();
	}
}
