/*
 * Loads a tab-separated translation table for one language and answers key lookups from it. Init
 * reads the header row to find the column whose name equals the language, then maps each later
 * row's first column to that column. Get must follow Init, and it returns null for keys that were
 * not loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Lang {
	private static string _lang;
	private static Dictionary<string, string> _map;

	public static bool Init(string language, string text) {
		_lang = language;

		_map = new Dictionary<string, string>();

		var stream = new MemoryStream(Encoding.UTF8.GetBytes(text));
		var reader = new StreamReader(stream);
		var columnNo = GetHeaderColumnNoByLang(reader);
		if (columnNo == -1) {
			return false;
		}

		string line;
		while ((line = reader.ReadLine()) != null) {
			var l = line.Split('\t');
			// Rows too short to reach the chosen column are skipped. With header key/en/fr and
			// language fr, the column is 2, so a row ok/OK is dropped.
			if (l.Length > columnNo) {
				// A key repeated in the first column makes Dictionary.Add throw, which stops Init
				// partway through.
				_map.Add(l[0], l[columnNo]);
			}
		}

		reader.Dispose();
		stream.Dispose();

		return true;
	}

	public static string Get(string key) {
		if (!_map.ContainsKey(key)) {
			return null;
		}
		
		return _map[key];
	}

	public static void DebugPrint() {
		
		foreach (var item in _map) {
			Debug.Log("LangStr:" + item.Key + "/" + item.Value);
		}
		
	}

	private static int GetHeaderColumnNoByLang(StreamReader reader) {
		var headerLine = reader.ReadLine();
		if (headerLine == null) {
			return -1;
		}

		var langs = headerLine.Split('\t');
		for (int n=0; n<langs.Length; n++) {
			if (_lang == langs[n]) {
				// found it!
				return n;
			}
		}
		
		return -1;
	}
}
