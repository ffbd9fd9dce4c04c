/*
 * Pause menu that flips the sound and music flags in Settings, shows matching icons, keeps the
 * background audio in step with the music flag, and sets Time.timeScale around leaving and
 * quitting.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PauseDialog : MonoBehaviour
{
    public Image mSoundImage;
    public Image mMusicImage;
    public List<Sprite> mSprites;
    public AudioSource mBackgroundAudio;

    public Dialog mQuitDialog;

    // Start is called before the first frame update
    void Start()
    {           
        UpdateImages();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnClickBack()
    {
        // Time.timeScale persists across scene loads, so it is restored before Entry.Load.
        Time.timeScale = 1f;
        Entry.Load();
    }

    public void OnClickQuit()
    {
        mQuitDialog.Show(onShow:()=>
        {
            Time.timeScale = 0;
        }, onQuit:()=>
        {
            Time.timeScale = 1f;
        });
    }


    public void OnClickSound()
    {
        Settings.Sound = !Settings.Sound;
        UpdateImages();
        ClickAudio.OnClick();
    }

    public void OnClickMusic()
    {
        Settings.Music = !Settings.Music;
        UpdateImages();
        // Settings.Music already holds the new value here; audio changes only when its state
        // disagrees with it.
        if (mBackgroundAudio.isPlaying && !Settings.Music)
        {
            mBackgroundAudio.Stop();
        }
        else if (!mBackgroundAudio.isPlaying && Settings.Music)
        {
            mBackgroundAudio.Play();
        }
        ClickAudio.OnClick();
    }

    void UpdateImages()
    {
        // mSprites needs at least four entries: 0/1 for sound on/off, 2/3 for music on/off.
        mSoundImage.sprite = mSprites[Settings.Sound ? 0 : 1];
        mMusicImage.sprite = mSprites[Settings.Music ? 2 : 3];
    }

}
