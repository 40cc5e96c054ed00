/*
 * Runs a pause screen built from legacy GUITextures. Start mutes audio, sizes every texture
 * against a 1280x800 design, shows a banner and queues an interstitial ad. Update then polls
 * clicks each frame. Home and retry restore Time.timeScale and load a scene, play asks the
 * GameManager object to hide this page, and help spawns HelpPage2 and hides all textures until
 * EnableAllTexture shows them again. pageOn tracks which of the two states is showing, so Escape
 * only resumes from the menu.
 */
using UnityEngine;
using System.Collections;

public class PausePage : MonoBehaviour
{

    public GUITexture frameGui;
    public GUITexture homeGui;
    public GUITexture retryGui;
    public GUITexture moreGui;
    public GUITexture playGui;
    public GUITexture pausedGui;
    public GUITexture helpBtn;
    public GUITexture soundBtn;

    private GameObject GameM;
    private string pageOn;

    private GUITexture currentButton;

    private float dignWidth = 1280f;
    private float dignHeight = 800f;

    // Use this for initialization
    void Start()
    {
        // Sound stays off while paused, and each button except more calls CheckSound to bring back
        // the stored setting.
        AudioListener.volume = 0f;
        GameM = GameObject.Find("GameManager");
        SizeTo(frameGui, 956, 518);
        SizeTo(pausedGui, 264, 74.8f);
        SizeTo(homeGui, 124, 133);
        SizeTo(retryGui, 124, 133);
        SizeTo(moreGui, 124, 146.3f);
        SizeTo(playGui, 124, 133);
        SizeTo(helpBtn, 124, 133);
        SizeTo(soundBtn, 124, 133);

        ShowBannerAd();
        // The page opens with Time.timeScale at 0, so this random 0.45 to 0.65 second delay is
        // waited in real time.
        StartCoroutine(ShowAds("levelpas", Random.Range(0.45f, 0.65f)));

        pageOn = "Menu";
    }

    void ShowBannerAd()
    {
        // Each ad call is skipped when the scene has no JAdController.
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowBanner();
        }
    }

    void HideBannerAd()
    {
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().HideBanner();
        }
    }

    IEnumerator ShowAds(string pageType, float betweenDelay)
    {
        yield return new WaitForSecondsRealtime(betweenDelay);
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowAd(pageType);
        }
    }

    void CheckSound()
    {
        // Only the exact stored value "Off" mutes, and any other value, or none stored, gives full
        // volume.
        if (PlayerPrefs.GetString("Sound") == "Off")
        {
            AudioListener.volume = 0f;
        }
        else
        {
            AudioListener.volume = 1f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        ButtonClick();
    }

    void ButtonClick()
    {
        // Each button needs a press this frame inside its rect and no HelpPage2(Clone) in the
        // scene.
        if (homeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && GameObject.Find("HelpPage2(Clone)") == null)
        {
            CheckSound();
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
            currentButton = homeGui;
            // The changed scale marks the button as pressed until the mouse is released further
            // down.
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1f);
            // timeScale is global and survives a scene load, so it must go back to 1 before
            // leaving the paused level.
            Time.timeScale = 1f;
            Application.LoadLevel("SelectionPage");
        }
        if (retryGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && GameObject.Find("HelpPage2(Clone)") == null)
        {
            CheckSound();
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
            currentButton = retryGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1f);
            Time.timeScale = 1f;
            // Reloads the current scene by its index, restarting the level.
            Application.LoadLevel(Application.loadedLevel);
        }
        // && binds tighter than ||, so Escape alone resumes whenever pageOn is "Menu", even with
        // no click.
        if (playGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && GameObject.Find("HelpPage2(Clone)") == null || Input.GetKeyDown(KeyCode.Escape) && pageOn == "Menu")
        {
            CheckSound();
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
            currentButton = playGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1f);
            // This branch leaves timeScale as it is, and resuming is up to whatever handles
            // HidePausePage on that object.
            GameM.SendMessage("HidePausePage");
        }
        if (moreGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && GameObject.Find("HelpPage2(Clone)") == null)
        {
            currentButton = moreGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1f);
            // There is no CheckSound or click sound here, so audio stays muted.
            Call7seasMoreGames();
        }
        if (helpBtn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && GameObject.Find("HelpPage2(Clone)") == null)
        {
            CheckSound();
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
            LoadHelpPage();
            currentButton = helpBtn;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1f);
            // "Help" stops Escape from resuming while the help page is open.
            pageOn = "Help";
        }

        // A release anywhere resets the last pressed button, not only a release on the button
        // itself.
        if (Input.GetMouseButtonUp(0) && currentButton)
        {
            currentButton.transform.localScale = new Vector3(0f, 0f, 1f);
            currentButton = null;
        }
    }

    void LoadHelpPage()
    {
        if (GameObject.Find("HelpPage2(Clone)") == null)
        {
            GameObject g2 = Instantiate(Resources.Load("HelpPage2")) as GameObject;
            g2.transform.position = new Vector3(0, 0, 0);
            DisableOrEnableAllGuitexture(false);
        }
    }


    /// <summary>
    /// Reverses LoadHelpPage: it shows the textures again and lets Escape resume.
    /// </summary>
    void EnableAllTexture()
    {
        DisableOrEnableAllGuitexture(true);
        pageOn = "Menu";
    }

    void DisableOrEnableAllGuitexture(bool val)
    {
        helpBtn.enabled = val;
        moreGui.enabled = val;
        playGui.enabled = val;
        retryGui.enabled = val;
        homeGui.enabled = val;
        frameGui.enabled = val;
        pausedGui.enabled = val;
        soundBtn.enabled = val;
    }

    void Call7seasMoreGames()
    {
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowMoreGame();
        }
    }

    void SizeTo(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        // Example: a 124x133 design size on a 1920x1080 screen gives an inset of 186 by about
        // 179.6 pixels, since width and height scale separately.
        guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / dignWidth), Screen.height * (textureHeight / dignHeight));
    }
}
