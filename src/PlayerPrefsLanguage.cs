/*
 * Localizes a scene's UI from the integer PlayerPrefs key "IsEnableChinese": a value of 1 selects
 * Chinese, and any other value, including a key that was never set, selects English. Start and
 * Update run the same sequence. First LanguageManager.LoadLanguage loads the chosen language. Then
 * one of two texture routines swaps the main texture on each assigned MeshRenderer, and gettext
 * writes localized strings and a per-language character size to each assigned TextMesh. Because
 * Update repeats the whole sequence every frame, a change to the preference shows on the next
 * frame without reloading the scene. A single unassigned reference is skipped, so one component
 * can serve screens that fill in only a few fields.
 */
using System;
using UnityEngine;

/// <summary>
/// The public fields are Inspector references in two groups: TextMesh labels, whose text comes from
/// LanguageManager.GetText, and MeshRenderers, whose images come from LanguageManager.GetTexture.
/// The only internal state is index.
/// </summary>
public class PlayerPrefsLanguage : MonoBehaviour {

	/// <summary>
	/// Labels filled by gettext with the keys "GUN1" and "GUN2", at size 0.8 in Chinese and 0.7 in
	/// English. Leaving one unassigned skips it.
	/// </summary>
	public TextMesh GUN1;
	public TextMesh GUN2;
	/// <summary>
	/// Uses the key "MainAreyouready", with an English size of 0.6, smaller than most labels here.
	/// </summary>
	public TextMesh Main_Areyouready;
	/// <summary>
	/// Filled together with AR_Areyouready2 from the pair chosen by index. Only this first label is
	/// null-checked, so AR_Areyouready2 must be assigned whenever this one is.
	/// </summary>
	public TextMesh AR_Areyouready;
	public TextMesh AR_Areyouready2;
	/// <summary>
	/// Paired the same way as the AR labels and fed the same keys, but with its own size table.
	/// Game_Areyouready2 must be assigned whenever this one is.
	/// </summary>
	public TextMesh Game_Areyouready;
	public TextMesh Game_Areyouready2;
	/// <summary>
	/// Its text comes from the key "BillingTille", spelled exactly as the language table must
	/// contain it.
	/// </summary>
	public TextMesh BillingTitle;
	/// <summary>
	/// Sized 0.8 in Chinese and 0.85 in English before its text is set from the key "Version".
	/// </summary>
	public TextMesh Version;
	public TextMesh Enable_Space_View;
	public TextMesh Enable_360_Degrees;
	public TextMesh MainAR;
	public TextMesh MainDeath;
	public TextMesh MainBoss;
	/// <summary>
	/// The initializer gives three slots. gettext updates them only when all three are assigned,
	/// and every slot receives the same "MainZone" text.
	/// </summary>
	public TextMesh[] MainZone=new TextMesh[3];
	public TextMesh Power;
	public TextMesh Speed;
	public TextMesh Area;
	public TextMesh text_Accomplished;
	public TextMesh text_FastGamer;
	public TextMesh text_GameOver01;
	public TextMesh text_GameOver02;
	public TextMesh text_HiddenObject;
	public TextMesh text_Mission;
	public TextMesh text_NoDameage;
	/// <summary>
	/// Shows the live score followed by a localized word. It is the only label that gettext does
	/// not resize.
	/// </summary>
	public TextMesh text_score;
	public TextMesh text_searching;
	public TextMesh text_Lobby_Title;
	public TextMesh text_lock;
	public TextMesh text_shop;
	public TextMesh Enable_NightVision;
	public TextMesh Default_Language;
	/// <summary>
	/// gettext only resizes these two labels and never sets their text, so they keep whatever text
	/// the scene gave them.
	/// </summary>
	public TextMesh text_English;
	public TextMesh text_Chinese;
	public TextMesh text_ScoreRecord;
	public TextMesh text_GameOver;
	public TextMesh text_unlockweaponTitle;
	/// <summary>
	/// Renderers whose main texture is replaced in languageEnglish or languageChinese. Each texture
	/// is looked up by a key equal to the field's own name, for example "text_loading".
	/// </summary>
	public MeshRenderer text_loading;
	public MeshRenderer title_load;
	public MeshRenderer sp_button_off;
	public MeshRenderer sp_button_on;
	public MeshRenderer mp_button_off;
	public MeshRenderer mp_button_on;
	public MeshRenderer howtoplay_button_off;
	public MeshRenderer howtoplay_button_on;
	public MeshRenderer guide_page_1136;
	public MeshRenderer guide_medals;
	public MeshRenderer the_gun_button_off;
	public MeshRenderer the_gun_button_on;
	public MeshRenderer aboutus_button_off;
	public MeshRenderer aboutus_button_on;
	public MeshRenderer about_us_v02;
	/// <summary>
	/// Paired arrays. The loop length comes from each off array, and the matching on array is read
	/// at the same position. The on array must therefore be assigned and at least as long as its
	/// off array, and every element in both must be assigned, because elements are not
	/// null-checked.
	/// </summary>
	public MeshRenderer[] start_button_off;
	public MeshRenderer[] start_button_on;
	public MeshRenderer[] back_off;
	public MeshRenderer[] back_on;
	public MeshRenderer[] main_button_off;
	public MeshRenderer[] main_button_on;
	public MeshRenderer title_choose_gun;
	public MeshRenderer creategame_button_off;
	public MeshRenderer creategame_button_on;
	public MeshRenderer join_game_button_off;
	public MeshRenderer join_game_button_on;
	public MeshRenderer find_marker01;
	public MeshRenderer find_marker02;
	public MeshRenderer find_marker03;
	public MeshRenderer find_marker04;
	/// <summary>
	/// Selects which pair of Areyouready keys gettext shows. A value n from 1 to 7 gives the keys
	/// numbered 2n and 2n+1, so 3 gives _06 and _07, and 0 falls to the default branch with _00 and
	/// _01.
	/// </summary>
	private int index;
	/// <summary>
	/// Runs the per-frame sequence once before the first frame, and also draws index, which Update
	/// never changes.
	/// </summary>
	void Start () {
		// GetInt returns 0 for a missing key, so a first launch with no saved choice takes the
		// English branch.
		if(PlayerPrefs.GetInt("IsEnableChinese")==1)
		{
			// The language is loaded before the texture swap and before gettext, so the lookups
			// that follow in the same call come after the load.
			LanguageManager.LoadLanguage(Language.Chinese);
			languageChinese();
		}
		else
		{
			// Any stored value other than 1, for example 0 or 2, lands here.
			LanguageManager.LoadLanguage(Language.English);
			languageEnglish();
		}

		// The int overload of Random.Range excludes its upper bound, so index is 0 to 7. It is
		// drawn once here and kept, so the same "get ready" pair stays on screen every frame while
		// gettext runs again in Update.
		index = UnityEngine.Random.Range(0, 8);
		// Runs after index is assigned, so the randomly chosen pair appears from the first frame
		// instead of the default pair for index 0.
		gettext();
	}

