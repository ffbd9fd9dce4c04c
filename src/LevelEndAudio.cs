/*
 * Keeps a single sound object alive across scene loads and destroys any later copies. OnEndLevel
 * plays its clip when sound is enabled.
 */
using UnityEngine;

public class LevelEndAudio : MonoBehaviour {

    static GameObject mInstance = null;
    static AudioSource mSource;

	// Use this for initialization
	void Start () {
        if (mInstance == null) {
            mSource = GetComponent<AudioSource>();
            DontDestroyOnLoad(this.gameObject);
            mInstance = this.gameObject;
        }
		else
        {
            DestroyImmediate(this.gameObject);
        }		
	}
	
	void Update () {
		
	}

    public static void OnEndLevel() {
        // Nothing plays before the first instance has started.
        if (mSource != null && Settings.Sound) {
            mSource.Play();
        }
    }

}
