using UnityEngine;

/// <summary>
/// An image: its visibility is its object's renderer.
/// </summary>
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