	/// <summary>
	/// Repeats the full load-and-apply sequence each frame without checking for a change. A new
	/// value of "IsEnableChinese" written by another screen is therefore picked up within one
	/// frame, at the cost of reassigning every texture and string every frame.
	/// </summary>
	void Update () {
		if(PlayerPrefs.GetInt("IsEnableChinese")==1)
		{
			// Same order as in Start: load, then textures, then text.
			LanguageManager.LoadLanguage(Language.Chinese);
			languageChinese();
		}
		else
		{
			LanguageManager.LoadLanguage(Language.English);
			languageEnglish();
		}
		// Reuses the index drawn in Start, so the same ready-message pair is redrawn and only its
		// language and size follow the preference.
		gettext();
	}

	/// <summary>
	/// For each assigned renderer, sets material.mainTexture to LanguageManager.GetTexture with the
	/// field's name and Language.English. Reading Renderer.material gives that renderer its own
	/// material instance, so the swap affects only this object and not others sharing the original
	/// material.
	/// </summary>
	void languageEnglish()
	{
		// Each single renderer follows the same pattern: skip when unassigned, otherwise replace
		// its texture.
		if(text_loading!=null)text_loading.material.mainTexture = LanguageManager.GetTexture("text_loading", Language.English);
		if(title_load!=null)title_load.material.mainTexture = LanguageManager.GetTexture("title_load", Language.English);
		if(sp_button_off!=null)sp_button_off.material.mainTexture = LanguageManager.GetTexture("sp_button_off", Language.English);
		if(sp_button_on!=null)sp_button_on.material.mainTexture = LanguageManager.GetTexture("sp_button_on", Language.English);
		if(mp_button_off!=null)mp_button_off.material.mainTexture = LanguageManager.GetTexture("mp_button_off", Language.English);
		if(mp_button_on!=null)mp_button_on.material.mainTexture = LanguageManager.GetTexture("mp_button_on", Language.English);
		if(howtoplay_button_off!=null)howtoplay_button_off.material.mainTexture = LanguageManager.GetTexture("howtoplay_button_off", Language.English);
		if(howtoplay_button_on!=null)howtoplay_button_on.material.mainTexture = LanguageManager.GetTexture("howtoplay_button_on", Language.English);
		if(guide_page_1136!=null)guide_page_1136.material.mainTexture = LanguageManager.GetTexture("guide_page_1136", Language.English);
		if(guide_medals!=null)guide_medals.material.mainTexture = LanguageManager.GetTexture("guide_medals", Language.English);
		if(the_gun_button_on!=null)the_gun_button_on.material.mainTexture = LanguageManager.GetTexture("the_gun_button_on", Language.English);
		if(the_gun_button_off!=null)the_gun_button_off.material.mainTexture = LanguageManager.GetTexture("the_gun_button_off", Language.English);
		if(aboutus_button_on!=null)aboutus_button_on.material.mainTexture = LanguageManager.GetTexture("aboutus_button_on", Language.English);
		if(aboutus_button_off!=null)aboutus_button_off.material.mainTexture = LanguageManager.GetTexture("aboutus_button_off", Language.English);
		if(about_us_v02!=null)about_us_v02.material.mainTexture = LanguageManager.GetTexture("about_us_v02", Language.English);
		// Only the off array is null-checked. Its length sets how many on/off pairs receive the
		// "start_button_off" and "start_button_on" textures.
		if(start_button_off!=null)
		{
			for(int i=0;i<start_button_off.Length;i++)
			{
				// Both entries at position i are updated together, so a button and its pressed
				// state always show the same language.
				start_button_off[i].material.mainTexture = LanguageManager.GetTexture("start_button_off", Language.English);
				start_button_on[i].material.mainTexture = LanguageManager.GetTexture("start_button_on", Language.English);
			}
		}
		// Same paired-array rule as the start buttons, with the "back_off" and "back_on" keys.
		if(back_off!=null)
		{
			for(int i=0;i<back_off.Length;i++)
			{
				back_off[i].material.mainTexture = LanguageManager.GetTexture("back_off", Language.English);
				back_on[i].material.mainTexture = LanguageManager.GetTexture("back_on", Language.English);
			}
		}
		// Same paired-array rule again, with the "main_button_off" and "main_button_on" keys.
		if(main_button_off!=null)
		{
			for(int i=0;i<main_button_off.Length;i++)
			{
				main_button_off[i].material.mainTexture = LanguageManager.GetTexture("main_button_off", Language.English);
				main_button_on[i].material.mainTexture = LanguageManager.GetTexture("main_button_on", Language.English);
			}
		}
		// The remaining single renderers follow the null-checked pattern, each using its own field
		// name as the texture key.
		if(title_choose_gun!=null)title_choose_gun.material.mainTexture = LanguageManager.GetTexture("title_choose_gun", Language.English);
		if(creategame_button_off!=null)creategame_button_off.material.mainTexture = LanguageManager.GetTexture("creategame_button_off", Language.English);
		if(creategame_button_on!=null)creategame_button_on.material.mainTexture = LanguageManager.GetTexture("creategame_button_on", Language.English);
		if(join_game_button_off!=null)join_game_button_off.material.mainTexture = LanguageManager.GetTexture("join_game_button_off", Language.English);
		if(join_game_button_on!=null)join_game_button_on.material.mainTexture = LanguageManager.GetTexture("join_game_button_on", Language.English);
		// Four separate marker renderers, each with its own key from "find_marker01" to
		// "find_marker04".
		if(find_marker01!=null)find_marker01.material.mainTexture = LanguageManager.GetTexture("find_marker01", Language.English);
		if(find_marker02!=null)find_marker02.material.mainTexture = LanguageManager.GetTexture("find_marker02", Language.English);
		if(find_marker03!=null)find_marker03.material.mainTexture = LanguageManager.GetTexture("find_marker03", Language.English);
		if(find_marker04!=null)find_marker04.material.mainTexture = LanguageManager.GetTexture("find_marker04", Language.English);
	}

