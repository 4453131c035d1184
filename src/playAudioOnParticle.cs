/*
 * Plays its audio source whenever the particle system on the same object starts or stops playing,
 * unless the audio is already playing.
 */
using UnityEngine;

public class playAudioOnParticle : MonoBehaviour {
	private AudioSource audioEffect;
	private ParticleSystem particle;
	private bool playState;

	void Awake () {
		audioEffect = transform.GetComponent<AudioSource> ();
		particle = transform.GetComponent<ParticleSystem> ();
		playState = particle.isPlaying;
	}

	void Update () {
		if (particle.isPlaying != playState) {
			playState = particle.isPlaying;
			if (!audioEffect.isPlaying) {
				audioEffect.Play();
			}
		}
	}
}
