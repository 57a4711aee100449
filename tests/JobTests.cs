// One test per job the game does, played through the host as a player would.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
	/// <summary>
	/// Boot alone reaches the main menu; the asserts check that start-up fixes the screen to
	/// landscape left, turns off the other autorotations and keeps the device awake.
	/// </summary>
	[Fact]
	public void StartLocksLandscapeAndGoesOnToTheMainMenu()
	{
		Boot();
		Assert.Contains("scene 1 (main menu), page MainMenuPage", H.Opening);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToLandscapeRight);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Clean();
	}

	/// <summary>
	/// Besides the feed and buttons, the bluetooth count must still be 1 after Start reloads the
	/// main menu scene, so a second initialisation on reload fails the test.
	/// </summary>
	[Fact]
	public void MainMenuShowsTheFeedAndButtonsInitialisesBluetoothOnceAndEscapeQuits()
	{
		Boot();
		var feed = Page<MainMenuPage>().m_PlaneMoviePlay_bg.renderer.material.mainTexture as WebCamTexture;
		Assert.True(feed.isPlaying);
		Assert.Contains("buttons: sp mp gallery settings", Do("show"));
		Do("click settings", "click hardware", "click start");	// Start reloads the main menu scene
		Page<MainMenuPage>();
		Assert.Equal(1, BLEPlugin.initializeCount);
		// Escape on the main menu must set Application.quitRequested, the flag that
		// Application.Quit sets.
		Assert.Contains("the game quits", Do("escape"));
		Assert.True(Application.quitRequested);
		Clean();
	}

	/// <summary>
	/// Boot with tutorial false leaves IsShownTutorial unset, so sp opens how-to-play in force mode
	/// with back and both arrows hidden, and only touches after ten frames turn pages.
	/// </summary>
	[Fact]
	public void FirstRunForcesTheTutorialThenGoesStraightToTargets()
	{
		Boot(tutorial: false);
		Do("click sp");
		var how = Page<MainMenuHowToPlayPage>();
		Assert.False(Active(how.m_btnBack) || Active(how.m_btnArrowLeft) || Active(how.m_btnArrowRight));
		Do("touch");	// within ten frames: ignored
		Assert.True(how.m_page1.enabled);
		Do("frames 10", "touch");
		Assert.True(how.m_page2.enabled && !how.m_page1.enabled);
		// The second counted touch ends the tutorial, stores IsShownTutorial as 1 and moves on to
		// target selection, and a later sp skips the tutorial.
		Do("frames 10", "touch");
		Page<SelectTargetsPage>();
		Assert.Equal(1, Pref("IsShownTutorial"));
		Do("click back", "click sp");
		Page<SelectTargetsPage>();
		Do("click back", "click gallery", "click back", "page 2");	// outside force mode
		// Opened from the gallery on its first page, how-to-play shows back and the right arrow
		// but no left arrow.
		Assert.True(Active(how.m_btnBack) && Active(how.m_btnArrowRight) && !Active(how.m_btnArrowLeft));
		Do("click right");
		Assert.True(how.m_page2.enabled && Active(how.m_btnArrowLeft));
		Do("click left");
		Assert.True(how.m_page1.enabled);
		Do("click back");
		Page<MainMenuPage>();
		Clean();
	}

	/// <summary>
	/// With guns GunA and GunB offered, marker 2 connects the first, stores 2 as the handler and
	/// shows one ad.
	/// </summary>
	[Fact]
	public void AMarkerConnectsTheFirstGunShowsAnAdAndLoadsTheGameAfterTwoSeconds()
	{
		Boot("GunA,GunB");
		Assert.Contains("bluetooth gun connected: GunA", Do("click sp", "click marker2"));
		Page<MainMenuLoadingPage>();
		Assert.Equal(2, GameManager.m_Handler);
		Assert.Equal(1, AdBuddizBinding.shownCount);
		// At 30 frames a second, the rate ClearLevel assumes, 55 frames is under the two-second
		// wait, so the scene is still 1; ten more, 65 in all, pass it and scene 2 opens on the
		// garage.
		Do("frames 55");
		Assert.Equal(1, Scenes.Index);
		Do("frames 10");
		Assert.Equal(2, Scenes.Index);
		Page<GameSceneGaragePage>();
		Clean();
	}

	/// <summary>
	/// Hurt(100) empties the health, and two frames later the scene manager is in state 4 with the
	/// score page showing the records stored during play.
	/// </summary>
	[Fact]
	public void MultiplayerSetsTheFlagAndGameOverShowsTheScorePage()
	{
		Boot();
		Play("mp");
		Assert.True(GameManager.m_isMultiplayer);
		PlayerPrefs.SetString("MultiRecord", "{\"Ann\":120}");
		Player.Hurt(100);
		Do("frames 2");
		Assert.Equal(4, Scenes.Manager.GetCurrentState());
		Page<GameSceneScorePage>();
		Assert.Equal("Ann - 120\n", Label("records").text);	// the score page's own update
		Clean();
	}

	/// <summary>
	/// Settings start with skybox off and 360 on; each click flips one, back stores them as 1 and
	/// 0, and the reopened page shows them flipped.
	/// </summary>
	[Fact]
	public void SettingsSwitchesAreSavedOnBack()
	{
		Boot();
		Assert.Contains("skybox[off] 360[on] aboutus thegun hardware", Do("click settings", "show"));
		Do("click skybox", "click 360", "click back");
		Page<MainMenuPage>();
		Assert.Equal(1, Pref("IsEnableSkybox"));
		Assert.Equal(0, Pref("IsEnable360Degree"));
		Assert.Contains("skybox[on] 360[off]", Do("click settings", "show"));
		Clean();
	}

	/// <summary>
	/// Web adds exactly one URL; back from about-us returns to the settings page, while menu goes
	/// to the main menu.
	/// </summary>
	[Fact]
	public void AboutUsOpensTheWebPageAndLeadsBack()
	{
		Boot();
		Do("click settings", "click aboutus");
		Page<MainMenuAboutUsPage>();
		Assert.Contains("opened URL: http", Do("click web"));
		Assert.Single(Application.openedURLs);
		Do("click back");
		Page<MainMenuPausePage>();
		Do("click aboutus", "click menu");
		Page<MainMenuPage>();
		Clean();
	}

	[Fact]
	public void TheGunPageInformsAndGoesBackToSettings()
	{
		Boot();
		Assert.Contains("\"The gun:", Do("click settings", "click thegun", "show"));
		Page<MainMenuHardwarePage>();
		Do("click back");
		Page<MainMenuPausePage>();
		Clean();
	}

	/// <summary>
	/// Six guns are offered but only the first five names show; the button indexes count from zero,
	/// so gun1 switches on G2 and switches G1 off.
	/// </summary>
	[Fact]
	public void HardwareListsFiveGunsAndStartConnectsThePickedOne()
	{
		Boot("G1,G2,G3,G4,G5,G6");
		Do("click settings", "click hardware");
		var hw = Page<HardwarePage>();
		Assert.Equal(new[] { "G1", "G2", "G3", "G4", "G5" }, hw.m_listGunsName.Where(t => t.renderer.enabled).Select(t => t.text));
		Do("click gun1");
		Assert.Equal(UISwitchButton.SwitchState.On, hw.m_listGunsButton[1].ButtonSwitchState);
		Assert.Equal(UISwitchButton.SwitchState.Off, hw.m_listGunsButton[0].ButtonSwitchState);
		Assert.Contains("bluetooth gun connected: G2", Do("click start"));
		Page<MainMenuPage>();
		ToGarage();	// the loading page keeps the picked gun
		Assert.Equal("G2", BLEPlugin.connectedGun);
		Clean();
	}

	/// <summary>
	/// The first name points at a text file, so four names give four slots: buttons 0 to 3 are
	/// enabled and button 4 is not.
	/// </summary>
	[Fact]
	public void GalleryShowsSavedTargetsAndDeletesTheSelected()
	{
		File.WriteAllText(Path.Combine(Dir, "x"), "not a picture");
		string[] names = { "x", Png("a"), Png("b"), Png("c") };
		PlayerPrefsX.SetStringArray("Saved_Targets", names);
		Boot();
		// Delete with nothing selected while the first load runs: that load stops, nothing is shown twice
		Assert.Contains("saved targets shown: 4", Do("click gallery", "click delete", "frames 5", "show"));
		var gal = Page<MainMenuGalleryPage>();
		Assert.True(gal.m_buttonList[3].enabled);
		Assert.False(gal.m_buttonList[4].enabled);
		int b = gal.mTargetTexture.FindIndex(t => t.name == "b");	// x, unreadable, keeps its slot
		// After b is deleted, the stored list and the loaded textures both drop to three, keeping
		// the order x, a, c.
		Do("click target" + b, "click delete", "frames 5");
		Assert.Equal(new[] { "x", "a", "c" }, PlayerPrefsX.GetStringArray("Saved_Targets"));
		Assert.Equal(3, gal.mTargetTexture.Count);
		Do("click camera");
		Page<MainMenuCameraPlayPage>();
		Clean();
	}

	/// <summary>
	/// The photo is an 8 by 8 red picture in the data folder, imported through the pick command;
	/// the saved target must keep its colour.
	/// </summary>
	[Fact]
	public void CameraChoosesMasksSnapsRetakesSwitchesAndImports()
	{
		string photo = Path.Combine(Dir, Png("photo.png", new Color(1, 0, 0, 1)));
		Boot();
		Do("click gallery", "click camera", "frames 2");
		var cam = Page<MainMenuCameraPlayPage>();
		Assert.Equal("mask1", cam.m_cover.mainTexture.name);
		// The masks wrap: left from mask1 gives mask9, and right twice from there gives mask1,
		// then mask2.
		Do("click mask_left");
		Assert.Equal("mask9", cam.m_cover.mainTexture.name);
		Do("click mask_right", "click mask_right");
		Assert.Equal("mask2", cam.m_cover.mainTexture.name);
		Do("click switch", "frames 2");
		Assert.Equal("Front Camera", ((WebCamTexture)cam.m_PlaneMoviePlay.renderer.material.mainTexture).deviceName);
		// Snap swaps the snap buttons for the preview buttons, and retake swaps them back.
		Do("click snap");
		Assert.True(cam.m_PreviewButtons.activeSelf && !cam.m_SnapButtons.activeSelf);
		Do("click retake");
		Assert.True(cam.m_SnapButtons.activeSelf && !cam.m_PreviewButtons.activeSelf);
		Do("click back");
		Page<MainMenuGalleryPage>();
		Do("click camera", "frames 2");
		Assert.Contains("screen: imported photo", Do("click import", "pick " + photo, "frames 2", "show"));
		Do("click confirm", "frames 3");
		Page<MainMenuGalleryPage>();
		var saved = new Texture2D(2, 2);
		saved.LoadImage(File.ReadAllBytes(Path.Combine(Dir, PlayerPrefsX.GetStringArray("Saved_Targets").Single())));
		Assert.Equal(new Color(1, 0, 0, 1), saved.GetPixel(128, 128));	// the photo's pixel at the centre
		Clean();
	}

	/// <summary>
	/// Runs once with the skybox pref 0 and once with 1; the garage must show exactly one of skybox
	/// and camera feed, matching the pref.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void GameLoadingAppliesSkyBoxOrCameraFeedThenOpensTheGarage(bool sky)
	{
		PlayerPrefs.SetInt("IsEnableSkybox", sky ? 1 : 0);
		Boot();
		ToGarage();
		Assert.Equal(sky, Scenes.SkyBox.enabled);
		Assert.Equal(!sky, Scenes.ARPlane.enabled);
		Clean();
	}

	/// <summary>
	/// Back from the garage leads to the main menu and a second trip still works; the two guns
	/// clicked go in order, so gun 0 is in hand and gun 1 waits.
	/// </summary>
	[Fact]
	public void GarageStartsWithTheChosenGunsAndBackLeaves()
	{
		PlayerPrefs.SetInt("unlock_level", 2);	// guns 0 and 1 open
		Boot();
		ToGarage();
		Do("click back");
		Page<MainMenuPage>();
		ToGarage();
		Assert.Equal("Level 3", Label("level").text);
		Assert.Contains("no button 'gun2'", Do("click gun2"));	// locked
		Do("click gun0", "click gun1", "click start");
		Page<GameSceneGamePage>();
		Assert.Equal(new[] { 0, 1 }, Player.playerSelect4Gun);
		Assert.Equal(0, Player.CurrentGunIndex);
		Assert.Equal(1, Player.InactiveGunIndex);
		Clean();
	}

	/// <summary>
	/// Unlock level 2 gives a five-alien level with only the first alien out at the start; InFront
	/// puts it at z 600 so that the first shot hits.
	/// </summary>
	[Fact]
	public void PlaySpawnsShootsHitsScoresSwitchesReloadsAndShowsTheHud()
	{
		PlayerPrefs.SetInt("unlock_level", 2);
		Boot();
		Play(guns: new[] { 0, 1 });
		Assert.Equal(5, Level.m_levelCount);	// 3 + level 2
		Assert.True(Alien(0).IsVisible && !Alien(1).IsVisible);
		InFront(Alien(0));
		Assert.Contains("bullets 29, score 0, crosshair on, radar 1", Do("click shoot"));
		Do("frames 8");
		Assert.Equal(10, Alien(0).HP);
		Assert.Equal(10, Score);
		Do("fire 2");
		Assert.Equal(1, Player.CurrentGunIndex);
		Assert.Equal(20, Player.m_bulletCount);
		// Gun 0 kept its 29 bullets while gun 1 was in hand, so one pull after switching back
		// shows 28.
		Do("click switch", "frames 20", "fire 1");
		Assert.Equal(0, Player.CurrentGunIndex);
		Assert.Equal("28", Scenes.Play.m_bulletTextMesh.text);
		// Shaking reloads gun 0 to its full 30.
		Do("shake");
		Assert.Equal(30, Player.m_bulletCount);
		Player.Hurt(25);
		Do("frames 4");	// the gyro settles
		// Hurt(25) from full health leaves three quarters, so the bar reads 0.75.
		Assert.Equal(0.75f, Scenes.Play.m_bar.NormalizedValue, 3);
		while (Player.m_bulletCount > 0) Player.DeductBullet();
		Assert.Contains("reload sign on", Do("frames 1", "show"));
		Clean();
	}

	/// <summary>
	/// The pause lasts 30 frames, one second at 30 frames a second, so the paused time must total
	/// between 1 and 1.1 seconds, and the alien must not move meanwhile.
	/// </summary>
	[Fact]
	public void PauseStopsTheLevelAppliesSwitchesShowsHelpAndLeavesOutPausedTime()
	{
		Boot();
		Play();
		Do("click pause");
		Page<GameScenePausePage>();
		Vector3 at = Alien(0).transform.localPosition;
		Do("frames 30", "click skybox");
		Assert.Equal(at, Alien(0).transform.localPosition);
		Do("click back");
		Page<GameSceneGamePage>();
		Assert.InRange(GameSceneGamePage.m_pauseTimeTotal, 1f, 1.1f);
		Assert.True(Scenes.SkyBox.enabled && !Scenes.ARPlane.enabled);
		Assert.Equal(1, Pref("IsEnableSkybox"));
		Do("click pause", "click howtoplay");
		var pause = Page<GameScenePausePage>();
		Assert.True(pause.m_howtoplay.enabled);
		Assert.False(Active(pause.m_buttonMainMenu));
		Do("click back", "click pause");
		Assert.True(pause.m_logo.enabled);	// back on after the overlay hid it
		Do("click menu");
		Page<MainMenuPage>();
		// A second game in the same test: had the first game's page stayed subscribed, the trigger
		// event would hold two handlers.
		Play();
		var fired = (Delegate)typeof(BLEManager).GetField("firedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
		Assert.Single(fired.GetInvocationList());	// the left game's page no longer hears the trigger
		Clean();
	}

	/// <summary>
	/// One hit scores 10 points, shown on the game over page and in the shared message with the
	/// level; replay returns to scene 2, and a second death still reaches the menu.
	/// </summary>
	[Fact]
	public void GameOverShowsTheScoreSharesReplaysAndGoesToTheMenu()
	{
		Boot();
		Play();
		InFront(Alien(0));
		Do("click shoot", "frames 8");
		Player.Hurt(100);
		Do("frames 1");
		Assert.Equal("10 points", Page<GameSceneGameOverPage>().m_textMeshPoints.text);
		Assert.Contains("feed dialog: I got 10 points in", Do("click share"));
		Assert.EndsWith(" level 1!", FacebookManager.lastMessage);
		Do("click replay");
		Assert.Equal(2, Scenes.Index);
		Do("click start");
		Player.Hurt(100);
		Do("frames 1", "click menu");
		Page<MainMenuPage>();
		Clean();
	}

	/// <summary>
	/// With full health and fast spawning, the perfect and time medals are stored as 1, the special
	/// gun medal stays 0, and unlock_level becomes 1.
	/// </summary>
	[Fact]
	public void LevelClearEarnsStoresAndShowsMedalsUnlocksTheNextLevelAndShares()
	{
		Boot();
		Play(fast: true);
		ClearLevel();
		var clear = Page<GameSceneClearPage>();
		Assert.Equal(1, Pref("MedalPerfect0"));
		Assert.Equal(1, Pref("MedalTime0"));
		Assert.Equal(0, Pref("MedalSPGun0"));
		Assert.True(clear.m_medalPerfectRenderer.enabled && clear.m_medalTimeRenderer.enabled && !clear.m_medalSPGunRenderer.enabled);
		Assert.Equal(1, Pref("unlock_level"));
		Do("click share");
		Assert.EndsWith("! Earned Perfect Health, Fast Gamer medals!", FacebookManager.lastMessage);
		Do("click menu");
		Page<MainMenuPage>();
		Play(fast: true);
		Assert.Equal(4, Level.m_levelCount);	// level 2 now
		// With four aliens 0.1 s apart, ClearLevel runs 30 × 0.1 × 4 + 3 = 15 frames before
		// killing them.
		ClearLevel();
		Do("click replay");	// level 2 opens gun 1: the unlock page first
		Page<GameSceneUnlockPage>();
		Assert.Equal(2, Pref("unlock_level"));
		Clean();
	}

	/// <summary>
	/// Among the ten gun pictures only index 1 shows; done returns to the main menu and resets
	/// GameSceneGamePage.m_level to 0.
	/// </summary>
	[Fact]
	public void UnlockPageShowsTheNewGunAndDoneGoesToTheMenu()
	{
		PlayerPrefs.SetInt("unlock_level", 1);
		Boot();
		Play(fast: true);
		ClearLevel();
		Do("click menu");
		var unlock = Page<GameSceneUnlockPage>();
		Assert.Equal(new[] { 1 }, Enumerable.Range(0, 10).Where(i => unlock.m_listGunsRenderer[i].renderer.enabled));
		Do("click done");
		Page<MainMenuPage>();
		Assert.Equal(0, GameSceneGamePage.m_level);
		Clean();
	}

	/// <summary>
	/// After twelve frames the weapon page's bars read power 2, speed 3 and area 2 for Crush.
	/// </summary>
	[Fact]
	public void WeaponPageBrowsesWithStatBarsAndEquipsIntoEitherSlot()
	{
		PlayerPrefs.SetInt("unlock_level", 2);
		Boot();
		ToGarage();
		Do("page 7");
		var w = Page<GameSceneWeaponPage>();
		Assert.Contains("bars: power 2, speed 3, area 2", Do("frames 12", "show"));
		Assert.Equal("Crush", w.m_textMeshName.text);
		Do("click left");
		Assert.Equal("Strike", w.m_textMeshName.text);
		// The gun shown after left, right, right is equipped as primary, which is gun 1.
		Do("click right", "click right", "click equip");
		Page<GameSceneGaragePage>();
		Assert.Equal(1, Player.m_primaryWeapon);
		// Setting the flag directly opens the page for the secondary slot, and at start the
		// primary gun is in hand.
		GameSceneWeaponPage.m_isEditPrimary = false;
		Do("page 7", "click equip");	// the empty slot opens on gun 0
		Assert.Equal(0, Player.m_secondaryWeapon);
		Do("click start");
		Assert.Equal(1, Player.CurrentGunIndex);
		Assert.Equal(0, Player.InactiveGunIndex);
		Clean();
	}

	/// <summary>
	/// The store reports that payments are unavailable, so done is disabled and hidden and no buy
	/// button shows; a failed purchase changes the message.
	/// </summary>
	[Fact]
	public void ShopAsksTheStoreHidesBuyWhenUnpaidAndGoesBack()
	{
		Boot();
		ToGarage();
		Do("page 8");
		var shop = Page<GameSceneBillingPage>();
		Assert.Equal("Cannot make in app payments!", shop.m_textMessage.text);
		Assert.False(shop.m_buttonDone.IsEnabled || shop.m_buttonDone.m_UIImageNormal.IsVisible);
		Assert.DoesNotContain("buy", Do("show"));
		Prime31.GoogleIAB.purchaseProduct("pack");
		Assert.Equal("Purchase Failed!", shop.m_textMessage.text);
		Do("click back");
		Page<GameSceneGaragePage>();
		Clean();
	}

	/// <summary>
	/// The stored records mix a number and a string, and both print as name - value lines; done
	/// turns multiplayer off.
	/// </summary>
	[Fact]
	public void ScorePageListsTheRecordsAndDoneLeavesTheNetwork()
	{
		Boot();
		Play("mp");
		PlayerPrefs.SetString("MultiRecord", "{\"Ann\":120,\"Bob\":\"80\"}");
		Do("page 11");
		Assert.Equal("Ann - 120\nBob - 80\n", Label("records").text);
		Do("click done");
		Page<MainMenuPage>();
		Assert.False(GameManager.m_isMultiplayer);
		Clean();
	}

	/// <summary>
	/// Each snap writes the next numbered PNG into the data folder, which is persistentDataPath,
	/// starting at screenshot0.
	/// </summary>
	[Fact]
	public void CameraPageSavesNumberedScreenshotsAndGoesBack()
	{
		Boot();
		ToGarage();
		Do("page 10", "click snap", "click snap");
		Assert.True(File.Exists(Path.Combine(Dir, "screenshot0.png")) && File.Exists(Path.Combine(Dir, "screenshot1.png")));
		Do("click back");
		Page<MainMenuPage>();
		Clean();
	}

	/// <summary>
	/// With marker on, a death shows the AR game over page, and done returns to target selection
	/// rather than the menu.
	/// </summary>
	[Fact]
	public void ARGameOverShowsTheScoreSharesAndReturnsToTargets()
	{
		Boot(marker: true);
		Play();
		Player.Hurt(100);
		Do("frames 1");
		var over = Page<GameSceneARGameOverPage>();
		Assert.Equal("0 points", over.m_textMeshPoints.text);
		Assert.True(over.m_textMeshGameOver1.renderer.enabled && over.m_textMeshGameOver2.renderer.enabled);
		Assert.Contains("feed dialog: I got 0 points in", Do("click share"));
		Do("click done");
		Page<SelectTargetsPage>();
		Clean();
	}

	/// <summary>
	/// Page 9 is left at once: its root is back at the invisible position, play is showing and the
	/// first alien is out.
	/// </summary>
	[Fact]
	public void VideoPagePassesStraightOnToPlay()
	{
		Boot();
		ToGarage();
		Do("page 9");
		Page<GameSceneGamePage>();
		Assert.Equal(global::Page.s_posPageInvisible, Scenes.Manager.m_pages[9].m_objRoot.transform.localPosition);
		Assert.True(Alien(0).IsVisible);
		Clean();
	}

	/// <summary>
	/// Marker 2 lights only hint 2 of four and places the first alien near x 0, z 600; after 20
	/// frames the missile and the special gun item are out at height 0.
	/// </summary>
	[Fact]
	public void MarkerModeShowsTheHintSpawnsAtTheBossMarkerWithoutVerticalDrift()
	{
		Boot(marker: true);
		Play(marker: 2, fast: true);
		Assert.Equal(new[] { 2 }, Enumerable.Range(0, 4).Where(i => Scenes.Play.m_ARHintsList[i].enabled));
		Vector3 p = Alien(0).transform.localPosition;
		Assert.True(Mathf.Abs(p.x) < 3 && Mathf.Abs(p.z - 600) < 3, p.ToString());
		Do("frames 20");
		Enemy01 missile = Level.m_listMissile[0], item = Level.m_spGunItem;
		Assert.True(missile.IsVisible && item.IsVisible);
		Assert.Equal(0f, missile.transform.localPosition.y, 3);
		Assert.Equal(0f, item.transform.localPosition.y, 3);
		Clean();
	}

	/// <summary>
	/// Language 1 is Chinese: the version label gets its Chinese text and size 0.8, and the sp
	/// button uses the very texture object of the Chinese art.
	/// </summary>
	[Fact]
	public void ChineseTextsSizesAndArtOnTheLabelsAndThePauseSwitches()
	{
		Boot(lang: 1);
		TextMesh version = Label("version");
		Assert.Equal("版本 1.0", version.text);
		Assert.Equal(0.8f, version.characterSize);
		Texture sp = Page<MainMenuPage>().m_btnSP.m_UIImageNormal.renderer.material.mainTexture;
		Assert.Same(LanguageManager.GetTexture("sp_button_off", Language.Chinese), sp);
		Assert.NotSame(LanguageManager.GetTexture("sp_button_off", Language.English), sp);
		Play();
		Do("click pause");
		Assert.Equal("360度视角", Label("360_text").text);
		Assert.Equal("太空视野", Label("skybox_text").text);
		Clean();
	}

	/// <summary>
	/// The second Boot uses the same data folder and, with tutorial false, sets no pref, so every
	/// profile value checked comes from the first run's clicks and saved photo.
	/// </summary>
	[Fact]
	public void ProfileKeepsSwitchesTutorialAndTargetsAcrossARestart()
	{
		Boot(tutorial: false);
		Do("click settings", "click skybox", "click 360", "click back");
		Do("click sp", "frames 10", "touch", "frames 10", "touch", "click back");
		Do("click gallery", "click camera", "frames 2", "click snap", "click confirm", "frames 3");
		Page<MainMenuGalleryPage>();
		Boot(tutorial: false);
		Profile profile = Page<MainMenuPage>().m_profile;
		Assert.True(profile.EnableSkyBox);
		Assert.False(profile.Enable360Degree);
		Assert.True(profile.IsShownTutorial);
		Assert.Single(profile.SavedTargets);
		Do("click sp");
		Page<SelectTargetsPage>();
		Clean();
	}

	/// <summary>
	/// The glass starts uncracked; after a 45 hit only the first glass cracks, after 30 more the
	/// second shows its second crack, and turning the skybox off in pause brings the camera feed
	/// back.
	/// </summary>
	[Fact]
	public void BillboardsFaceTheCameraGlassCracksShowAndHideAndARModeSwitches()
	{
		PlayerPrefs.SetInt("IsEnableSkybox", 1);
		Boot();
		Play();
		Assert.DoesNotContain(Scenes.Glass, g => g.m_crash1.renderer.enabled || g.m_isShowingGlassCrash);
		Do("shake 40", "frames 1");
		Transform sprite = Alien(0).GetComponentInChildren<Billboard>().m_transform;
		Assert.Equal(220f, sprite.localEulerAngles.y, 2);
		Player.Hurt(45);
		Do("frames 1");
		Assert.True(Scenes.Glass[0].m_isShowingGlassCrash && !Scenes.Glass[1].m_isShowingGlassCrash);
		Player.Hurt(30);
		Do("frames 1");
		Assert.True(Scenes.Glass[1].m_crash2.renderer.enabled);
		Assert.True(Scenes.SkyBox.enabled && !Scenes.ARPlane.enabled);
		Do("click pause", "click skybox", "click back");	// the switch off: the camera feed
		Assert.True(!Scenes.SkyBox.enabled && Scenes.ARPlane.enabled);
		Clean();
	}
}
