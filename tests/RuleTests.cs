// The rules the jobs rest on, one path each, and the error paths the code checks.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Prime31;
using UnityEngine;
using Xunit;
using S = Enemy01FSMManager.State;

/// <summary>
/// Each test calls Boot before it drives the game through Do commands and asserts, and calls Clean
/// at the end; some set stored preferences or the screen picture before Boot so the game starts
/// from them.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void Enemy01HurtPointsPerHitArmourAndTheDeathBonusOnce()
	{
		Boot();
		Play();
		Enemy01 e = Alien(0);
		e.m_tuning.m_armor = 4;
		e.Hurt(10);
		// With armour 4, a hit of 10 takes 6, so the alien starts at 20 HP and is left with 14;
		// each hit scores 10 whether or not it gets through.
		Assert.Equal((14f, 10, S.Hurt), (e.HP, Score, State(e)));
		e.Hurt(3);	// all taken by the armour, points still
		Assert.Equal((14f, 20), (e.HP, Score));
		// 18 minus the armour's 4 is exactly the 14 left.
		e.Hurt(18);
		Assert.Equal((0f, 80), (e.HP, Score));	// 10 for the hit, 50 for the death
		// HP and score change inside Hurt at once, but the switch to Die shows only after a frame.
		Do("frames 1");
		Assert.Equal(S.Die, State(e));
		e.Hurt(10);	// dying: ignored
		Assert.Equal((0f, 80, S.Die), (e.HP, Score, State(e)));
		Do("frames 40");
		Assert.False(e.IsVisible);
		int dead = 0;
		// The handler is added after the first death, so a count of 1 means the second death is
		// reported exactly once.
		e.OnEnemyDeadHandler += _ => dead++;
		e.StartMove();	// back from the pool, it dies again: fades, is hidden and tells so again
		e.Hurt(20);
		Do("frames 40");
		Assert.Equal((1, false), (dead, e.IsVisible));
		Clean();
	}

	[Fact]
	public void EnemyMovesChargesAttacksAndIsHurtIntoMoveDieOrAFrozenHurt()
	{
		Boot();
		Play();
		Enemy01 e = Alien(0);
		// A chance of 1 makes the first frame pick Charge; setting it to -1 afterwards keeps a new
		// charge from starting once this one ends.
		e.m_tuning.m_chanceAttack = 1;
		e.m_tuning.m_chargeTime = 0.5f;
		Do("frames 1");
		Assert.Equal(S.Charge, State(e));
		e.m_tuning.m_chanceAttack = -1;
		Do("frames 10");
		// The 0.5 s charge ends between the tenth and twentieth frame, and only then does the
		// 5-point attack land.
		Assert.Equal((S.Charge, 100f), (State(e), Player.HP));
		Do("frames 10");
		Assert.Equal((S.Move, 95f), (State(e), Player.HP));	// attacked once, back to move
		// Without armour the damage adds up as 5 + 5 + 10 = 20, the alien's full HP, so only the
		// last hit kills; a plain hurt is back to Move within one frame.
		e.Hurt(5);
		Do("frames 1");
		Assert.Equal(S.Move, State(e));
		e.Hurt(5);
		// The freeze keeps the alien in Hurt for at least ten frames, and it is back to Move by
		// twenty.
		e.Fraze(0.5f);
		Do("frames 10");
		Assert.Equal(S.Hurt, State(e));
		Do("frames 10");
		Assert.Equal(S.Move, State(e));
		e.Hurt(10);
		Do("frames 1");
		Assert.Equal(S.Die, State(e));
		Clean();
	}

	[Fact]
	public void MissileExplodesNearThePlayerOrWhenItsColliderIsShot()
	{
		PlayerPrefs.SetInt("unlock_level", 2);	// two missiles
		Boot();
		Play(fast: true);
		Do("frames 12");
		Missile near = Level.m_listMissile[0], shot = Level.m_listMissile[1];
		Assert.True(near.IsVisible && shot.IsVisible);
		// Moving the missile close to the player sets it off: 10 damage, 100 down to 90, and it
		// hides.
		near.transform.localPosition = new Vector3(0, 0, 50);
		Do("frames 2");
		Assert.Equal(90f, Player.HP);
		Assert.False(near.IsVisible);
		InFront(shot);
		shot.Hurt(10);	// not through its collider: ignored
		Assert.True(shot.IsVisible);
		// A shot through the collider hides the missile without hurting the player, so HP stays at
		// 90.
		Do("click shoot", "frames 8");
		Assert.False(shot.IsVisible);
		Assert.Equal(90f, Player.HP);
		Clean();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SPGunItemDiesOfOneHitSettingTheFlagOrOfOldAge(bool shoot)
	{
		Boot();
		Play(fast: true);
		Do("frames 10");
		SPGunItem item = Level.m_spGunItem;
		Assert.True(item.IsVisible);
		// Shot, the item sets the player's flag and shows the hidden-object renderer; left alone,
		// it disappears between frame 110 and frame 135 with both left off.
		if (shoot)
		{
			InFront(item);
			Do("click shoot", "frames 8");
		}
		else
		{
			Do("frames 100");
			Assert.True(item.IsVisible);
			Do("frames 25");	// four seconds up
		}
		Assert.False(item.IsVisible);
		Assert.Equal(shoot, Player.m_isHitSPGunItem);
		Assert.Equal(shoot, Scenes.Play.m_gotHiddenObjectRenderer.enabled);
		int dead = 0;
		item.OnEnemyDeadHandler += _ => dead++;
		Do("frames 30");
		item.StartMove();	// back from the pool, it dies again
		// A single point of damage is enough to kill it.
		item.Hurt(1);
		Do("frames 2");
		Assert.Equal((1, false), (dead, item.IsVisible));
		Clean();
	}

	[Fact]
	public void GunCoolsDownSpendsABulletPerTemplateAndCrossFireFlips()
	{
		Boot();
		Play();
		Bullet template = Player.m_currentGun.m_listBullet[0];
		int Clones() => Engine.SceneObjects.Count(g => g.name == "Bullet(Clone)");
		Do("click shoot");
		// Of 30 bullets, one shot spends one, makes one clone and flips the template's flip flag;
		// the next shot flips it back.
		Assert.Equal((29, true, 1), (Player.m_bulletCount, template.m_flipHorizontal, Clones()));
		Do("click shoot");	// still charging
		Assert.Equal(29, Player.m_bulletCount);
		Do("frames 15", "click shoot");
		Assert.Equal((28, false), (Player.m_bulletCount, template.m_flipHorizontal));
		// The same template listed twice makes a shot spend two bullets and make two clones, 28
		// down to 26.
		Player.m_currentGun.m_listBullet.Add(template);
		Do("frames 15", "click shoot");
		Assert.Equal((26, 2), (Player.m_bulletCount, Clones()));
		Clean();
	}

	[Fact]
	public void BulletHitsOnceAtItsHitFrame()
	{
		PlayerPrefs.SetInt("unlock_level", 4);	// gun 2, whose bullet stays for its after-effect
		Boot();
		Play(guns: 2);
		// Slowing the sprite keeps frame 6 on screen over several game frames, yet the damage
		// lands once, 100 down to 80.
		Player.m_currentGun.m_listBullet[0].m_sprite.fps = 10;	// the hit frame lasts three frames
		Enemy01 e = Alien(0);
		e.m_hp = 100;
		InFront(e);
		Do("click shoot");
		Bullet b = Engine.SceneObjects.Single(g => g.name == "Bullet(Clone)").GetComponent<Bullet>();
		int hits = 0, atFrame = -1, shown = 0;
		for (int i = 0; i < 40; i++)
		{
			float hp = e.HP;
			int frame = b.m_sprite.frameIndex;
			Do("frames 1");
			if (frame == 6) shown++;
			if (e.HP != hp) { hits++; atFrame = frame; }
		}
		Assert.Equal((1, 6, 80f), (hits, atFrame, e.HP));
		Assert.True(shown > 1);
		Clean();
	}

	[Fact]
	public void LevelClearsOnlyWhenEveryAlienOfTheLevelIsDead()
	{
		Boot();
		Play(fast: true);
		Do("frames 10");
		// 20 damage kills each alien and 1 kills the item; the player keeps 1 HP, so the game goes
		// on.
		Alien(0).Hurt(20);
		Alien(1).Hurt(20);
		Level.m_spGunItem.Hurt(1);
		Player.Hurt(99);
		Do("frames 3");
		Page<GameSceneGamePage>();	// a missile and an alien left, 1 HP
		// Killing the last alien clears the level while the missile is still up, so the missile is
		// not needed for the clear.
		Alien(2).Hurt(20);
		Do("frames 3");
		Page<GameSceneClearPage>();
		Clean();
	}

	[Fact]
	public void GameOverComesAtZeroHpAndStopsTheTrigger()
	{
		Boot();
		Play();
		// 60 + 60 = 120 exceeds the 100 HP, and HP stops at 0 rather than going below it.
		Player.Hurt(60);
		Player.Hurt(60);
		Assert.Equal(0f, Player.HP);
		Do("frames 1");
		Page<GameSceneGameOverPage>();
		// After game over the trigger spends nothing, so the count stays at 30.
		Do("fire 1");
		Assert.Equal(30, Player.m_bulletCount);
		Clean();
	}

	[Fact]
	public void ClearPageMedalsAndTheGunUnlockThreshold()
	{
		PlayerPrefs.SetInt("unlock_level", 3);
		Boot();
		Play(fast: true);
		// Losing any HP costs the perfect medal, and moving the start time 100 back costs the time
		// medal; only the hidden-object medal is stored for level 3.
		Player.Hurt(10);	// no perfect medal
		Player.m_levelStartTime -= 100;	// no time medal
		Player.m_isHitSPGunItem = true;
		ClearLevel();
		var c = Page<GameSceneClearPage>();
		Assert.Equal((0, 0, 1), (Pref("MedalPerfect3"), Pref("MedalTime3"), Pref("MedalSPGun3")));
		Assert.True(c.m_medalSPGunRenderer.enabled && !c.m_medalSPGunRendererOff.enabled);
		Assert.True(!c.m_medalPerfectRenderer.enabled && c.m_medalPerfectRendererOff.enabled && c.m_medalTimeRendererOff.enabled);
		// Clearing level 3 raises the unlock level to 4 and unlocks the ARM gun, both in
		// preferences and in the player's unlock state.
		Assert.Equal((1, 4), (Pref("ARMUnlocked"), Pref("unlock_level")));
		Assert.True(Player.m_gunsUnlockState[GunManager.ARM_GUN]);
		Do("click share");
		Assert.EndsWith("! Earned Hidden Object medal!", FacebookManager.lastMessage);
		Assert.Equal(2, GameSceneUnlockPage.m_unlockGunIndex);	// level 4 opens gun 2
		Clean();
	}

	[Fact]
	public void WeaponPageIgnoresALockedGunAndSendsAnUnpaidPackageGunToTheShop()
	{
		Boot();
		ToGarage();
		Do("page 7", "click right");
		var w = Page<GameSceneWeaponPage>();
		// A locked gun shows the lock and not the shop, and equip leaves the page as it is.
		Assert.True(w.m_lockState.renderer.enabled && !w.m_shopState.renderer.enabled);
		Do("click equip");
		Page<GameSceneWeaponPage>();
		Right(5);
		Assert.Equal("Whack", w.m_textMeshName.text);
		// Five more steps reach a package gun, which shows the shop instead of the lock; equipping
		// it unpaid opens the billing page and leaves the weapons at 0 and -1.
		Assert.True(!w.m_lockState.renderer.enabled && w.m_shopState.renderer.enabled);
		Do("click equip");
		Page<GameSceneBillingPage>();
		Assert.Equal((0, -1), (Player.m_primaryWeapon, Player.m_secondaryWeapon));
		Clean();
	}

	[Fact]
	public void GarageShowsFourGunsAPageCyclesThreePagesAndLocksGunsByLevel()
	{
		Boot();
		ToGarage();
		var g = Page<GameSceneGaragePage>();
		// Of the ten gun buttons, four are shown per page, so the pages hold 0–3, 4–7 and 8–9 and
		// wrap both ways; only gun 0 and the package guns 6 and 7 are open at the start.
		int[] Shown() => Enumerable.Range(0, 10).Where(i => Active(g.m_buttonGunSelect[i])).ToArray();
		int[] Open() => Shown().Where(i => g.m_buttonGunSelect[i].GetComponent<Collider>().enabled).ToArray();
		Assert.Equal(new[] { 0, 1, 2, 3 }, Shown());
		Assert.Equal(new[] { 0 }, Open());
		Assert.True(g.m_LockList[1].activeSelf && !g.m_LockList[0].activeSelf);
		Do("click right");
		Assert.Equal(new[] { 4, 5, 6, 7 }, Shown());
		Assert.Equal(new[] { 6, 7 }, Open());	// the package guns show open
		Do("click right");
		Assert.Equal(new[] { 8, 9 }, Shown());
		Do("click right");
		Assert.Equal(new[] { 0, 1, 2, 3 }, Shown());
		Do("click left");
		Assert.Equal(new[] { 8, 9 }, Shown());
		Clean();
	}

	[Fact]
	public void ProfileReadsStoredValuesAndDeletesTheFirstOfATarget()
	{
		// Values other than 1 read as off, so 2 and 0 both give false.
		PlayerPrefs.SetInt("IsEnableSkybox", 2);	// only 1 reads as on
		PlayerPrefs.SetInt("IsEnable360Degree", 0);
		Boot();
		Profile p = Page<MainMenuPage>().m_profile;
		Assert.False(p.EnableSkyBox || p.Enable360Degree);
		p.addTarget("a");
		p.addTarget("b");
		p.addTarget("a");
		// Deleting a name absent from the list changes nothing.
		p.deleteTarget("a");	// the first only
		p.deleteTarget("none");
		Assert.Equal(new[] { "b", "a" }, p.SavedTargets);
		Clean();
	}

	[Fact]
	public void CameraConfirmBlendsTheScreenCentreWithTheMaskAndNamesTheFileByItsMd5()
	{
		// The left half of the screen is red and the right half blue, so the saved picture's
		// centre column at 128 of 256 divides them.
		var screen = new Texture2D(960, 640);
		for (int x = 0; x < 960; x++)
			for (int y = 0; y < 640; y++) screen.SetPixel(x, y, x < 480 ? new Color(1, 0, 0, 1) : new Color(0, 0, 1, 1));
		Engine.ScreenPicture = screen;
		Boot();
		Do("click gallery", "click camera", "frames 2", "click snap", "click confirm", "frames 3");
		Page<MainMenuGalleryPage>();
		string name = Assert.Single(PlayerPrefsX.GetStringArray("Saved_Targets"));
		byte[] bytes = File.ReadAllBytes(Path.Combine(Dir, name));
		// The file name is the lowercase hex MD5 of the saved bytes.
		Assert.Equal(Convert.ToHexString(MD5.HashData(bytes)).ToLowerInvariant(), name);
		var t = new Texture2D(2, 2);
		Assert.True(t.LoadImage(bytes));
		Assert.Equal((256, 256), (t.width, t.height));
		void Is(int x, int y, float r, float g, float b)
		{
			Color c = t.GetPixel(x, y);
			// The summed colour error must stay under 0.03 and the pixel must be opaque.
			Assert.True(Mathf.Abs(c.r - r) + Mathf.Abs(c.g - g) + Mathf.Abs(c.b - b) < 0.03f && c.a > 0.99f, x + "," + y + ": " + c);
		}
		Is(100, 128, 1, 0, 0);	// inside the circle: the screen, left of centre
		Is(150, 128, 0, 0, 1);	// right of centre
		Is(3, 3, 0.1f, 0.1f, 0.1f);	// outside: the mask's frame
		Clean();
	}

	[Fact]
	public void MissingFilesAreDroppedFromTheGalleryAndAMissingPhotoIsNotImported()
	{
		string ok = Png("ok");
		PlayerPrefsX.SetStringArray("Saved_Targets", new[] { "gone", ok });
		Boot();
		Do("click gallery", "frames 3");
		// Opening the gallery drops the stored name whose file is gone and keeps one texture; a
		// pick of a missing file leaves the webcam texture on the plane.
		Assert.Equal(new[] { ok }, PlayerPrefsX.GetStringArray("Saved_Targets"));
		Assert.Single(Page<MainMenuGalleryPage>().mTargetTexture);
		Do("click camera", "frames 2", "click import", "pick " + Path.Combine(Dir, "none.png"), "frames 2");
		Assert.IsType<WebCamTexture>(Page<MainMenuCameraPlayPage>().m_PlaneMoviePlay.renderer.material.mainTexture);
		Clean();
	}

	[Fact]
	public void HardwarePageCutsNamesToEighteenCharacters()
	{
		// 18 characters stay as they are, while 19 and 25 are cut to the same 18.
		Boot("ABCDEFGHIJKLMNOPQR,ABCDEFGHIJKLMNOPQRS,ABCDEFGHIJKLMNOPQRSTUVWXY");
		Do("click settings", "click hardware");
		Assert.All(Page<HardwarePage>().m_listGunsName.Take(3), t => Assert.Equal("ABCDEFGHIJKLMNOPQR", t.text));
		Clean();
	}

	[Fact]
	public void ScorePageCutsLinesToThirtyCharactersAndShowsNothingForEmptyRecords()
	{
		Boot();
		Play("mp");
		Do("page 11");
		Assert.Equal("", Label("records").text);	// the game page stored "{}"
		string a = new string('a', 30), b = new string('b', 26);
		PlayerPrefs.SetString("MultiRecord", "{\"" + a + "\":12345,\"" + b + "\":1}");
		Do("frames 1");
		// "a" times 30 plus " - 12345" is over 30 and is cut back to just the name, while 26 + " -
		// 1" is exactly 30 and stays whole.
		Assert.Equal(a + "\n" + b + " - 1\n", Label("records").text);
		Clean();
	}

	[Fact]
	public void LanguageSwitchesTheLabelsBetweenEnglishAndChinese()
	{
		Boot(lang: 0);
		Do("click sp");
		Assert.Equal(("Version 1.0", "Choose your AR target", "Boss Target"), (Label("version").text, Label("title").text, Label("label").text));
		PlayerPrefs.SetInt("IsEnableChinese", 1);
		Do("frames 1");
		Assert.Equal(("版本 1.0", "选择你的AR目标", "首领目标"), (Label("version").text, Label("title").text, Label("label").text));
		Clean();
	}

	[Fact]
	public void NoGunFoundConnectsNothingAndLoadingGoesOn()
	{
		Boot();
		// When no gun is found after 65 frames, nothing is connected and loading still reaches the
		// garage.
		Do("click sp", "click marker1", "frames 65");
		Assert.Null(BLEPlugin.connectedGun);
		Page<GameSceneGaragePage>();
		Clean();
	}

	[Fact]
	public void PackageGunsStayLockedUntilThePurchaseSucceeds()
	{
		Boot();
		Play();
		Do("page 8");
		var shop = Page<GameSceneBillingPage>();
		Do("click back", "click right", "click gun6", "click start");
		// An unpaid package gun is not carried into play, so gun 0 stays current; after the
		// purchase succeeds the same pick carries gun 6.
		Assert.Equal(0, Player.CurrentGunIndex);	// unpaid: not carried
		GoogleIABManager.purchaseSucceeded("{}");
		Assert.Equal("Purchase Successful!", shop.m_textMessage.text);
		Assert.True(GunManager.IsPayedUnlocked());
		Do("page 1", "click gun6", "click start");	// the garage is still on its second page
		Assert.Equal(6, Player.CurrentGunIndex);
		Clean();
	}
}
