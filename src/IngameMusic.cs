/*
 * Keeps one music player alive: the first instance is stored in the static field, later duplicates
 * destroy their objects, and the methods forward to the AudioSource.
 */
using UnityEngine;

public class IngameMusic : MonoBehaviour {
    public static IngameMusic instance;

    public AudioSource source;

    void Awake() {

        if(instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;
    }

    public void Play() {
        source.Play();
    }

    public void Stop() {
        source.Stop();
    }

    public void Pause() {
        source.Pause();
    }

    public void Toggle() {
        if (source.isPlaying) {
            Stop();
        }
        else {
            // Turning music back on always resets the volume to 0.1.
            source.volume = 0.1f;
            Play();
        }
    }

}
