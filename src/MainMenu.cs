/*
 * Publishes the menu that last ran Awake through a static field, and labels the mute button from a
 * mute flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public static MainMenu instance;
    public Text muteSoundBtnTXT;

    void Awake()
    {
        instance = this;
    }

    public void updateMuteSoundBtn(bool mute)
    {
        muteSoundBtnTXT.text = mute ? "Sound: off" : "Sound: on";
    }
}
