// The UI texts and art of the chosen language, from Resources/Language (<Language>.txt: key<TAB>text a line; <Language>/<name>.png).
using UnityEngine;
using System.Collections.Generic;

public enum Language {
	English,
	Chinese
}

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

	// A missing key answers the key itself. Before any LoadLanguage the saved preference picks the language.
	public static string GetText(string aKey) {
		if (!s_isLoaded) {
			LoadLanguage(PlayerPrefs.GetInt("IsEnableChinese") == 1 ? Language.Chinese : Language.English);
		}
		string text;
		return s_texts.TryGetValue(aKey, out text) ? text : aKey;
	}

	public static Texture2D GetTexture(string aName, Language aLanguage) {
		return Resources.Load(PATH + aLanguage + "/" + aName) as Texture2D;
	}
}
