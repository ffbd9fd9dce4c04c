/*
 * Keeps the music and sound flags in static fields and persists them in PlayerPrefs as 1 or 0;
 * Load reads them with missing keys counting as on.
 */
using UnityEngine;

public class Settings
{
    private const string KEY_SOUND = "sound";
    private const string KEY_MUSIC = "music";

    private static bool mMusicOn = true;

    private static bool mSoundOn = true;

    public static void Load()
    {
        // Any stored value other than 1 reads as off.
        mMusicOn = PlayerPrefs.GetInt(KEY_MUSIC, 1) == 1;
        mSoundOn = PlayerPrefs.GetInt(KEY_SOUND, 1) == 1;

    }

    public static void Save()
    {
        PlayerPrefs.SetInt(KEY_MUSIC, mMusicOn ? 1 : 0);
        PlayerPrefs.SetInt(KEY_SOUND, mSoundOn ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool Music
    {
        get
        {
            return mMusicOn;
        }
        set
        {
            mMusicOn = value;
            // Each set writes both flags and flushes PlayerPrefs immediately.
            Save();
        }
    }

    public static bool Sound
    {
        get
        {
            return mSoundOn;
        }
        set
        {
            mSoundOn = value;
            Save();
        }
    }

}
