/*
 * Animates a bullet from one of two fixed texture folders, picked by flipHorizontal. Start loads
 * the folder for the starting flip, and every Update reloads the folder for the current flip, so a
 * change to the flag takes effect on the next frame. When the sequence wraps, the parent Bullet's
 * object is destroyed unless it has an after effect.
 */
using UnityEngine;

public class BulletAnimating2 : MonoBehaviour {


	public const string PATH = "Graphics/Weapon_textures/";
	
	public string bullet_images = string.Empty;
	
	public int frameIndex;
	public bool flipHorizontal;
	
	public float fps;
	
	private Object[] images;

	private float time;
	
	void Start () {
		if(flipHorizontal) {
			bullet_images = "gun_b_new/right";
		}
		else {
			bullet_images = "gun_b_new/left";
		}

		images = Resources.LoadAll (PATH + bullet_images);
	}
	
	void Update () {
		time += Time.deltaTime;

		if(flipHorizontal) {
			if(time >= (1/fps)){
				frameIndex++;
				time = 0;
				if(frameIndex >= images.Length){
					frameIndex = 0;

					if(gameObject.transform.parent.GetComponent<Bullet>().m_afterEffect == null) {
						Destroy(gameObject.transform.parent.gameObject);
					}
				}
			}
			images = Resources.LoadAll("Graphics/Weapon_textures/gun_b_new/right");
		}
		else {
			if(time >= (1/fps)){
				
				frameIndex++;
				time = 0;
				if(frameIndex >= images.Length){
					frameIndex = 0;

					if(gameObject.transform.parent.GetComponent<Bullet>().m_afterEffect == null) {
						Destroy(gameObject.transform.parent.gameObject);
					}
				}
			}
			images = Resources.LoadAll("Graphics/Weapon_textures/gun_b_new/left");
		}

		gameObject.renderer.material.mainTexture = (Texture2D)images[frameIndex];
	}
}
