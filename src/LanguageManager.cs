using UnityEngine;
using System.Collections.Generic;

public enum Language {
	English,
	Chinese
}

/// <summary>
/// The UI texts and art of the chosen language, from Resources/Language: a text file named after
/// the language holds a key, a tab and its text a line; the art is in the folder of that name.
/// </summary>
public static class LanguageManager {

	public const string PATH = "Language/";

	private static bool s_isLoaded;
	private static Language s_language;
	private static Dictionary<string, string> s_texts = new Dictionary<string, string>();

	// Reads the texts only when the language changes; callers may call it every frame.
	public static void LoadLanguage(Language aLanguage) {
		if (s_isLoaded && s_language == aLanguage) {
			return;
		}
		s_isLoaded = true;
		s_language = aLanguage;
		s_texts.Clear();

		TextAsset asset = Resources.Load(PATH + aLanguage) as TextAsset;
		if (asset == null) {
			Debug.Log("LanguageManager: no texts for " + aLanguage);
			return;
		}
		foreach (string line in asset.text.Split('\n')) {
			int tab = line.IndexOf('\t');
			if (tab > 0) {
				s_texts[line.Substring(0, tab)] = line.Substring(tab + 1).TrimEnd('\r');
			}
		}
	}

	// A missing key answers the key itself.
	public static string GetText(string aKey) {
		string text;
		return s_texts.TryGetValue(aKey, out text) ? text : aKey;
	}

	public static Texture2D GetTexture(string aName, Language aLanguage) {
		return Resources.Load(PATH + aLanguage + "/" + aName) as Texture2D;
	}
}
