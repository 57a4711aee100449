// Stands in for the engine's scene files and the player's input (the host example): options, typed commands, what the player sees.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the host's settings. Parse fills them from the command line, and any option that is absent
/// keeps the default set here.
/// </summary>
public class HostOptions
{
	/// <summary>
	/// The Host constructor creates this folder and points both persistentDataPath and dataPath at
	/// it, so everything the game saves or reads as data stays inside it.
	/// </summary>
	public string Data = Path.Combine(Path.GetTempPath(), "game-host-data");
	/// <summary>
	/// Empty by default. The constructor hands this array to BLEPlugin.guns unchanged.
	/// </summary>
	public string[] Guns = new string[0];
	/// <summary>
	/// When null, the camera keeps the Engine.ScreenPicture that exists at construction instead of
	/// a loaded file.
	/// </summary>
	public string Picture;
	public bool Marker;
	public int Language = -1;                          // -1 keeps the stored preference, 0 English, 1 Chinese
	public int Seed = -1;                              // seeds Random for a repeatable session (-1: not seeded)

	/// <summary>
	/// Walks args left to right. An option that takes a value reads the next argument through ++i,
	/// so "--seed 7" sets Seed to 7 and skips "7". Later options overwrite earlier ones: "--chinese
	/// --english" leaves Language at 0. Any other word throws ArgumentException, which Main prints
	/// before returning exit code 2.
	/// </summary>
	public static HostOptions Parse(string[] args)
	{
		var o = new HostOptions();
		for (int i = 0; i < args.Length; i++)
			switch (args[i])
			{
				case "--data": o.Data = args[++i]; break;
				// Empty pieces are dropped, so "a,,b," gives the two names "a" and "b".
				case "--guns": o.Guns = args[++i].Split(',', StringSplitOptions.RemoveEmptyEntries); break;
				case "--picture": o.Picture = args[++i]; break;
				case "--marker": o.Marker = true; break;
				case "--chinese": o.Language = 1; break;
				case "--english": o.Language = 0; break;
				case "--seed": o.Seed = int.Parse(args[++i]); break;
				default: throw new ArgumentException("unknown option " + args[i] + "; options: --data DIR, --guns a,b,c, --picture FILE.png, --marker, --chinese, --english, --seed N");
			}
		return o;
	}
}

/// The engine's part: sets the options, loads scene 0, then runs one typed command at a time and returns what it printed.
public class Host
{
	/// <summary>
	/// This text is printed for any unrecognised command. Keep it in step with the cases in Run.
	/// </summary>
	public const string Commands = "frames N, click NAME, touch, fire N, shake [DEGREES], escape, pick FILE, page N, show, quit";
	/// <summary>
	/// Holds the text collected while the constructor ran (first frames, snapshot, events). Main
	/// prints it once before reading any input.
	/// </summary>
	public readonly string Opening;
	/// <summary>
	/// Say appends to this buffer and Flush drains it. Run clears it first, so each call returns
	/// only its own output.
	/// </summary>
	readonly StringBuilder m_out = new StringBuilder();
	/// <summary>
	/// Counts how many entries of Application.openedURLs Events has already reported, so each URL
	/// is printed once.
	/// </summary>
	int m_urls;
	/// <summary>
	/// The quitRequested value Events saw last. "the game quits" is printed only when it turns from
	/// false to true.
	/// </summary>
	bool m_quit;
	/// <summary>
	/// The last feed message and connected gun that were reported. Events prints a line only when
	/// the current value differs from these.
	/// </summary>
	string m_feed, m_gun;
	/// <summary>
	/// Accumulates across shake commands. Two shakes with no argument leave it at 60 degrees, not
	/// 30.
	/// </summary>
	float m_yaw;
	readonly Texture2D m_camera;                     // the picture the camera sees

	/// <summary>
	/// Applies every option (data folder, language preference, guns, camera picture, marker mode,
	/// seed) and installs Scenes.Build as the builder before the first LoadScene, so scene 0 is
	/// built with them.
	/// </summary>
	public Host(HostOptions o)
	{
		Directory.CreateDirectory(o.Data);
		Application.persistentDataPath = o.Data;
		Application.dataPath = o.Data;
		// A Language of -1 leaves the stored preference untouched.
		if (o.Language >= 0) PlayerPrefs.SetInt("IsEnableChinese", o.Language);
		BLEPlugin.guns = o.Guns;
		m_camera = o.Picture != null ? LoadPicture(o.Picture) : Engine.ScreenPicture;
		Scenes.Marker = o.Marker;
		// Random is seeded only for a Seed of 0 or more; the default -1 leaves it unseeded.
		if (o.Seed >= 0) UnityEngine.Random.seed = o.Seed;
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadScene(0);
		// Five frames let the loading scene run before the first snapshot. Show and Events then
		// write what is on screen and outside it, and Flush keeps all of it as Opening.
		Frames(5);
		Show();
		Events();
		Opening = Flush();
	}

