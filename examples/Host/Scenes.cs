// Stands in for the engine's scene files and the player's input (the host example): builds each scene's objects in code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

/// <summary>
/// Builds each scene in code when the engine loads it, and keeps the objects of the last built
/// scene in static fields for the host to read.
/// </summary>
public static class Scenes
{
	public static bool Marker;                        // the game scene runs in marker (AR) mode
	/// <summary>
	/// Stays -1 until the first Build.
	/// </summary>
	public static int Index = -1;                      // the scene built last
	public static PageManager Manager;                 // that scene's page manager
	/// <summary>
	/// Every page built for the scene, including pages created with index -1 that are not in
	/// Manager.m_pages. Clickable uses this list to tell page buttons from free-standing ones.
	/// </summary>
	public static List<Page> AllPages = new List<Page>();
	public static Camera MainCamera;
	/// <summary>
	/// Play, Game, Glass, SkyBox and ARPlane are set only by scenes that have them. Build resets
	/// them to null first, so nothing from an earlier scene is read.
	/// </summary>
	public static GameSceneGamePage Play;
	public static GameManager Game;
	public static GlassCrash[] Glass;
	public static Renderer SkyBox, ARPlane;

	/// <summary>
	/// Ten names, indexed by gun number. NewGun, the garage, the gun switch images and the unlock
	/// page each build exactly ten items from this list.
	/// </summary>
	public static readonly string[] GunNames = { "Crush", "Flop", "Poop", "Hiyah", "Whip", "Rock", "Whack", "Dart", "Splat", "Strike" };
	/// <summary>
	/// NewAudio makes one AudioClip per name, in this order.
	/// </summary>
	static readonly string[] s_clips = { "button_down", "button_back", "gun_reload", "gun_shoot", "GameOver", "unLockGun", "end audio", "enemy_hit", "enemy_die", "explosion" };
	/// <summary>
	/// Built once by Masks and kept across later scene builds.
	/// </summary>
	static Texture2D[][] s_masks;                      // covers/overlays, channels (made once)
	static GameObject s_ui;
	/// <summary>
	/// Buttons collected while a scene is built, so LanguageButtons can hand their images to the
	/// language component. They are renewed on every Build.
	/// </summary>
	static List<UIButton> s_back, s_start, s_main;

	/// <summary>
	/// Resets the static state, creates the camera, the UI root and a page manager with an empty
	/// page list, then builds the scene. Index 0 builds loading, 1 builds the main menu, and any
	/// other index builds the game.
	/// </summary>
	public static void Build(int index)
	{
		Index = index; AllPages.Clear(); Play = null; Game = null; Glass = null; SkyBox = ARPlane = null;
		s_back = new List<UIButton>(); s_start = new List<UIButton>(); s_main = new List<UIButton>();
		MainCamera = Obj(null, "Main Camera").AddComponent<Camera>();
		s_ui = Obj(null, "UI", 0, -10000, 0);          // pages sit well away from the shooting rays
		Manager = Obj(null, "PageManager").AddComponent<PageManager>();
		Manager.m_pages = new List<Page>();
		if (index == 0) LoadingScene(); else if (index == 1) MainMenuScene(); else GameScene();
	}

	/// The page the page manager started last.
	public static Page CurrentPage => Manager == null ? null : (Page)s_currentState.GetValue(Manager);
	/// <summary>
	/// The FieldInfo is looked up once. If FSMManager's private m_currentState field is renamed,
	/// GetField returns null and CurrentPage throws. The cast also needs the current state to be a
	/// Page.
	/// </summary>
	static readonly FieldInfo s_currentState = typeof(FSMManager).GetField("m_currentState", BindingFlags.NonPublic | BindingFlags.Instance);

	/// What a finger can press: the active button of that name on the current page, else one outside every page.
	public static GameObject Clickable(string name)
	{
		Page cur = CurrentPage;
		GameObject outside = null;
		foreach (GameObject go in Engine.SceneObjects)
		{
			Collider c = go.GetComponent<Collider>();
			if (go.name != name || !go.activeInHierarchy || c == null || !c.enabled) continue;
			if (cur != null && Under(go, cur.m_objRoot)) return go;
			if (outside == null && !AllPages.Any(p => Under(go, p.m_objRoot))) outside = go;
		}
		return outside;
	}

	/// <summary>
	/// Walks up the parent chain starting from go itself, so an object counts as under its own
	/// root.
	/// </summary>
	public static bool Under(GameObject go, GameObject root)
	{
		for (Transform t = go.transform; t != null; t = t.parent) if (t.gameObject == root) return true;
		return false;
	}

	//------------------------------------------------------------------ helpers

