/*
 * Plays a bullet's frame animation by loading textures from a Resources folder and swapping the
 * material's main texture on each frame. The flipped set is loaded only the first time
 * flipHorizontal is seen as true. When the sequence wraps, the parent Bullet's object is
 * destroyed, unless that Bullet has an after effect, in which case the Bullet destroys itself.
 */
using UnityEngine;

public class BulletAnimating : MonoBehaviour {

	public const string PATH = "Graphics/Weapon/";

	public string bullet_images = string.Empty;
	public string bullet_images2 = string.Empty;

	public int frameIndex;
	public bool flipHorizontal;

	public float fps;

	private Object[] images;
	private Object[] images2;

	private float time;

	void Start () {
		images = Resources.LoadAll (PATH + bullet_images);
	}

	void Update () {
		time += Time.deltaTime;

		if(flipHorizontal) {
			if(images2 == null) {
				Loadimage();
			}
			// Each frame lasts 1/fps seconds, which is 0.05 s at 20 fps. With an fps of 0 the
			// threshold is infinity, so the frame never advances.
			if(time >= (1/fps)) {
				frameIndex++;
				time = 0;
				if(frameIndex >= images2.Length) {
					frameIndex = 0;

					if(gameObject.transform.parent.GetComponent<Bullet>().m_afterEffect == null) {
						Destroy(gameObject.transform.parent.gameObject);
					}
				}
			}
			
			gameObject.renderer.material.mainTexture = (Texture2D)images2[frameIndex];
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
			
			gameObject.renderer.material.mainTexture = (Texture2D)images[frameIndex];
		}
	}

	private void Loadimage() {
		images2 = Resources.LoadAll (PATH + bullet_images2);
	}
}
