// An image: its visibility is its object's renderer.
using UnityEngine;

public class UIImage : MonoBehaviour {

	public bool IsVisible {
		get {
			return gameObject.renderer.enabled;
		}
		set {
			gameObject.renderer.enabled = value;
		}
	}
}