	/// <summary>
	/// Mirrors languageEnglish line for line, passing Language.Chinese instead. A renderer field
	/// added to one routine must be added to the other, or it will keep the previous language's
	/// texture after a switch.
	/// </summary>
	void languageChinese()
	{
		if(text_loading!=null)text_loading.material.mainTexture = LanguageManager.GetTexture("text_loading", Language.Chinese);
		if(title_load!=null)title_load.material.mainTexture = LanguageManager.GetTexture("title_load", Language.Chinese);
		if(sp_button_off!=null)sp_button_off.material.mainTexture = LanguageManager.GetTexture("sp_button_off", Language.Chinese);
		if(sp_button_on!=null)sp_button_on.material.mainTexture = LanguageManager.GetTexture("sp_button_on", Language.Chinese);
		if(mp_button_off!=null)mp_button_off.material.mainTexture = LanguageManager.GetTexture("mp_button_off", Language.Chinese);
		if(mp_button_on!=null)mp_button_on.material.mainTexture = LanguageManager.GetTexture("mp_button_on", Language.Chinese);
		if(howtoplay_button_off!=null)howtoplay_button_off.material.mainTexture = LanguageManager.GetTexture("howtoplay_button_off", Language.Chinese);
		if(howtoplay_button_on!=null)howtoplay_button_on.material.mainTexture = LanguageManager.GetTexture("howtoplay_button_on", Language.Chinese);
		if(guide_page_1136!=null)guide_page_1136.material.mainTexture = LanguageManager.GetTexture("guide_page_1136", Language.Chinese);
		if(guide_medals!=null)guide_medals.material.mainTexture = LanguageManager.GetTexture("guide_medals", Language.Chinese);
		if(the_gun_button_on!=null)the_gun_button_on.material.mainTexture = LanguageManager.GetTexture("the_gun_button_on", Language.Chinese);
		if(the_gun_button_off!=null)the_gun_button_off.material.mainTexture = LanguageManager.GetTexture("the_gun_button_off", Language.Chinese);
		if(aboutus_button_on!=null)aboutus_button_on.material.mainTexture = LanguageManager.GetTexture("aboutus_button_on", Language.Chinese);
		if(aboutus_button_off!=null)aboutus_button_off.material.mainTexture = LanguageManager.GetTexture("aboutus_button_off", Language.Chinese);
		if(about_us_v02!=null)about_us_v02.material.mainTexture = LanguageManager.GetTexture("about_us_v02", Language.Chinese);
		// The same paired-array precondition applies here: each on array must be at least as long
		// as its off array.
		if(start_button_off!=null)
		{
			for(int i=0;i<start_button_off.Length;i++)
			{
				start_button_off[i].material.mainTexture = LanguageManager.GetTexture("start_button_off", Language.Chinese);
				start_button_on[i].material.mainTexture = LanguageManager.GetTexture("start_button_on", Language.Chinese);
			}
		}
		if(back_off!=null)
		{
			for(int i=0;i<back_off.Length;i++)
			{
				back_off[i].material.mainTexture = LanguageManager.GetTexture("back_off", Language.Chinese);
				back_on[i].material.mainTexture = LanguageManager.GetTexture("back_on", Language.Chinese);
			}
		}
		if(main_button_off!=null)
		{
			for(int i=0;i<main_button_off.Length;i++)
			{
				main_button_off[i].material.mainTexture = LanguageManager.GetTexture("main_button_off", Language.Chinese);
				main_button_on[i].material.mainTexture = LanguageManager.GetTexture("main_button_on", Language.Chinese);
			}
		}
		if(title_choose_gun!=null)title_choose_gun.material.mainTexture = LanguageManager.GetTexture("title_choose_gun", Language.Chinese);
		if(creategame_button_off!=null)creategame_button_off.material.mainTexture = LanguageManager.GetTexture("creategame_button_off", Language.Chinese);
		if(creategame_button_on!=null)creategame_button_on.material.mainTexture = LanguageManager.GetTexture("creategame_button_on", Language.Chinese);
		if(join_game_button_off!=null)join_game_button_off.material.mainTexture = LanguageManager.GetTexture("join_game_button_off", Language.Chinese);
		if(join_game_button_on!=null)join_game_button_on.material.mainTexture = LanguageManager.GetTexture("join_game_button_on", Language.Chinese);
		if(find_marker01!=null)find_marker01.material.mainTexture = LanguageManager.GetTexture("find_marker01", Language.Chinese);
		if(find_marker02!=null)find_marker02.material.mainTexture = LanguageManager.GetTexture("find_marker02", Language.Chinese);
		if(find_marker03!=null)find_marker03.material.mainTexture = LanguageManager.GetTexture("find_marker03", Language.Chinese);
		if(find_marker04!=null)find_marker04.material.mainTexture = LanguageManager.GetTexture("find_marker04", Language.Chinese);
	}
		
