/*
 * Inspector-editable numbers for one enemy type. Enemy01, its subclasses and their states read
 * them for health, armor, damage, timing, speed and score.
 */
using UnityEngine;

[System.Serializable]
public class Enemy01Tuning {
	public float m_armor;
	public float m_hp = 20;
	public float m_damage = 10;
	public float m_chanceAttack = 0.3f;
	public float m_chargeTime = 2;
	public float m_chanceMove = 50;
	public float m_forwardSpeed = 50;

	public float m_minSpeed = 5;
	public float m_maxSpeed = 10;

	public int m_scoreHurt = 10;
	public int m_scoreDead = 50;
}