	static GameObject Obj(GameObject parent, string name, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		// The position is set after parenting, so x, y and z are relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static MeshRenderer Renderer(GameObject parent, string name, bool on = true)
	{
		var r = Obj(parent, name).AddComponent<MeshRenderer>();
		// Passing on = false creates the renderer already hidden.
		r.enabled = on;
		return r;
	}

	/// <summary>
	/// The on flag controls only the renderer. Host lists a label only while that renderer is
	/// enabled.
	/// </summary>
	static TextMesh Label(GameObject parent, string name, string text, bool on = true)
	{
		var go = Obj(parent, name);
		go.AddComponent<MeshRenderer>().enabled = on;
		var t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	static MeshRenderer R(TextMesh t) { return t.GetComponent<MeshRenderer>(); }
	static MeshRenderer Img(UIButton b) { return b.m_UIImageNormal.GetComponent<MeshRenderer>(); }
	/// <summary>
	/// For a switch this returns its "on" image. For a plain button it creates a new hidden
	/// "pressed" child on every call, so two calls for one button add two children.
	/// </summary>
	static MeshRenderer On(UIButton b) { return b is UISwitchButton s ? s.m_UIImageOn.GetComponent<MeshRenderer>() : Renderer(b.gameObject, "pressed", false); }

	static UIImage Image(GameObject parent, string name)
	{
		var go = Obj(parent, name);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<UIImage>();
	}

	/// <summary>
	/// The box collider is what makes the button pressable through Clickable and visible in the
	/// button list. A switch also gets an "on" image, and the button is added to the optional
	/// group.
	/// </summary>
	static T Button<T>(GameObject parent, string name, List<UIButton> group = null) where T : UIButton, new()
	{
		var go = Obj(parent, name);
		go.AddComponent<BoxCollider>();
		var b = go.AddComponent<T>();
		b.m_UIImageNormal = Image(go, "normal");
		if (b is UISwitchButton s) s.m_UIImageOn = Image(go, "on");
		if (group != null) group.Add(b);
		return b;
	}
	static UIButton Button(GameObject parent, string name, List<UIButton> group = null) { return Button<UIButton>(parent, name, group); }
	static UISwitchButton Switch(GameObject parent, string name) { return Button<UISwitchButton>(parent, name); }

	/// A switch image whose images are labels, so `show` reads which one is on.
	static UISwitchImage SwitchImage(GameObject parent, string name, params string[] texts)
	{
		var go = Obj(parent, name);
		var s = go.AddComponent<UISwitchImage>();
		// Creates one label per text, named name plus index, kept in m_images in the same order,
		// so image i shows texts[i].
		s.m_images = texts.Select((t, i) => (Renderer)R(Label(go, name + i, t))).ToArray();
		return s;
	}

	static UIToast Toast(GameObject parent)
	{
		var go = Obj(parent, "toast");
		var t = go.AddComponent<UIToast>();
		t.m_textMesh = Label(go, "toast_text", "");
		return t;
	}

	/// A page object with its root child, registered under its index (-1: the controller registers it).
	static T NewPage<T>(int index) where T : Page, new()
	{
		// Every page sits under the UI root, far from the play area.
		var p = Obj(s_ui, typeof(T).Name).AddComponent<T>();
		p.m_objRoot = Obj(p.gameObject, "root");
		AllPages.Add(p);
		if (index < 0) return p;
		while (Manager.m_pages.Count <= index) Manager.m_pages.Add(null);
		Manager.m_pages[index] = p;
		return p;
	}

	/// The references the pages share (page manager, profile, audio manager): set on every empty field of their type.
	static void LinkCommon(params Object[] shared)
	{
		// For each public field of every MonoBehaviour in the scene, a null field whose declared
		// type equals a shared object's exact runtime type is set to that object. Fields typed as
		// a base class are not matched. Values already set are kept, and only objects that exist
		// when this runs are linked, so it is called last.
		foreach (GameObject go in Engine.SceneObjects)
			foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
				foreach (var f in c.GetType().GetFields())
				{
					var v = shared.FirstOrDefault(x => x != null && f.FieldType == x.GetType());
					if (v != null && f.GetValue(c) == null) f.SetValue(c, v);
				}
	}

	static void LanguageButtons(PlayerPrefsLanguage lang)
	{
		// Each array follows the order in which buttons joined their group. The "on" arrays come
		// from On, which creates hidden "pressed" children for plain buttons.
		lang.back_off = s_back.Select(Img).ToArray(); lang.back_on = s_back.Select(On).ToArray();
		lang.start_button_off = s_start.Select(Img).ToArray(); lang.start_button_on = s_start.Select(On).ToArray();
		lang.main_button_off = s_main.Select(Img).ToArray(); lang.main_button_on = s_main.Select(On).ToArray();
	}

	static Profile NewProfile() { return Obj(null, "Profile").AddComponent<Profile>(); }

	static AudioManager NewAudio()
	{
		var go = Obj(null, "AudioManager");
		var a = go.AddComponent<AudioManager>();
		a.m_source = go.AddComponent<AudioSource>();
		// Each clip takes its name from s_clips, in the same order.
		a.m_clips = s_clips.Select(n => new AudioClip(n)).ToList();
		return a;
	}

	static GameManager NewGameManager(bool marker)
	{
		var gm = Obj(null, "GameManager").AddComponent<GameManager>();
		gm.m_isVuforiaMode = marker;
		gm.m_ARHandlers = new List<DefaultTrackableEventHandler>();
		string[] names = { "AR_Boss", "AR_Marker1", "AR_Marker2", "AR_Marker3" };
		// Four handlers are created in the order of names. The first stands at z 600 and the other
		// three at the origin.
		for (int i = 0; i < 4; i++) gm.m_ARHandlers.Add(Obj(null, names[i], 0, 0, i == 0 ? 600 : 0).AddComponent<DefaultTrackableEventHandler>());
		return gm;
	}

	//------------------------------------------------------------------ scene 0: loading

	static void LoadingScene()
	{
		// The loading controller gets the manager directly. LinkCommon then fills the manager into
		// any other empty field of that type.
		Obj(null, "LoadingSceneController").AddComponent<LoadingSceneController>().m_mgrPage = Manager;
		var p = NewPage<LoadingPage>(0);
		p.m_background = Renderer(p.m_objRoot, "background");
		p.m_logo = Renderer(p.m_objRoot, "logo");
		var lang = Obj(null, "Language").AddComponent<PlayerPrefsLanguage>();
		lang.title_load = p.m_logo;
		LinkCommon(Manager);
	}

	//------------------------------------------------------------------ scene 1: main menu

	static void MainMenuScene()
	{
		var profile = NewProfile();
		var audio = NewAudio();
		// The main menu's game manager is never in marker mode; only the game scene reads the
		// Marker option.
		Game = NewGameManager(false);
		var ctl = Obj(null, "MainMenuSceneController").AddComponent<MainMenuSceneController>();
		ctl.m_mgrPage = Manager;
		var lang = Obj(null, "Language").AddComponent<PlayerPrefsLanguage>();
		GameObject r;

		var main = NewPage<MainMenuPage>(0); r = main.m_objRoot;
		main.m_PlaneMoviePlay_bg = Renderer(r, "camera_feed").gameObject;
		main.m_background = Renderer(r, "background"); main.m_logo = Renderer(r, "logo");
		main.m_btnSP = Button(r, "sp"); main.m_btnMP = Button(r, "mp");
		main.m_btnMyGallery = Button(r, "gallery"); main.m_btnSettings = Button(r, "settings");
		lang.Version = Label(r, "version", "Version");
		lang.sp_button_off = Img(main.m_btnSP); lang.sp_button_on = On(main.m_btnSP);
		lang.mp_button_off = Img(main.m_btnMP); lang.mp_button_on = On(main.m_btnMP);

		var load = NewPage<MainMenuLoadingPage>(1); r = load.m_objRoot;
		load.m_controllerScene = ctl;
		load.m_background = Renderer(r, "background"); load.m_panel = Renderer(r, "panel");
		load.m_switchImage = SwitchImage(r, "loading", "Loading...");
		// The casts are needed because m_images holds Renderer while the language fields take
		// MeshRenderer.
		lang.text_loading = (MeshRenderer)load.m_switchImage.m_images[0]; lang.title_load = load.m_panel;

		var how = NewPage<MainMenuHowToPlayPage>(2); r = how.m_objRoot;
		how.m_btnBack = Button(r, "back", s_back);
		how.m_btnArrowLeft = Button(r, "left"); how.m_btnArrowRight = Button(r, "right");
		how.m_page1 = R(Label(r, "page1", "How to play (1/2): turn the phone to find the aliens, aim with the crosshair and shoot"));
		how.m_page2 = R(Label(r, "page2", "How to play (2/2): medals for no damage, a fast clear and the hidden object"));
		lang.guide_page_1136 = (MeshRenderer)how.m_page1; lang.guide_medals = (MeshRenderer)how.m_page2;

		var set = NewPage<MainMenuPausePage>(3); r = set.m_objRoot;
		set.m_logo = Renderer(r, "logo"); set.m_panel = Renderer(r, "panel");
		set.m_buttonBack = Button(r, "back", s_back);
		// page1 and page2 are plain groups. The switches and their labels go under page1, and the
		// night vision and language labels go under page2.
		set.m_page1 = Obj(r, "page1"); set.m_page2 = Obj(r, "page2");
		set.m_buttonSpaceView = Switch(set.m_page1, "skybox"); set.m_button360degree = Switch(set.m_page1, "360");
		set.m_buttonAboutus = Button(set.m_page1, "aboutus"); set.m_buttonTheGun = Button(set.m_page1, "thegun");
		set.m_buttonHardWare = Button(set.m_page1, "hardware");
		lang.Enable_Space_View = Label(set.m_page1, "skybox_text", "Space view"); set.m_enableCameraText = R(lang.Enable_Space_View);
		lang.Enable_360_Degrees = Label(set.m_page1, "360_text", "360 degrees"); set.m_enable360Text = R(lang.Enable_360_Degrees);
		lang.Enable_NightVision = Label(set.m_page2, "nightvision_text", "Night vision");
		lang.Default_Language = Label(set.m_page2, "language_text", "Language");
		lang.text_English = Label(set.m_page2, "english_text", "English");
		lang.text_Chinese = Label(set.m_page2, "chinese_text", "中文");
		lang.the_gun_button_off = Img(set.m_buttonTheGun); lang.the_gun_button_on = On(set.m_buttonTheGun);
		lang.aboutus_button_off = Img(set.m_buttonAboutus); lang.aboutus_button_on = On(set.m_buttonAboutus);

		var about = NewPage<MainMenuAboutUsPage>(4); r = about.m_objRoot;
		about.m_background = Renderer(r, "background"); about.m_logo = Renderer(r, "logo"); about.m_panel = Renderer(r, "panel");
		about.m_buttonBack = Button(r, "back", s_back); about.m_buttonMainMenu = Button(r, "menu", s_main);
		about.m_buttonAbout = Button(r, "web");
		lang.about_us_v02 = about.m_panel;
		Label(r, "title", "About us");

		var gun = NewPage<MainMenuHardwarePage>(5); r = gun.m_objRoot;
		gun.m_buttonBack = Button(r, "back", s_back);
		Label(r, "info", "The gun: a Bluetooth trigger that holds the phone; trigger shoots, +1 changes the gun");

		var sel = NewPage<SelectTargetsPage>(6); r = sel.m_objRoot;
		sel.m_buttonBack = Button(r, "back", s_back);
		sel.m_buttonMarkers = new UIButton[4];
		for (int i = 0; i < 4; i++) sel.m_buttonMarkers[i] = Button(r, "marker" + i);
		lang.MainAR = Label(r, "title", "Choose a target");
		lang.Main_Areyouready = Label(r, "ready", "Are you ready?");
		lang.MainDeath = Label(r, "death", "Death");
		lang.MainBoss = Label(sel.m_buttonMarkers[0].gameObject, "label", "Boss");
		// The three zone labels are stored into MainZone by index, so that array must already hold
		// at least three entries.
		for (int i = 0; i < 3; i++) lang.MainZone[i] = Label(sel.m_buttonMarkers[i + 1].gameObject, "label", "Zone " + (i + 1));

		var hw = NewPage<HardwarePage>(7); r = hw.m_objRoot;
		hw.m_buttonStart = Button(r, "start", s_start);
		for (int i = 0; i < 5; i++)
		{
			// Five gun switches, each paired with an empty name label of the same index.
			hw.m_listGunsButton.Add(Switch(r, "gun" + i));
			hw.m_listGunsName.Add(Label(r, "gun_name" + i, ""));
		}

		var gal = NewPage<MainMenuGalleryPage>(8); r = gal.m_objRoot;
		gal.m_buttonCamera = Button(r, "camera"); gal.m_buttonDel = Button(r, "delete"); gal.m_buttonBack = Button(r, "back", s_back);
		gal.empty = new Texture2D(4, 4, TextureFormat.RGB24, false);
		// Seven gallery slots, each a switch with its own picture renderer in the same position of
		// both lists.
		for (int i = 0; i < 7; i++)
		{
			var slot = Switch(r, "target" + i);
			gal.m_buttonList.Add(slot);
			gal.mTargetRenderer.Add(Renderer(slot.gameObject, "picture"));
		}

		var cam = NewPage<MainMenuCameraPlayPage>(9); r = cam.m_objRoot;
		cam.camera = MainCamera;
		cam.m_Plane = Obj(r, "plane");
		cam.m_Movie = Obj(cam.m_Plane, "movie");
		// Host.Frames reads this renderer's material texture to decide what the screen shows on
		// this page.
		cam.m_PlaneMoviePlay = Renderer(cam.m_Movie, "camera_feed").gameObject;
		cam.m_cover = Renderer(r, "mask_cover").material;
		cam.m_buttonBack = Button(r, "back", s_back);
		cam.LeftButton = Button(r, "mask_left"); cam.RightButton = Button(r, "mask_right");
		cam.m_SnapButtons = Obj(r, "snap_buttons");
		cam.m_buttonSnapNow = Button(cam.m_SnapButtons, "snap"); cam.m_buttonSwitch = Button(cam.m_SnapButtons, "switch");
		cam.m_buttonImport = Button(cam.m_SnapButtons, "import");
		cam.m_PreviewButtons = Obj(r, "preview_buttons");
		cam.m_buttonConfirm = Button(cam.m_PreviewButtons, "confirm"); cam.m_buttonRetake = Button(cam.m_PreviewButtons, "retake");
		Masks();
		// The covers and the mask textures share the same nine textures, and the channels come
		// from the second set.
		cam.m_maskCovers = s_masks[0]; cam.m_maskTextures = s_masks[0]; cam.m_maskChannel = s_masks[1];

		LanguageButtons(lang);
		LinkCommon(Manager, profile, audio);
	}

	/// Nine masks, 256 pixels square: a circle, square or diamond window of growing size in a dark frame.
	static void Masks()
	{
		// Only the first call builds the textures; later calls keep the existing ones.
		if (s_masks != null) return;
		s_masks = new[] { new Texture2D[9], new Texture2D[9] };
		const int n = 256;
		for (int m = 0; m < 9; m++)
		{
			var over = new Texture2D(n, n, TextureFormat.ARGB32, false);
			var chan = new Texture2D(n, n, TextureFormat.ARGB32, false);
			over.name = "mask" + (m + 1); chan.name = "channel" + (m + 1);
			// Integer division grows the window every three masks: masks 0 to 2 use 70, 3 to 5 use
			// 88, and 6 to 8 use 106.
			float size = 70 + 18 * (m / 3);
			for (int x = 0; x < n; x++)
				for (int y = 0; y < n; y++)
				{
					float dx = Mathf.Abs(x - n / 2f), dy = Mathf.Abs(y - n / 2f);
					// m % 3 picks the shape. 0 is a circle of radius size, 1 is a square of
					// half-width size, and 2 is a diamond with |dx| + |dy| at most 1.3 times size.
					// For mask 4, a square of half-width 88 around the centre 128 covers x from 40
					// to 216.
					bool inside = m % 3 == 0 ? dx * dx + dy * dy <= size * size : m % 3 == 1 ? Mathf.Max(dx, dy) <= size : dx + dy <= size * 1.3f;
					over.SetPixel(x, y, inside ? new Color(0, 0, 0, 0) : new Color(0.1f, 0.1f, 0.1f, 1));
					// The overlay is transparent inside and dark and opaque outside. The channel
					// is the reverse: opaque white inside and transparent outside.
					chan.SetPixel(x, y, inside ? new Color(1, 1, 1, 1) : new Color(0, 0, 0, 0));
				}
			// Apply commits the pixels set above to the texture.
			over.Apply(); chan.Apply();
			s_masks[0][m] = over; s_masks[1][m] = chan;
		}
	}

	//------------------------------------------------------------------ scene 2: game

	static void GameScene()
	{
		// The Marker option is read once here, when the game scene is built.
		bool marker = Marker;
		var camGo = MainCamera.gameObject;
		var gyro = camGo.AddComponent<GyroAttitude>();
		var profile = NewProfile();
		var audio = NewAudio();
		Game = NewGameManager(marker);
		Obj(null, "bgm").AddComponent<AudioSource>();

		// the managers behind InstanceManager
		var imGo = Obj(null, "InstanceManager");
		var im = imGo.AddComponent<InstanceManager>();
		// The score box is the same ScoreManager as m_mgrScore, so Host's HUD score reads that
		// manager.
		im.m_mgrScore = imGo.AddComponent<ScoreManager>(); im.m_scoreBox = im.m_mgrScore;
		im.m_mgrAudio = audio;
		im.m_mgrLevel = imGo.AddComponent<LevelManager>();
		im.m_mgrGun = imGo.AddComponent<GunManager>();
		im.m_mgrNetwork = imGo.AddComponent<NetworkManager>();
		var guns = im.m_mgrGun;
		guns.m_guns = new List<Gun>();
		// Ten guns, one per name in GunNames.
		for (int i = 0; i < 10; i++) guns.m_guns.Add(NewGun(i));

		// the world: pooled aliens, missiles, the hidden item; the sky box and the camera plane
		var level = im.m_mgrLevel;
		level.m_listEnemy = new List<Enemy01>();
		// A pool of 20 aliens. The radar lists built below copy this order, so blip i belongs to
		// alien i.
		for (int i = 0; i < 20; i++) level.m_listEnemy.Add(NewEnemy(i, profile));
		level.m_listMissile = new List<Missile>();
		for (int i = 0; i < 5; i++) level.m_listMissile.Add(NewMissile(i, profile));
		level.m_spGunItem = NewSPGunItem(profile);
		var arMode = new ARMode();
		arMode.m_meshARPlane = Renderer(camGo, "ar_camera_plane");
		var sky = Obj(null, "skybox");
		arMode.m_arrMeshSkybox = Enumerable.Range(0, 6).Select(i => Renderer(sky, "skybox_face" + i)).ToArray();
		// SkyBox points at face 0 only, and that face stands for the whole sky box in Show.
		SkyBox = arMode.m_arrMeshSkybox[0]; ARPlane = arMode.m_meshARPlane;
		Glass = new[] { NewGlass(camGo, "glass_crash1"), NewGlass(camGo, "glass_crash2") };

		var ctl = Obj(null, "GameSceneController").AddComponent<GameSceneController>();
		ctl.m_mgrPage = Manager; ctl.m_gameManager = Game;
		var lang = Obj(null, "Language").AddComponent<PlayerPrefsLanguage>();
		GameObject r;

		var load = NewPage<GameSceneLoadingPage>(0); r = load.m_objRoot;
		load.m_switchImage = SwitchImage(r, "loading", "Loading...");
		load.m_modeAR = arMode;
		load.m_background = Renderer(r, "background"); load.m_panel = Renderer(r, "panel");

		var gar = NewPage<GameSceneGaragePage>(1); r = gar.m_objRoot;
		gar.m_panel = Renderer(r, "panel"); gar.m_blackOverlay = Renderer(r, "overlay");
		gar.m_buttonStart = Button(r, "start", s_start); gar.m_buttonBack = Button(r, "back", s_back);
		gar.m_buttonLeft = Button(r, "left"); gar.m_buttonRight = Button(r, "right");
		gar.m_textMeshLevel = Label(r, "level", "Level");
		gar.m_buttonGunSelect = new UISwitchButton[10];
		for (int i = 0; i < 10; i++)
		{
			gar.m_buttonGunSelect[i] = Switch(r, "gun" + i);
			Label(gar.m_buttonGunSelect[i].gameObject, "name", GunNames[i]);
			gar.m_listGuns.Add(Obj(r, "gun_model" + i));
			gar.m_LockList.Add(Label(r, "lock" + i, GunNames[i] + " locked").gameObject);
		}
		lang.title_choose_gun = Renderer(r, "title");
		// The plain "ready" labels start visible outside marker mode, and the AR ones start
		// visible in marker mode.
		lang.Game_Areyouready = Label(r, "ready1", "", !marker); lang.Game_Areyouready2 = Label(r, "ready2", "", !marker);
		lang.AR_Areyouready = Label(r, "ar_ready1", "", marker); lang.AR_Areyouready2 = Label(r, "ar_ready2", "", marker);

		// Play is also kept in the static field, because Host reads the crosshair, radar and
		// reload sign through it.
		var play = Play = NewPage<GameSceneGamePage>(2); r = play.m_objRoot;
		play.m_buttonPause = Button(r, "pause"); play.m_buttonShoot = Button(r, "shoot"); play.m_buttonSwitch = Button(r, "switch");
		play.m_switchImage = SwitchImage(r, "gun", GunNames.Select(n => "Gun: " + n).ToArray());
		play.m_secondaryGunSwitchImage = SwitchImage(r, "gun2", GunNames.Select(n => "Next: " + n).ToArray());
		play.m_gyroAttitude = gyro;
		play.m_score = Obj(r, "score");
		play.m_bulletTextMesh = Label(r, "bullets", "0");
		play.m_reloadRenderer = R(Label(r, "reload", "RELOAD (shake the phone)", false));
		play.m_gotHiddenObjectRenderer = R(Label(r, "hidden_object", "You found the hidden object!", false));
		play.m_targetOff = Image(r, "crosshair_off"); play.m_targetOn = Image(r, "crosshair_on");
		play.m_imgRadar = Renderer(r, "radar_image");
		var radar = play.m_radar = Obj(r, "radar").AddComponent<Radar>();
		radar.m_background = Renderer(radar.gameObject, "background");
		radar.m_listEnemy = level.m_listEnemy.ToList();
		// One hidden blip per alien, in the same order as the aliens.
		radar.m_listBlip = level.m_listEnemy.Select((e, i) => (Renderer)Renderer(radar.gameObject, "blip" + i, false)).ToList();
		load.m_radar = radar;
		var hp = play.m_bar = Obj(r, "hp_bar").AddComponent<HPBar>();
		hp.m_bar = Obj(hp.gameObject, "bar").transform;
		play.m_glassCrash = Glass[0]; play.m_glassCrash2 = Glass[1];
		play.m_ARHintsList = new List<Renderer>();
		// Four hidden marker hints, which the language component receives by index.
		for (int i = 0; i < 4; i++) play.m_ARHintsList.Add(R(Label(r, "marker_hint" + i, "Find marker " + i, false)));
		lang.find_marker01 = (MeshRenderer)play.m_ARHintsList[0]; lang.find_marker02 = (MeshRenderer)play.m_ARHintsList[1];
		lang.find_marker03 = (MeshRenderer)play.m_ARHintsList[2]; lang.find_marker04 = (MeshRenderer)play.m_ARHintsList[3];
		lang.text_searching = Label(r, "searching", "", marker);

		var pause = NewPage<GameScenePausePage>(3); r = pause.m_objRoot;
		pause.m_modeAR = arMode;
		pause.m_panel = Renderer(r, "panel"); pause.m_blackOverlay = Renderer(r, "overlay"); pause.m_logo = Renderer(r, "logo");
		pause.m_buttonBack = Button(r, "back", s_back); pause.m_buttonMainMenu = Button(r, "menu", s_main);
		pause.m_buttonHowToPlay = Button(r, "howtoplay");
		pause.m_buttonSpaceView = Switch(r, "skybox"); pause.m_button360degree = Switch(r, "360");
		pause.m_enableCameraText = R(Label(r, "skybox_text", "Space view"));
		pause.m_enable360Text = R(Label(r, "360_text", "360 degrees"));
		pause.m_howtoplay = R(Label(r, "howtoplay_picture", "How to play: turn to find the aliens, shoot them before they charge; shake to reload", false));
		lang.howtoplay_button_off = Img(pause.m_buttonHowToPlay); lang.howtoplay_button_on = On(pause.m_buttonHowToPlay);

		// Pages created with index -1 are held only by controller fields, not by the manager's
		// page list. Clickable still finds their buttons, since the pages are in AllPages.
		var over = ctl.m_pageGameOver = NewPage<GameSceneGameOverPage>(-1); r = over.m_objRoot;
		over.m_panel = Renderer(r, "panel"); over.m_blackOverlay = Renderer(r, "overlay");
		over.m_buttonMenu = Button(r, "menu", s_main); over.m_buttonReplay = Button(r, "replay"); over.m_buttonFB = Button(r, "share");
		over.m_textMeshGameOver = lang.text_GameOver = Label(r, "title", "Game over");
		over.m_textMeshPoints = Label(r, "points", "points", false);
		over.m_UIToast = Toast(r);

		var clear = NewPage<GameSceneClearPage>(5); r = clear.m_objRoot;
		clear.m_panel = Renderer(r, "panel"); clear.m_blackOverlay = Renderer(r, "overlay");
		clear.m_buttonReplay = Button(r, "replay"); clear.m_buttonFB = Button(r, "share"); clear.m_buttonMainMenu = Button(r, "menu", s_main);
		clear.m_textMeshPoints = lang.text_score = Label(r, "points", "");
		lang.text_Mission = Label(r, "mission", "Mission"); clear.m_textMission = R(lang.text_Mission);
		lang.text_Accomplished = Label(r, "accomplished", "accomplished"); clear.m_textAccomplished = R(lang.text_Accomplished);
		clear.m_medalPerfectRenderer = R(Label(r, "medal_perfect", "[Perfect health medal]"));
		clear.m_medalTimeRenderer = R(Label(r, "medal_time", "[Fast gamer medal]"));
		clear.m_medalSPGunRenderer = R(Label(r, "medal_hidden", "[Hidden object medal]"));
		clear.m_medalPerfectRendererOff = Renderer(r, "medal_perfect_off"); clear.m_medalTimeRendererOff = Renderer(r, "medal_time_off");
		clear.m_medalSPGunRendererOff = Renderer(r, "medal_hidden_off");
		lang.text_NoDameage = Label(r, "no_damage", "No damage"); clear.m_textNoDamage = R(lang.text_NoDameage);
		lang.text_FastGamer = Label(r, "fast", "Fast gamer"); clear.m_textFast = R(lang.text_FastGamer);
		lang.text_HiddenObject = Label(r, "hidden", "Hidden object"); clear.m_textHidden = R(lang.text_HiddenObject);
		clear.m_textMeshGameOver1 = Label(r, "title1", ""); clear.m_textMeshGameOver2 = Label(r, "title2", "");
		clear.m_UIToast = Toast(r);

		var unlock = NewPage<GameSceneUnlockPage>(6); r = unlock.m_objRoot;
		unlock.m_panel = Renderer(r, "panel"); unlock.m_blackOverlay = Renderer(r, "overlay");
		lang.text_unlockweaponTitle = Label(r, "title", "New weapon unlocked"); unlock.m_textMeshTitle = R(lang.text_unlockweaponTitle);
		unlock.m_buttonDone = Button(r, "done");
		// Ten hidden unlock labels, one per gun name.
		for (int i = 0; i < 10; i++) unlock.m_listGunsRenderer.Add(Label(r, "gun_picture" + i, "Unlocked: " + GunNames[i], false).gameObject);

		var weapon = NewPage<GameSceneWeaponPage>(7); r = weapon.m_objRoot;
		weapon.m_panel = Renderer(r, "panel"); weapon.m_blackOverlay = Renderer(r, "overlay");
		weapon.m_buttonBack = Button(r, "back", s_back); weapon.m_buttonEquip = Button(r, "equip");
		weapon.m_buttonLeft = Button(r, "left"); weapon.m_buttonRight = Button(r, "right");
		weapon.m_textMeshName = Label(r, "name", "");
		weapon.m_lockState = lang.text_lock = Label(r, "lock", "Locked");
		weapon.m_shopState = lang.text_shop = Label(r, "shop", "In the shop");
		for (int i = 0; i < 10; i++) weapon.m_listGunsRenderer.Add(Renderer(r, "gun_picture" + i).gameObject);
		// Five bars each for power, speed and area, all hidden at first. Show counts the enabled
		// ones.
		for (int i = 0; i < 5; i++)
		{
			weapon.m_listPowerBar.Add(Renderer(r, "power" + i, false).gameObject);
			weapon.m_listSpeedBar.Add(Renderer(r, "speed" + i, false).gameObject);
			weapon.m_listAreaBar.Add(Renderer(r, "area" + i, false).gameObject);
		}
		lang.Power = Label(r, "power_text", "Power"); lang.Speed = Label(r, "speed_text", "Speed"); lang.Area = Label(r, "area_text", "Area");
		lang.GUN1 = Label(r, "primary_text", "Primary"); lang.GUN2 = Label(r, "secondary_text", "Secondary");

		var shop = NewPage<GameSceneBillingPage>(8); r = shop.m_objRoot;
		shop.m_buttonBack = Button(r, "back", s_back); shop.m_buttonDone = Button(r, "buy");
		shop.m_textTitle = lang.BillingTitle = Label(r, "title", "Weapon package");
		shop.m_textMessage = Label(r, "message", "");

		var video = NewPage<GameSceneVideoPage>(9);
		video.m_blackOverlay = Renderer(video.m_objRoot, "overlay");

		var camPage = NewPage<GameSceneCameraPage>(10); r = camPage.m_objRoot;
		camPage.m_buttonCamera = Button(r, "snap"); camPage.m_buttonBack = Button(r, "back", s_back);

		var score = ctl.m_pageScore = NewPage<GameSceneScorePage>(-1); r = score.m_objRoot;
		lang.text_ScoreRecord = Label(r, "title", "Score record");
		score.m_textMeshRecords = Label(r, "records", "");
		score.m_buttonDone = Button(r, "done");

		var arOver = ctl.m_pageARGameOver = NewPage<GameSceneARGameOverPage>(-1); r = arOver.m_objRoot;
		arOver.m_panel = Renderer(r, "panel"); arOver.m_blackOverlay = Renderer(r, "overlay");
		arOver.m_textMeshGameOver1 = lang.text_GameOver01 = Label(r, "title1", "Game", false);
		arOver.m_textMeshGameOver2 = lang.text_GameOver02 = Label(r, "title2", "over", false);
		arOver.m_textMeshPoints = Label(r, "points", "points", false);
		arOver.m_buttonDone = Button(r, "done"); arOver.m_buttonFB = Button(r, "share");
		arOver.m_UIToast = Toast(r);

		LanguageButtons(lang);
		// Linking runs after every page and manager exists, so each one can receive the manager,
		// profile and audio manager.
		LinkCommon(Manager, profile, audio);
	}

	static GlassCrash NewGlass(GameObject cam, string name)
	{
		// Each glass crash hangs under the camera and has a left and a right half, both created
		// visible.
		var g = Obj(cam, name).AddComponent<GlassCrash>();
		g.m_crash1 = Renderer(g.gameObject, "left").gameObject;
		g.m_crash2 = Renderer(g.gameObject, "right").gameObject;
		return g;
	}

	/// Gun i with one bullet prefab; 0 fires left and right by turns, 1 is automatic, 2 and 4 leave an after-effect,
	/// 3 freezes what it hits, 4 also plays the second bullet animation.
	static Gun NewGun(int i)
	{
		var g = Obj(null, "Gun_" + GunNames[i]).AddComponent<Gun>();
		g.m_shootAudio = "gun_shoot";
		// Gun 1 charges in 0.2 and every other gun in 0.5. Guns 0 and 7 cross-fire, and guns 1 and
		// 8 are automatic.
		g.m_timeCharge = i == 1 ? 0.2f : 0.5f;
		g.m_corssFire = i == 0 || i == 7;
		g.m_autoGun = i == 1 || i == 8;
		// Damage is 10 + 5·(i % 5), so gun 3 deals 25 and gun 7 deals 20. Guns 2 and 4 get an
		// after-effect, gun 3 freezes for 2, and gun 4 gets a second animation.
		g.m_listBullet = new List<Bullet> { NewBullet(i, 10 + 5 * (i % 5), i == 2 || i == 4, i == 3 ? 2f : 0f, i == 4) };
		return g;
	}

	static Bullet NewBullet(int gun, int damage, bool afterEffect, float fraze, bool secondAnimation)
	{
		var go = new GameObject("Bullet");
		var b = go.AddComponent<Bullet>();
		// Radius is 60 + 20·(gun % 3), so gun 5 gets 100.
		b.m_hitFrame = 6; b.m_damage = damage; b.m_radius = 60 + 20 * (gun % 3); b.m_fraze = fraze;
		var sprite = Obj(go, "sprite");
		sprite.AddComponent<MeshRenderer>();
		var a = b.m_sprite = sprite.AddComponent<BulletAnimating>();
		a.bullet_images = "bullet"; a.bullet_images2 = "bullet_flip"; a.fps = 30;
		if (afterEffect) b.m_afterEffect = Obj(go, "after_effect").AddComponent<ParticleSystem>();
		if (secondAnimation)
		{
			var s2 = Obj(go, "sprite2");
			s2.AddComponent<MeshRenderer>();
			s2.AddComponent<BulletAnimating2>().fps = 30;
		}
		// The bullet is passed to Engine.Prefab only after all its children exist.
		Engine.Prefab(go);
		return b;
	}

	static ParticleSystem Particles(GameObject parent, string name) { return Obj(parent, name).AddComponent<ParticleSystem>(); }

	/// A pooled body: a 100-unit box collider, facing the camera.
	static GameObject Body(string name)
	{
		var go = Obj(null, name);
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 100);
		var sprite = Obj(go, "sprite");
		sprite.AddComponent<MeshRenderer>();
		var b = sprite.AddComponent<Billboard>();
		// The billboard faces MainCamera, which Build creates before any scene content.
		b.m_targetCamera = MainCamera; b.m_transform = sprite.transform;
		return go;
	}

	/// Gives the enemy its tuning and profile, and every empty reference on the object to the object's own
	/// component of that type (the state machine, its states, the enemy, the animation, the collider).
	static T Finish<T>(T e, Enemy01Tuning tuning, Profile profile) where T : Enemy01
	{
		e.m_tuning = tuning; e.m_profile = profile;
		// For each public field of a Component type that is still null, the first other component
		// on the object that fits is assigned. IsInstanceOfType lets a field typed as a base class
		// take a derived component. The component itself is skipped, and existing values are kept.
		// When two components fit, the one earlier in GetComponents order wins.
		var parts = e.GetComponents<Component>();
		foreach (MonoBehaviour c in e.GetComponents<MonoBehaviour>())
			foreach (var f in c.GetType().GetFields())
			{
				if (!typeof(Component).IsAssignableFrom(f.FieldType) || f.GetValue(c) != null) continue;
				var part = parts.FirstOrDefault(p => p != c && f.FieldType.IsInstanceOfType(p));
				if (part != null) f.SetValue(c, part);
			}
		return e;
	}

	/// A pooled alien: the state machine and its states come before the Enemy01, whose Awake hides the object.
	static Enemy01 NewEnemy(int i, Profile profile)
	{
		var go = Body("alien" + i);
		go.AddComponent<Enemy01FSMManager>();
		go.AddComponent<Enemy01FSMMoveState>();
		go.AddComponent<Enemy01FSMHurtState>().m_particleSystem = Particles(go, "hurt");
		go.AddComponent<Enemy01FSMChargeState>().m_system = Particles(go, "charge");
		go.AddComponent<Enemy01FSMAttackState>().m_system = Particles(go, "attack");
		var die = go.AddComponent<Enemy01FSMDieState>();
		die.m_particleSystem = Particles(go, "smoke"); die.m_explosionSystem = Particles(go, "explosion");
		go.AddComponent<Enemy01FSMAvailableState>();
		// Aliens use damage 5, an attack chance of 0.005 and a charge time of 3. Every other
		// tuning field keeps its default.
		return Finish(go.AddComponent<Enemy01>(), new Enemy01Tuning { m_damage = 5, m_chanceAttack = 0.005f, m_chargeTime = 3 }, profile);
	}

	static Missile NewMissile(int i, Profile profile)
	{
		var go = Body("missile" + i);
		go.AddComponent<MissileFSMManager>();
		go.AddComponent<MissileFSMMoveState>();
		go.AddComponent<MissileFSMDieState>().m_explosionSystem = Particles(go, "explosion");
		go.AddComponent<MissileFSMAvailableState>();
		go.AddComponent<Animation>();
		// Missiles have 1 HP, deal 10 damage, move forward at 60 with speeds from 1 to 4, and
		// score 20 when destroyed.
		var t = new Enemy01Tuning { m_hp = 1, m_damage = 10, m_forwardSpeed = 60, m_minSpeed = 1, m_maxSpeed = 4, m_scoreDead = 20 };
		return Finish(go.AddComponent<Missile>(), t, profile);
	}

	static SPGunItem NewSPGunItem(Profile profile)
	{
		var go = Body("sp_gun_item");
		go.AddComponent<SPGunItemFSMManager>();
		go.AddComponent<SPGunItemFSMMoveState>();
		go.AddComponent<SPGunItemFSMDieState>().m_explosionSystem = Particles(go, "explosion");
		go.AddComponent<SPGunItemFSMAvailableState>();
		go.AddComponent<Animation>();
		var t = new Enemy01Tuning();
		// Copies each public field of a default SPGunItemTuning onto an Enemy01Tuning by name.
		// Every such field name must also exist on Enemy01Tuning with a compatible type, or
		// GetField returns null or SetValue throws.
		foreach (var f in typeof(SPGunItemTuning).GetFields()) typeof(Enemy01Tuning).GetField(f.Name).SetValue(t, f.GetValue(new SPGunItemTuning()));
		return Finish(go.AddComponent<SPGunItem>(), t, profile);
	}
}
