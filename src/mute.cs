/*
 * Toggles the saved "Sound" setting between "On" and "Off" when its GUITexture is clicked, then
 * applies it as an AudioListener volume of 0 or 1 and the matching icon. CheckSound also runs on
 * Awake, so the button loads already matching the saved setting. While an object named
 * "PausePage(Clone)" exists, only the icon changes.
 */
using UnityEngine;

public class mute : MonoBehaviour
{
    public Texture2D onTexture;
    public Texture2D offTexture;
    /// <summary>
    /// Shared by every mute button; OnMouseDown takes it from the saved "Sound" setting before
    /// flipping it, so the volume follows that setting and its icon.
    /// </summary>
    public static bool mute1;
    void Awake()
    {
        CheckSound();
    }

    void Start()
    {
    }

    void SwitchSound()
    {
        if (PlayerPrefs.GetString("Sound") == "Off")
        {
            PlayerPrefs.SetString("Sound", "On");
            CheckSound();
        }
        else
        {
            PlayerPrefs.SetString("Sound", "Off");
            CheckSound();
        }
    }

    void CheckSound()
    {
        // A missing key reads as "", which counts as On.
        if (PlayerPrefs.GetString("Sound") == "Off")
        {
            if (GameObject.Find("PausePage(Clone)") == null)
            {
                AudioListener.volume = 0;
            }
            GetComponent<GUITexture>().texture = offTexture;
        }
        else
        {
            if (GameObject.Find("PausePage(Clone)") == null)
            {
                AudioListener.volume = 1;
            }
            GetComponent<GUITexture>().texture = onTexture;
        }
    }
    void OnMouseDown()
    {
        mute1 = PlayerPrefs.GetString("Sound") == "Off";
        if (!mute1)
        {
            mute1 = true;
            AudioListener.volume = 0;
        }
        else
        {
            mute1 = false;
            AudioListener.volume = 1;
        }
    }
    void Update()
    {
        // Detects clicks by a screen-rect hit test, as the menu buttons do.
        if (GetComponent<GUITexture>().GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            SwitchSound();
        }
    }
}
