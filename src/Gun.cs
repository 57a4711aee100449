/*
 * Fires a weapon once the charge time has passed. Each Bullet in m_listBullet is cloned at the
 * world origin. For each bullet, the shot sound plays, the gun manager takes away one round and
 * the cooldown restarts.
 */
using UnityEngine;

using System.Collections.Generic;

public class Gun : MonoBehaviour {

	private bool m_flipHorizontal;

	public bool m_autoGun;
	public bool m_corssFire;

	public List<Bullet> m_listBullet;

	public float m_timeCharge = 5;
	private float m_nextTimeShoot;
	protected bool m_isHit;

	public string m_shootAudio;

	void Start () {
		Init();
	}
	
	protected virtual void Init() {
		m_nextTimeShoot = Time.time;
	}

	void Update () {

	}

	protected virtual bool IsCharged() {
		return Time.time >= m_nextTimeShoot;
	}

	public virtual void Shoot() {
		if(IsCharged()) {
			ShootBullet();
		}
	}

	protected void ShootBullet() {
		foreach(Bullet bullet in m_listBullet) {
			GameObject.Instantiate(bullet, new Vector3(0, 0, 0), Quaternion.identity);

			InstanceManager.GetInstance().m_mgrAudio.PlayAudio(m_shootAudio);

			InstanceManager.GetInstance().m_mgrGun.DeductBullet();

			// The flip is applied to the list entries after cloning, so it only affects later
			// clones. With two bullets, the flip toggles twice per shot.
			if(m_corssFire) {
				m_flipHorizontal = !m_flipHorizontal;
				FlipHorizontal(m_flipHorizontal);
			}

			m_nextTimeShoot = Time.time + m_timeCharge;
		}
	}

	protected void FlipHorizontal(bool flipH) {
		foreach(Bullet bullet in m_listBullet) {
			bullet.SetFlipHorizontal(flipH);
		}
	}
}
