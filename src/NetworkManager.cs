using UnityEngine;

/// <summary>
/// The multiplayer session; the game's server is not rebuilt, so leaving only clears the flag.
/// </summary>
public class NetworkManager : MonoBehaviour {

	public void disconnect() {
		GameManager.m_isMultiplayer = false;
		Debug.Log("NetworkManager: left the multiplayer session");
	}
}
