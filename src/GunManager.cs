using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player: HP, the guns carried and their bullets, and the unlocks and medals kept in
/// PlayerPrefs.
/// </summary>
public class GunManager : MonoBehaviour {

	public const int GUN_COUNT = 10;
	public const int ARM_GUN = 5;
	public const int FIRST_PACKAGE_GUN = 6;

	public List<Gun> m_guns = new List<Gun>();
	public int[] m_bulletMax = { 30, 20, 10, 8, 6, 6, 30, 20, 10, 8 };
	public float m_hpMax = 100;
	public float m_hp;

	public int m_unlockLevelElectrocuter = 2;
	public int m_unlockLevelProtonicGrenade = 4;
	public int m_unlockLevelLazatron = 6;
	public int m_unlockLevelPlasamaBomb = 8;

	// Filled by the garage; turned into the carried guns by refreshCurrentGun.
	public List<int> playerSelect4Gun = new List<int>();
	public int playerSelect4GunIndex;

	// The weapon page's slots, -1 for empty; carried when the garage chose nothing.
	public int m_primaryWeapon = 0;
	public int m_secondaryWeapon = -1;

	public Gun m_currentGun;
	public int m_bulletCount;

	public float m_levelStartTime;
	public bool m_isHitByAliens;
	public bool m_isHitSPGunItem;
	public bool m_shouldGlassCrash;

	private List<int> m_carriedGuns = new List<int>();
	private int[] m_gunBullets = new int[GUN_COUNT];

	void Awake() {
		m_hp = m_hpMax;
		refreshCurrentGun();
	}

	public float HP {
		get {
			return m_hp;
		}
	}

	public bool IsDie() {
		return m_hp <= 0;
	}

	// A hit from an alien or a missile.
	public void Hurt(float aDamage) {
		if (IsDie()) {
			return;
		}
		m_hp = Mathf.Max(m_hp - aDamage, 0);
		m_isHitByAliens = true;
		m_shouldGlassCrash = true;
	}

	public bool[] m_gunsUnlockState {
		get {
			int level = PlayerPrefs.GetInt("unlock_level");
			bool[] state = new bool[GUN_COUNT];
			state[0] = true;
			state[1] = level >= m_unlockLevelElectrocuter;
			state[2] = level >= m_unlockLevelProtonicGrenade;
			state[3] = level >= m_unlockLevelLazatron;
			state[4] = level >= m_unlockLevelPlasamaBomb;
			state[ARM_GUN] = IsARMUnlocked();
			// The package guns show as unlocked so the weapon page can send an unpaid player to the shop;
			// IsUsable keeps them out of the player's hands until paid.
			for (int i = FIRST_PACKAGE_GUN; i < GUN_COUNT; i++) {
				state[i] = true;
			}
			return state;
		}
	}

	public static bool IsPayedUnlocked() {
		return PlayerPrefs.GetInt("PayedUnlocked") == 1;
	}

	// Only a successful purchase calls this.
	public static void UnlockPayed() {
		PlayerPrefs.SetInt("PayedUnlocked", 1);
	}

	public static void UnlockMedalPerfect(int aLevel) {
		PlayerPrefs.SetInt("MedalPerfect" + aLevel, 1);
	}

	public static void UnlockMedalTime(int aLevel) {
		PlayerPrefs.SetInt("MedalTime" + aLevel, 1);
	}

	public static void UnlockMedalSPGun(int aLevel) {
		PlayerPrefs.SetInt("MedalSPGun" + aLevel, 1);
	}

	public static bool IsARMUnlocked() {
		return PlayerPrefs.GetInt("ARMUnlocked") == 1;
	}

	// True only when the ARM unlocks now: not before, and a hidden-object medal is stored.
	public static bool CheckAndUnlockARM() {
		if (IsARMUnlocked()) {
			return false;
		}
		for (int level = 0; level <= PlayerPrefs.GetInt("unlock_level"); level++) {
			if (PlayerPrefs.GetInt("MedalSPGun" + level) == 1) {
				PlayerPrefs.SetInt("ARMUnlocked", 1);
				return true;
			}
		}
		return false;
	}

	bool IsUsable(int aGun) {
		return aGun >= 0 && aGun < m_guns.Count && m_guns[aGun] != null && m_gunsUnlockState[aGun]
			&& (aGun < FIRST_PACKAGE_GUN || IsPayedUnlocked());
	}

	void AddCarried(int aGun) {
		if (IsUsable(aGun) && !m_carriedGuns.Contains(aGun)) {
			m_carriedGuns.Add(aGun);
		}
	}

	// The garage's choice, else the weapon slots, else gun 0 become the carried guns.
	public void refreshCurrentGun() {
		m_carriedGuns.Clear();
		foreach (int gun in playerSelect4Gun) {
			AddCarried(gun);
		}
		if (m_carriedGuns.Count == 0) {
			AddCarried(m_primaryWeapon);
			AddCarried(m_secondaryWeapon);
		}
		if (m_carriedGuns.Count == 0) {
			AddCarried(0);
		}
		playerSelect4GunIndex = 0;
		m_currentGun = m_carriedGuns.Count > 0 ? m_guns[m_carriedGuns[0]] : null;
		refillBulletbaseOnCurrentGun();
		refillSecondaryBullet();
	}

	public int CurrentGunIndex {
		get {
			return m_carriedGuns.Count > 0 ? m_carriedGuns[playerSelect4GunIndex] : -1;
		}
	}

	// The gun NextGun switches to, -1 when only one is carried.
	public int InactiveGunIndex {
		get {
			return m_carriedGuns.Count > 1 ? m_carriedGuns[(playerSelect4GunIndex + 1) % m_carriedGuns.Count] : -1;
		}
	}

	public void NextGun() {
		if (m_carriedGuns.Count == 0) {
			return;
		}
		m_gunBullets[CurrentGunIndex] = m_bulletCount;
		playerSelect4GunIndex = (playerSelect4GunIndex + 1) % m_carriedGuns.Count;
		m_currentGun = m_guns[CurrentGunIndex];
		m_bulletCount = m_gunBullets[CurrentGunIndex];
	}

	int BulletMax(int aGun) {
		return (aGun >= 0 && aGun < m_bulletMax.Length) ? m_bulletMax[aGun] : 0;
	}

	public void refillBulletbaseOnCurrentGun() {
		m_bulletCount = BulletMax(CurrentGunIndex);
	}

	// Fills the carried guns other than the current one.
	public void refillSecondaryBullet() {
		foreach (int gun in m_carriedGuns) {
			if (gun != CurrentGunIndex) {
				m_gunBullets[gun] = BulletMax(gun);
			}
		}
	}

	public void DeductBullet() {
		if (m_bulletCount > 0) {
			m_bulletCount--;
		}
	}

	public void Shoot() {
		if (m_currentGun != null && m_bulletCount > 0 && !IsDie()) {
			m_currentGun.Shoot();
		}
	}
}
