/*
 * Scans m_clips in order and plays the first clip with a matching name once on m_source, without
 * stopping other sounds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the scene's sound clips by name.
/// </summary>
public class AudioManager : MonoBehaviour {

	public AudioSource m_source;
	public List<AudioClip> m_clips = new List<AudioClip>();

	public void PlayAudio(string aName) {
		foreach (AudioClip clip in m_clips) {
			if (clip != null && clip.name == aName) {
				if (m_source != null) {
					m_source.PlayOneShot(clip);
				}
				// A match still returns when there is no source, so nothing is logged.
				return;
			}
		}
		Debug.Log("AudioManager: no clip named " + aName);
	}
}