	/// <summary>
	/// For each assigned TextMesh, chooses a characterSize from the preference and then sets text
	/// from LanguageManager.GetText with a fixed key. It reads "IsEnableChinese" itself rather than
	/// taking a parameter, so it follows the same key that Start and Update check. The common
	/// pattern is 0.8 for Chinese and 0.7 for English. Exceptions are noted where they occur.
	/// </summary>
	void gettext()
	{
		if(Version != null) {
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				// GetComponent finds a TextMesh on the label's own GameObject, and that component
				// is the one resized here.
				Version.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Version.GetComponent<TextMesh> ().characterSize = 0.85f;}
			Version.text = LanguageManager.GetText("Version");
		}

		// Uses 0.8 in Chinese and 0.6 in English, then the key "MainAreyouready".
		if (Main_Areyouready != null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Main_Areyouready.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Main_Areyouready.GetComponent<TextMesh> ().characterSize = 0.6f;}
			Main_Areyouready.text = LanguageManager.GetText("MainAreyouready"); 
		}
		// Branches on index to pick one of eight key pairs. In Chinese both labels are always size
		// 1. In English the size depends on the pair, for example index 6 gives 0.7 with keys _12
		// and _13.
		if(AR_Areyouready!=null)
		{
			switch(index)
			{
			// index 1 maps to keys _02 and _03. English keeps size 1 for this pair.
			case 1:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_02"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_03"));
				break;
			case 2:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_04"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_05"));
				break;
			case 3:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 0.88f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.88f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_06"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_07"));
				break;
			// This is the only AR case where the two English lines differ: 0.8 for the first line
			// and 0.77 for the second, with keys _08 and _09.
			case 4:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 0.8f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.77f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_08"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_09"));
				break;
			case 5:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_10"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_11"));
				break;
			// English size drops to 0.7 for keys _12 and _13, the smallest in the AR table.
			case 6:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 0.7f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.7f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_12"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_13"));
				break;
			case 7:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_14"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_15"));
				break;
			// Covers index 0, the only drawn value outside cases 1 to 7, and shows keys _00 and
			// _01 at English size 0.8.
			default:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 1f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 1f;
				} else {
					AR_Areyouready.GetComponent<TextMesh> ().characterSize = 0.8f;
					AR_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.8f;}
				AR_Areyouready.text=(LanguageManager.GetText("Areyouready_00"));
				AR_Areyouready2.text=(LanguageManager.GetText("Areyouready_01"));
				break;
			}
		}

		// Uses the same key pairs per index as the AR labels. Chinese is fixed at 0.9 and English
		// has its own sizes, so the same index can differ between the two pairs: index 3 gives
		// 0.76 here but 0.88 for AR.
		if(Game_Areyouready!=null)
		{
			switch(index)
			{
			case 1:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize =0.9f;
				} else {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.85f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.85f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_02"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_03"));
				break;
			case 2:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.82f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.82f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_04"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_05"));
				break;
			case 3:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.76f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.76f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_06"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_07"));
				break;
			case 4:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					// For keys _08 and _09 both Game lines use 0.7 in English, unlike the split
					// 0.8/0.77 in the AR table.
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.7f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.7f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_08"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_09"));
				break;	
			case 5:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.8f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.8f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_10"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_11"));
				break;	
			case 6:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					// English size 0.66 for keys _12 and _13 is the smallest in the Game table.
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.66f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.66f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_12"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_13"));
				break;	
			case 7:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.85f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.85f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_14"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_15"));
				break;	
			// Default for index 0, with keys _00 and _01 at English size 0.76.
			default:
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.9f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.9f;
				} else {
					Game_Areyouready.GetComponent<TextMesh> ().characterSize = 0.76f;
					Game_Areyouready2.GetComponent<TextMesh> ().characterSize = 0.76f;}
				Game_Areyouready.text=(LanguageManager.GetText("Areyouready_00"));
				Game_Areyouready2.text=(LanguageManager.GetText("Areyouready_01"));
				break;	
			}
		}
		// Standard 0.8/0.7 sizing. The key is "BillingTille", which differs from the field name
		// and must stay as written to match the table entry.
		if(BillingTitle!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				BillingTitle.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				BillingTitle.GetComponent<TextMesh> ().characterSize = 0.7f;}
			BillingTitle.text=LanguageManager.GetText("BillingTille");
		}
		// GUN1 and GUN2 use keys identical to their field names with standard sizing.
		if(GUN1!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				GUN1.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				GUN1.GetComponent<TextMesh> ().characterSize = 0.7f;}
			GUN1.text=LanguageManager.GetText("GUN1");
		}
		if(GUN2!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				GUN2.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				GUN2.GetComponent<TextMesh> ().characterSize = 0.7f;}
			GUN2.text=LanguageManager.GetText("GUN2");
		}
		// MainAR, MainDeath and MainBoss follow the standard pattern, each keyed by its field
		// name.
		if (MainAR != null) 
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				MainAR.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				MainAR.GetComponent<TextMesh> ().characterSize = 0.7f;}
			MainAR.text = LanguageManager.GetText ("MainAR");
		}
		if (MainDeath != null) 
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				MainDeath.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				MainDeath.GetComponent<TextMesh> ().characterSize = 0.7f;}
			MainDeath.text = LanguageManager.GetText ("MainDeath");
		}
		if (MainBoss != null) 
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				MainBoss.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				MainBoss.GetComponent<TextMesh> ().characterSize = 0.7f;}
			MainBoss.text = LanguageManager.GetText ("MainBoss");
		}
		// All three zone labels are checked together. If any one is unassigned, none of them is
		// updated.
		if (MainZone[0] != null && MainZone[1]!=null && MainZone[2]!=null) 
		{
			for(int i=0;i<3;i++)
			{
				if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
					MainZone[i].GetComponent<TextMesh> ().characterSize = 0.8f;
				} else {
					MainZone[i].GetComponent<TextMesh> ().characterSize = 0.7f;}
				// Every zone label gets the same "MainZone" string and the same size.
				MainZone[i].text = LanguageManager.GetText ("MainZone");
			}
		}
		// Power, Speed and Area follow the standard pattern with keys equal to their names.
		if(Power!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Power.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Power.GetComponent<TextMesh> ().characterSize = 0.7f;}
			Power.text=LanguageManager.GetText("Power");
		}
		if(Speed!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Speed.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Speed.GetComponent<TextMesh> ().characterSize = 0.7f;}
			Speed.text=LanguageManager.GetText("Speed");
		}
		if(Area!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Area.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Area.GetComponent<TextMesh> ().characterSize = 0.7f;}
			Area.text=LanguageManager.GetText("Area");
		}
		// The text_ labels from here use keys matching their field names, including the spelling
		// "text_NoDameage" further down.
		if(text_Accomplished!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_Accomplished.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_Accomplished.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_Accomplished.text=LanguageManager.GetText("text_Accomplished");
		}
		if(text_FastGamer!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_FastGamer.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_FastGamer.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_FastGamer.text=LanguageManager.GetText("text_FastGamer");
		}
		if(text_GameOver01!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_GameOver01.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_GameOver01.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_GameOver01.text=LanguageManager.GetText("text_GameOver01");
		}
		if(text_GameOver02!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_GameOver02.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_GameOver02.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_GameOver02.text=LanguageManager.GetText("text_GameOver02");
		}
		// Uses size 0.8 in both languages, so only its text changes on a switch.
		if(text_unlockweaponTitle!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_unlockweaponTitle.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_unlockweaponTitle.GetComponent<TextMesh> ().characterSize = 0.8f;}
			text_unlockweaponTitle.text=LanguageManager.GetText("text_unlockweaponTitle");
		}
		if(text_HiddenObject!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_HiddenObject.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_HiddenObject.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_HiddenObject.text=LanguageManager.GetText("text_HiddenObject");
		}
		if(text_Mission!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_Mission.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_Mission.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_Mission.text=LanguageManager.GetText("text_Mission");
		}
		if(text_NoDameage!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_NoDameage.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_NoDameage.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_NoDameage.text=LanguageManager.GetText("text_NoDameage");
		}
		// Reads the score from InstanceManager.GetInstance().m_scoreBox each call, so the label
		// tracks the score frame by frame. A score of 250 shows as "250 " followed by the
		// localized text_score word. Assigning this label requires that instance and its score box
		// to exist.
		if(text_score!=null)
		{
			text_score.text=""+InstanceManager.GetInstance().m_scoreBox.Score+" "+LanguageManager.GetText("text_score");
		}
		// Sets text only. Its character size is never touched by this component.
		if(text_searching!=null)
			text_searching.text=LanguageManager.GetText("text_searching");

		if(text_Lobby_Title!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_Lobby_Title.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_Lobby_Title.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_Lobby_Title.text=LanguageManager.GetText("text_Lobby_Title");
		}
		if(text_lock!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_lock.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_lock.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_lock.text=LanguageManager.GetText("text_lock");
		}
		if(text_shop!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_shop.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_shop.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_shop.text=LanguageManager.GetText("text_shop");
		}

		// Uses size 0.8 in both languages. The key is "Enable_360Degrees", without the underscore
		// that the field name has before "Degrees".
		if(Enable_360_Degrees!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Enable_360_Degrees.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Enable_360_Degrees.GetComponent<TextMesh> ().characterSize = 0.8f;}
			Enable_360_Degrees.text=LanguageManager.GetText("Enable_360Degrees");
		}
		// Also 0.8 in both languages, with the key "Enable_SpaceView" written differently from the
		// field name.
		if(Enable_Space_View!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Enable_Space_View.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Enable_Space_View.GetComponent<TextMesh> ().characterSize = 0.8f;}
			Enable_Space_View.text=LanguageManager.GetText("Enable_SpaceView");
		}

		// Standard sizing, with the key equal to the field name.
		if(Enable_NightVision!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Enable_NightVision.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Enable_NightVision.GetComponent<TextMesh> ().characterSize = 0.7f;}
			Enable_NightVision.text=LanguageManager.GetText("Enable_NightVision");
		}
		// Its key is "text_DefaultLanguage", not the field name.
		if(Default_Language!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				Default_Language.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				Default_Language.GetComponent<TextMesh> ().characterSize = 0.7f;}
			Default_Language.text=LanguageManager.GetText("text_DefaultLanguage");
		}
		// Only resized. These two labels are never given text by this component.
		if(text_English!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_English.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_English.GetComponent<TextMesh> ().characterSize = 0.7f;}
		}
		if(text_Chinese!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_Chinese.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_Chinese.GetComponent<TextMesh> ().characterSize = 0.7f;}
		}
		// The key "text_scoreRecord" uses a lowercase s, unlike the field name, and lookups must
		// match it exactly.
		if(text_ScoreRecord!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_ScoreRecord.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_ScoreRecord.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_ScoreRecord.text=LanguageManager.GetText("text_scoreRecord");
		}
		// Last label: standard sizing and the "text_GameOver" key.
		if(text_GameOver!=null)
		{
			if (PlayerPrefs.GetInt ("IsEnableChinese") == 1) {
				text_GameOver.GetComponent<TextMesh> ().characterSize = 0.8f;
			} else {
				text_GameOver.GetComponent<TextMesh> ().characterSize = 0.7f;}
			text_GameOver.text=LanguageManager.GetText("text_GameOver");
		}
	}
}
