/*
 * The click sound: the first instance keeps itself across scene loads and any later one removes
 * itself, as LevelEndAudio does. OnClick plays it while sound is on.
 */
using UnityEngine;

public class ClickAudio : MonoBehaviour {

    static GameObject mInstance = null;
    static AudioSource mSource;

    void Start () {
        if (mInstance != null) {
            DestroyImmediate(this.gameObject);
            return;
        }
        mSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(this.gameObject);
        mInstance = this.gameObject;
    }

    public static void OnClick() {
        if (mSource != null && Settings.Sound) {
            mSource.Play();
        }
    }
}