	/// <summary>
	/// Splits the line into a command word and the rest, runs it, then appends a status line and
	/// any new events and returns everything written.
	/// </summary>
	public string Run(string commandLine)
	{
		m_out.Clear();
		// With a null separator and a count of 2, the line splits at the first run of whitespace
		// only: "pick my photos/a.png" gives "pick" and "my photos/a.png".
		string[] parts = commandLine.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns nothing and steps no frame.
		if (parts.Length == 0) return "";
		// Only the command word is lowercased. The argument keeps its case, because button names
		// and file paths are matched exactly.
		string cmd = parts[0].ToLowerInvariant(), arg = parts.Length > 1 ? parts[1].Trim() : "";
		try
		{
			switch (cmd)
			{
				// "frames" with no number runs one frame.
				case "frames": Frames(arg == "" ? 1 : int.Parse(arg)); break;
				case "click":
					GameObject go = Scenes.Clickable(arg);
					// An unknown button name lists the buttons on the current page and returns at
					// once, with no frame, status line or events.
					if (go == null) { Say("no button '" + arg + "' here; buttons: " + string.Join(" ", Buttons())); return Flush(); }
					Engine.Click(go);
					Frames(1);
					break;
				// touchCount is 1 for exactly one frame, then 0 again, so the game sees a single
				// tap.
				case "touch": Input.touchCount = 1; Frames(1); Input.touchCount = 0; break;
				case "fire": BLEManager.fire(int.Parse(arg)); Frames(1); break;
				// With no argument the yaw grows by 30 degrees. InvariantCulture makes "12.5"
				// parse the same on every locale. The gyro reports a pure turn about the vertical
				// axis by the total yaw.
				case "shake": m_yaw += arg == "" ? 30 : float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture); Input.gyro.attitude = Quaternion.Euler(0, m_yaw, 0); Frames(1); break;
				// Escape is held for one frame and released, giving one key press.
				case "escape": Input.SetKey(KeyCode.Escape, true); Frames(1); Input.SetKey(KeyCode.Escape, false); break;
				case "pick": IMGManager.select(Path.GetFullPath(arg)); Frames(1); break;
				case "page": Scenes.Manager.ChangeState(int.Parse(arg)); Frames(1); break;
				case "show": Show(); break;
				case "quit": break;
				// An unknown command prints the command list and returns early, like an unknown
				// button.
				default: Say("commands: " + Commands); return Flush();
			}
		}
		catch (Exception e) { Say("error: " + e); }
		// Frames and show are left out so they run exactly the frames that were asked for.
		if (cmd != "frames" && cmd != "show" && Scenes.CurrentPage == null) Frames(1);   // the new scene's first frame
		// Show already printed the location line, and after quit none is wanted.
		if (cmd != "show" && cmd != "quit") Status();
		Events();
		return Flush();
	}

	/// <summary>
	/// Returns 2 when the options are rejected, else 0. Reads standard input line by line until it
	/// ends, the line is "quit", or the game itself asks to quit.
	/// </summary>
	public static int Main(string[] args)
	{
		Host h;
		try { h = new Host(HostOptions.Parse(args)); }
		catch (ArgumentException e) { Console.Error.WriteLine(e.Message); return 2; }
		Console.Write(h.Opening);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// When input comes from a file or pipe, echoing each command keeps the transcript
			// readable.
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			Console.Write(h.Run(line));
			// This check comes after Run, so the output of the last command is printed before
			// leaving.
			if (line.Trim() == "quit" || Application.quitRequested) break;
		}
		return 0;
	}

	//------------------------------------------------------------------ what the player sees

	void Say(string s) { m_out.AppendLine(s); }
	/// <summary>
	/// Returns the collected text and empties the buffer for the next call.
	/// </summary>
	string Flush() { string s = m_out.ToString(); m_out.Clear(); return s; }

	/// Runs n frames; the screen shows the camera plane: the imported photo while it is on it, else the camera's picture.
	void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			var cam = Scenes.CurrentPage as MainMenuCameraPlayPage;
			// On the camera-play page, a Texture2D on the plane's material is shown. On any other
			// page, or when the plane holds no Texture2D, the camera picture is shown.
			Texture2D shown = cam != null && cam.m_PlaneMoviePlay.renderer.material.mainTexture is Texture2D photo ? photo : m_camera;
			Engine.ScreenPicture = shown;
			// The screen size is set to the shown picture's size every frame.
			Screen.width = shown.width; Screen.height = shown.height;
			Engine.Step();
		}
	}

	static readonly string[] s_sceneNames = { "loading", "main menu", "game" };
	static string Where()
	{
		Page p = Scenes.CurrentPage;
		// Math.Max maps the -1 of "no scene built yet" to index 0 ("loading"). The page is "-"
		// when the manager has no current page.
		return "scene " + Scenes.Index + " (" + s_sceneNames[Math.Max(0, Scenes.Index)] + "), page " + (p == null ? "-" : p.GetType().Name);
	}

	void Status()
	{
		// The HUD figures are added only while the game page is current.
		Say(Where() + (Scenes.CurrentPage is GameSceneGamePage ? " | " + Hud() : ""));
	}

	static IEnumerable<GameObject> OnPage()
	{
		Page p = Scenes.CurrentPage;
		// Keeps only active objects beneath the current page's root. With no current page the list
		// is empty.
		return p == null ? new GameObject[0] : Engine.SceneObjects.Where(go => go.activeInHierarchy && Scenes.Under(go, p.m_objRoot));
	}

	/// The buttons a finger can press on the current page; switches show their state.
	static IEnumerable<string> Buttons()
	{
		foreach (GameObject go in OnPage())
		{
			var b = go.GetComponent<UIButton>();
			var c = go.GetComponent<Collider>();
			// A button counts only when its UIButton is enabled and reports IsEnabled, and it has
			// an enabled collider.
			if (b == null || !b.enabled || !b.IsEnabled || c == null || !c.enabled) continue;
			// A switch is listed as name[on] or name[off], for example "skybox[on]". A plain
			// button is listed by its name alone.
			yield return b is UISwitchButton s ? go.name + "[" + (s.ButtonSwitchState == UISwitchButton.SwitchState.On ? "on" : "off") + "]" : go.name;
		}
	}

	static IEnumerable<string> Labels()
	{
		foreach (GameObject go in OnPage())
		{
			var t = go.GetComponent<TextMesh>();
			// Only labels with an enabled renderer and non-empty text are listed. Line breaks are
			// shown as " / " so each label stays on one line.
			if (t != null && go.renderer != null && go.renderer.enabled && !string.IsNullOrEmpty(t.text)) yield return "\"" + t.text.Replace("\n", " / ") + "\"";
		}
	}

	static string Hud()
	{
		var im = InstanceManager.GetInstance();
		var g = im.m_mgrGun;
		var play = Scenes.Play;
		// The radar figure counts enabled blips and the aliens figure counts visible aliens, so
		// both show what is on screen, not the pool sizes.
		return "hp " + g.HP.ToString("0") + "/" + g.m_hpMax.ToString("0") + ", bullets " + g.m_bulletCount + ", score " + im.m_scoreBox.Score
			+ ", crosshair " + (play.m_targetOn.IsVisible ? "on" : "off") + ", radar " + play.m_radar.m_listBlip.Count(b => b.enabled)
			+ ", aliens " + im.m_mgrLevel.m_listEnemy.Count(e => e.IsVisible);
	}

	/// Where a thing is, as the player turns to find it: degrees off the camera's heading and its distance.
	static string Bearing(Component c)
	{
		Vector3 p = c.transform.position;
		// Atan2(x, z) gives the object's heading from the world origin in degrees, clockwise from
		// +z. Subtracting the camera's yaw makes it relative to where the camera faces. The
		// distance is also measured from the origin.
		double a = Math.Atan2(p.x, p.z) * 180 / Math.PI - Scenes.MainCamera.transform.eulerAngles.y;
		// Brings the angle into the range -180 up to but not including 180. C# % keeps the sign,
		// so -200 becomes -200, then 340, then 340, then 160. An angle of 370 becomes 10, then
		// 550, then 190, then 10.
		a = ((a % 360) + 540) % 360 - 180;
		double d = Math.Sqrt(p.x * p.x + p.y * p.y + p.z * p.z);
		// A negative angle reads as left and a positive one as right, with the magnitude rounded
		// to whole degrees.
		return Math.Abs(a).ToString("0") + "° " + (a < 0 ? "left" : "right") + " " + d.ToString("0") + " away";
	}

	static string Onoff(bool b) { return b ? "on" : "off"; }

	/// <summary>
	/// Prints a full snapshot: where the player is, labels, buttons, then lines that depend on the
	/// current page type, then screen, Bluetooth, ad and quit state.
	/// </summary>
	void Show()
	{
		Say(Where());
		Say("labels: " + string.Join(" ", Labels()));
		Say("buttons: " + string.Join(" ", Buttons()));
		Page p = Scenes.CurrentPage;
		if (p is MainMenuPage mp) Say("camera feed: " + (mp.m_PlaneMoviePlay_bg.renderer.material.mainTexture != null ? "on" : "off"));
		if (p is MainMenuGalleryPage gal) Say("saved targets shown: " + gal.mTargetTexture.Count);
		if (p is MainMenuCameraPlayPage cam)
		{
			var tex = cam.m_PlaneMoviePlay.renderer.material.mainTexture;
			// The screen is "camera" for a WebCamTexture, "imported photo" for any other texture,
			// and "-" when there is none.
			Say("mask: " + (cam.m_cover.mainTexture == null ? "-" : cam.m_cover.mainTexture.name) + ", screen: " + (tex is WebCamTexture ? "camera" : tex != null ? "imported photo" : "-"));
		}
		if (p is GameSceneWeaponPage w)
			Say("bars: power " + w.m_listPowerBar.Count(b => b.renderer.enabled) + ", speed " + w.m_listSpeedBar.Count(b => b.renderer.enabled) + ", area " + w.m_listAreaBar.Count(b => b.renderer.enabled));
		if (p is GameSceneGamePage || p is GameScenePausePage)
		{
			var level = InstanceManager.GetInstance().m_mgrLevel;
			Say("play: " + Hud() + ", reload sign " + Onoff(Scenes.Play.m_reloadRenderer.enabled)
				+ ", glass cracks " + Scenes.Glass.Count(gc => gc.m_isShowingGlassCrash) + "/2, sky box " + Onoff(Scenes.SkyBox.enabled) + ", camera plane " + Onoff(Scenes.ARPlane.enabled));
			foreach (var e in level.m_listEnemy.Where(e => e.IsVisible))
				Say("  alien " + e.name + " " + (Enemy01FSMManager.State)e.m_manager.GetCurrentState() + " hp " + e.HP.ToString("0") + ", " + Bearing(e));
			foreach (var m in level.m_listMissile.Where(m => m.IsVisible)) Say("  missile " + Bearing(m));
			if (level.m_spGunItem.IsVisible) Say("  hidden item " + Bearing(level.m_spGunItem));
		}
		Say("screen: " + Screen.orientation + " " + Screen.width + "x" + Screen.height + "; bluetooth: initialised " + BLEPlugin.initializeCount + "x, gun " + (BLEPlugin.connectedGun ?? "-") + "; ads shown " + AdBuddizBinding.shownCount);
		if (Application.openedURLs.Count > 0) Say("URLs opened: " + string.Join(" ", Application.openedURLs));
		if (Application.quitRequested) Say("quit requested");
	}

	/// What happens outside the page: a web page opened, the app quitting, the feed dialog, a gun connected.
	void Events()
	{
		// Continues from the last reported index to the current end of the list, so only new URLs
		// are printed.
		for (; m_urls < Application.openedURLs.Count; m_urls++) Say("opened URL: " + Application.openedURLs[m_urls]);
		if (Application.quitRequested && !m_quit) Say("the game quits");
		m_quit = Application.quitRequested;
		// The assignment inside the message saves the new value, so the same message is not
		// printed again. The first non-null message is reported.
		if (FacebookManager.lastMessage != m_feed) Say("feed dialog: " + (m_feed = FacebookManager.lastMessage));
		if (BLEPlugin.connectedGun != m_gun) Say("bluetooth gun connected: " + (m_gun = BLEPlugin.connectedGun));
	}

	/// The picture the camera sees.
	static Texture2D LoadPicture(string file)
	{
		// The 2x2 size is only a starting size. LoadImage replaces the contents with the decoded
		// file and resizes the texture to match.
		var t = new Texture2D(2, 2);
		t.LoadImage(File.ReadAllBytes(file));
		return t;
	}
}
