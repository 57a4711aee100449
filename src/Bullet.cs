/*
 * Handles one fired shot. It scales itself to the screen height, then waits for its animated
 * sprite to reach the hit frame. At that frame it fires one laser at enemies through the screen
 * centre and destroys itself, with a short delay when there is an after effect. The flip flag and
 * frame index are shared with the sprite through m_sprite.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public BulletAnimating m_sprite;

	public int m_hitFrame = 6;
	public int m_damage = 10;

	public bool m_flipHorizontal;

	public ParticleSystem m_afterEffect;

	public float m_radius = 1;

	public float m_fraze;

	protected bool m_isHit;
	
	private Vector3 m_originalPosition;
	
	void Start () {
		Init();
	}

	protected virtual void Init() {
		m_isHit = true;

		// The scale is relative to a 640-pixel-high screen: a 1280-pixel screen gives 2, which
		// doubles x and y while z stays the same.
		float screenheight = (Screen.height/640f);

		m_originalPosition = transform.localPosition;
		transform.localScale = new Vector3(transform.localScale.x*screenheight, transform.localScale.y*screenheight, transform.localScale.z);
	}
	
	void Update () {
		UpdateState();
	}

	protected virtual void UpdateState() {
		// Init sets m_isHit to true, so the laser fires exactly once when the frame matches. Shoot
		// can arm it again.
		if(m_sprite.frameIndex == m_hitFrame && m_isHit) {

			if(m_isHit) {
				LaserManager.AddLaserBullet(LaserManager.TargetType.Enemy, 
				                            CameraManager.GetRay(new Vector2(Screen.width/2, Screen.height/2)), 
				                            m_damage, 
				                            m_radius, 
				                            m_fraze);

				m_isHit = false;
			}

			if(m_afterEffect != null) {
				Debug.Log("cc m_afterEffect ");

				m_afterEffect.Stop();
				m_afterEffect.Play();
				Destroy(gameObject, 0.2f);
			}
			else {
				Destroy(gameObject);
			}
		}
	}

	public void Shoot() {
		m_isHit = true;
	}

	public void SetFlipHorizontal(bool flipH) {
		if(flipH) {
			// Mirrors x and lowers y by 10, both taken from the position saved in Init.
			transform.localPosition = new Vector3(-m_originalPosition.x, m_originalPosition.y - 10f, transform.localPosition.z);
		}
		else {
			transform.localPosition = m_originalPosition;
		}

		m_flipHorizontal = flipH;
		m_sprite.flipHorizontal = m_flipHorizontal;
	}
}
