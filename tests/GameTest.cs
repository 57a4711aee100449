// The shared start of every test: a fresh data folder, no script errors, the game's static events emptied as at an app start.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	static readonly Texture2D s_screen = Engine.ScreenPicture;
	protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	protected Host H;

	protected GameTest()
	{
		Debug.errors.Clear();
		Application.persistentDataPath = Dir;	// prefs a test stores before Boot are the earlier run's
		Engine.ScreenPicture = s_screen;
		Screen.orientation = ScreenOrientation.AutoRotation;
		// The plug-ins' events still hold the handlers of earlier tests' pages (most pages never unsubscribe); an app start has none.
		foreach (Type t in new[] { typeof(BLEManager), typeof(IMGManager), typeof(Prime31.GoogleIABManager) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
				if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
	}

	public void Dispose() { try { Directory.Delete(Dir, true); } catch (IOException) { } }

	/// Starts the app; the tutorial counts as seen unless asked otherwise.
	protected void Boot(string guns = "", bool marker = false, int lang = 0, bool tutorial = true)
	{
		if (tutorial) PlayerPrefs.SetInt("IsShownTutorial", 1);
		// a fresh start for what the game keeps in statics, as in a new process
		GameManager.m_isMultiplayer = false; GameManager.m_isHardwareGun = false; GameManager.m_Handler = 0;
		MainMenuHowToPlayPage.m_isForceMode = false; MainMenuSceneController.m_target = 0; GameSceneGamePage.m_level = 0;
		GameSceneWeaponPage.m_isEditPrimary = true; GameSceneUnlockPage.m_unlockGunIndex = 0;
		BluetoothManager.initialized = false; BLEPlugin.initializeCount = 0; BLEPlugin.connectedGun = null;
		AdBuddizBinding.shownCount = 0; FacebookManager.lastMessage = null; IMGPlugin.isOpen = false;
		Application.openedURLs.Clear(); Application.quitRequested = false;
		Input.touchCount = 0; Input.SetKey(KeyCode.Escape, false); Input.gyro.attitude = Quaternion.identity;
		H = new Host(new HostOptions { Data = Dir, Guns = guns.Split(',', StringSplitOptions.RemoveEmptyEntries), Marker = marker, Language = lang, Seed = 7 });
	}

	protected string Do(params string[] commands) => string.Concat(commands.Select(H.Run));
	protected void Right(int n) => Do(Enumerable.Repeat("click right", n).ToArray());

	/// Main menu, single or multiplayer, a target, the loading page's two seconds: the garage.
	protected void ToGarage(string mode = "sp", int marker = 1)
	{
		Do("click " + mode, "click marker" + marker, "frames 65");
		Assert.IsType<GameSceneGaragePage>(Scenes.CurrentPage);
	}

	/// On to play with the guns switched on in the garage; fast: the level's things come out 0.1 s apart.
	protected void Play(string mode = "sp", int marker = 1, bool fast = false, params int[] guns)
	{
		ToGarage(mode, marker);
		if (fast) Level.m_spawnInterval = 0.1f;
		Do(guns.Select(g => "click gun" + g).Append("click start").ToArray());
		Assert.IsType<GameSceneGamePage>(Scenes.CurrentPage);
	}

	/// Lets every alien of the level come out, then kills each with a hit of its HP.
	protected void ClearLevel()
	{
		Do("frames " + (int)(30 * Level.m_spawnInterval * Level.m_levelCount + 3));
		foreach (Enemy01 e in Level.m_listEnemy.Take(Level.m_levelCount)) e.Hurt(e.HP + e.m_tuning.m_armor);
		Do("frames 3");
		Assert.IsType<GameSceneClearPage>(Scenes.CurrentPage);
	}

	protected static GunManager Player => InstanceManager.GetInstance().m_mgrGun;
	protected static LevelManager Level => InstanceManager.GetInstance().m_mgrLevel;
	protected static int Score => InstanceManager.GetInstance().m_scoreBox.Score;
	protected static Enemy01 Alien(int i) => Level.m_listEnemy[i];
	protected static Enemy01FSMManager.State State(Enemy01 e) => (Enemy01FSMManager.State)e.m_manager.GetCurrentState();
	protected static void InFront(Enemy01 e, float z = 600) => e.transform.localPosition = new Vector3(0, 0, z);
	protected static T Page<T>() where T : Page => Assert.IsType<T>(Scenes.CurrentPage);
	protected static int Pref(string key) => PlayerPrefs.GetInt(key);
	/// The label of that name on the current page, else anywhere in the scene.
	protected static TextMesh Label(string name)
	{
		var all = Engine.SceneObjects.Where(g => g.name == name && g.activeInHierarchy).ToList();
		return (all.FirstOrDefault(g => Scenes.Under(g, Scenes.CurrentPage.m_objRoot)) ?? all.First()).GetComponent<TextMesh>();
	}
	protected static bool Active(Component c) => c.gameObject.activeSelf;

	/// A small picture file in the data folder; returns its name.
	protected string Png(string name, Color? c = null)
	{
		var t = new Texture2D(8, 8);
		for (int i = 0; i < 64; i++) t.SetPixel(i % 8, i / 8, c ?? Color.grey);
		File.WriteAllBytes(Path.Combine(Dir, name), t.EncodeToPNG());
		return name;
	}

	/// The end of every test: no script threw.
	protected static void Clean() => Assert.Empty(Debug.errors);
}
