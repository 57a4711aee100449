/*
 * Serializable tuning values for an item; the move state scales m_minSpeed and m_maxSpeed by 10
 * for sideways speed and uses m_forwardSpeed when approaching.
 */
using UnityEngine;

[System.Serializable]
public class SPGunItemTuning  {
	public float m_damage = 0.0f;
	public float m_armor = 0.0f;
	public float m_chargeTime = 2.0f;
	public float m_chanceAttack = 0.0f;
	public float m_hp = 1.0f;
	public int m_scoreHurt = 0;
	public int m_scoreDead = 10;
	public float m_forwardSpeed = 50.0f;
	public float m_minSpeed = 5.0f;
	public float m_maxSpeed = 10.0f;
}
