/*
 * Keeps one lazily created manager whose mute flag lives in the listener volume: exactly 0 reads
 * as muted, and unmuting sets it to 1.
 */
using UnityEngine;

public class SoundManager
{
    static SoundManager instance;

    public static SoundManager GetInstance()
    {
        if (instance == null)
        {
            instance = new SoundManager();
        }
        return instance;
    }

    public bool mute
    {
        get { return AudioListener.volume == 0; }
        set { AudioListener.volume = value ? 0 : 1; }
    }
}
