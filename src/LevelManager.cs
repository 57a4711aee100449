/*
 * Parallel lists hold each scheduled object and its start time, and Update adds frame time and
 * starts each object whose time has passed. Dead-handlers shrink the alive list, which holds only
 * the Enemy01 pool slots, so missiles and the hidden item never hold up clearance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A level's wave: starts the scene's pooled enemies, missiles and hidden item in turn, and tells
/// when the level is clear.
/// </summary>
public class LevelManager : MonoBehaviour {

	public List<Enemy01> m_listEnemy = new List<Enemy01>();
	public List<Missile> m_listMissile = new List<Missile>();
	public SPGunItem m_spGunItem;

	public int m_enemyCountFirstLevel = 3;
	public float m_spawnInterval = 2f;

	// The number of Enemy01 in this level.
	public int m_levelCount;

	private List<Enemy01> m_waiting = new List<Enemy01>();
	private List<float> m_waitingTime = new List<float>();
	private List<Enemy01> m_alive = new List<Enemy01>();
	private float m_waveTime;
	private bool m_isStarted;
	private bool m_isPaused;

	// One more enemy each level, capped by the pool; none is reused within a wave.
	public void StartWave(int aLevel) {
		m_waiting.Clear();
		m_waitingTime.Clear();
		m_alive.Clear();
		m_waveTime = 0;

		// With 3 first-level enemies, level 2 and a pool of 4, this gives min(5, 4) = 4 enemies,
		// started at 0, 2, 4 and 6 seconds.
		m_levelCount = Mathf.Min(m_enemyCountFirstLevel + aLevel, m_listEnemy.Count);
		for (int i = 0; i < m_levelCount; i++) {
			Schedule(m_listEnemy[i], i * m_spawnInterval);
			m_alive.Add(m_listEnemy[i]);
		}

		// At level 3 this gives 1 + 1 = 2 missiles, started at 3 and 7 seconds with a 2-second
		// interval, between the enemies.
		int missiles = Mathf.Min(1 + aLevel / 2, m_listMissile.Count);
		for (int i = 0; i < missiles; i++) {
			Schedule(m_listMissile[i], (2 * i + 1.5f) * m_spawnInterval);
		}

		if (m_spGunItem != null) {
			// Random.Range on ints excludes its maximum, so the item starts half an interval after
			// one of the enemies' start times.
			Schedule(m_spGunItem, Random.Range(0, m_levelCount) * m_spawnInterval + m_spawnInterval / 2);
		}

		foreach (Enemy01 enemy in AllEnemies()) {
			// Removing before adding keeps a single subscription when StartWave runs again on the
			// same pool.
			enemy.OnEnemyDeadHandler -= OnEnemyDead;
			enemy.OnEnemyDeadHandler += OnEnemyDead;
		}

		m_isStarted = true;
		InstanceManager.GetInstance().m_mgrGun.m_levelStartTime = Time.time;
	}

	void Schedule(Enemy01 anEnemy, float aTime) {
		m_waiting.Add(anEnemy);
		m_waitingTime.Add(aTime);
	}

	void Update() {
		if (!m_isStarted || m_isPaused) {
			return;
		}
		m_waveTime += Time.deltaTime;
		// The index advances only when nothing is removed, so a removal does not skip the next
		// entry.
		for (int i = 0; i < m_waiting.Count; ) {
			if (m_waitingTime[i] <= m_waveTime) {
				Enemy01 enemy = m_waiting[i];
				m_waiting.RemoveAt(i);
				m_waitingTime.RemoveAt(i);
				enemy.StartMove();
			}
			else {
				i++;
			}
		}
	}

	void OnEnemyDead(Enemy01 anEnemy) {
		m_alive.Remove(anEnemy);
	}

	public bool IsLevelClear() {
		return m_isStarted && m_alive.Count == 0;
	}

	public void PauseLevel() {
		m_isPaused = true;
		foreach (Enemy01 enemy in AllEnemies()) {
			enemy.PauseFSM();
		}
	}

	public void ResumeLevel() {
		m_isPaused = false;
		foreach (Enemy01 enemy in AllEnemies()) {
			enemy.ResumeFSM();
		}
	}

	List<Enemy01> AllEnemies() {
		List<Enemy01> all = new List<Enemy01>(m_listEnemy);
		foreach (Missile missile in m_listMissile) {
			all.Add(missile);
		}
		if (m_spGunItem != null) {
			all.Add(m_spGunItem);
		}
		return all;
	}
}
