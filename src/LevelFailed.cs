/*
 * Drives the level-failed screen. Awake sizes the textures from a 1280x800 layout, queues iTween
 * animations that bring in the frame, character, lose banner and buttons, and asks any
 * JAdController present for a banner. Update polls the Retry, Home and More Games buttons each
 * frame and keeps a pressed button enlarged until the mouse is released. Unlike the win screen it
 * writes nothing to PlayerPrefs, so Retry replays the same Level.
 */
using UnityEngine;
using System.Collections;
public class LevelFailed : MonoBehaviour
{ 
    public GUITexture frameGui;
    public GUITexture homeGui;
    public GUITexture retryGui;
    public GUITexture youlose;
    public GUITexture moreGameGui;
    public GUITexture charGui;
    public GUIText resultText;
    /// <summary>
    /// Button enlarged by the last press; Update resets and clears it on mouse release.
    /// </summary>
    GUITexture currentButton;

    float dignWidth = 1280;
    float dignHeight = 800;

    void Awake()
    {
        Call7seasGoogleAd("B", "Show");
        // Integer division: 1280 / 24 gives 53, a larger font than the win screen's width / 34.
        resultText.fontSize = Screen.width / 24;

        SizeTo(frameGui, 707, 701);
        SizeTo(homeGui, 124, 133);
        SizeTo(retryGui, 124, 133);
        SizeTo(youlose, 398, 80);
        SizeTo(charGui, 402, 400);
        SizeTo(moreGameGui, 124, 146.3f);
        TweenPage();

        ShowBannerAd();
    }
    void ShowBannerAd(){
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowBanner();
        }
    }
    void HideBannerAd(){
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().HideBanner();
        }
    }
    IEnumerator ShowAds(string pageType,float betweenDelay){

        yield return new WaitForSeconds(betweenDelay);
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowAd(pageType);
        }
    }
    IEnumerator LoadAdBYTime()
    {
        yield return new WaitForSeconds(5.5f);
        Call7seasGoogleAd("F", "Show");
    }
    /// <summary>
    /// All tweens are queued together and ordered by their delays: the frame at 0 s, the character
    /// at 0.9 to 1 s, the banner at 1.5 s, then Home, Retry and More Games at 2, 2.3 and 2.6 s.
    /// </summary>
    void TweenPage()
    {
        iTween.ScaleTo(frameGui.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 0, "easetype", "spring"));
        iTween.FadeTo(charGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 0.9, "easetype", "easeincubic"));
        // The character stops at a non-zero scale, which adds 25% of the screen width and 28% of
        // its height to its pixelInset size.
        iTween.ScaleTo(charGui.gameObject, iTween.Hash("x", 0.25, "y", 0.28, "time", 0.2, "delay", 1f, "easetype", "spring"));

        iTween.MoveTo(youlose.gameObject, iTween.Hash("x", 0.36, "y", 0.77f, "time", 0.9, "delay", 1.5, "easetype", "easeOutQuint"));
        iTween.FadeTo(youlose.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 1.5, "easetype", "easeincubic"));
        iTween.ScaleTo(youlose.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 1.5, "easetype", "spring"));
        iTween.MoveTo(homeGui.gameObject, iTween.Hash("y", 0.06f, "time", 0.9, "delay", 2, "easetype", "easeOutQuint"));
        iTween.MoveTo(retryGui.gameObject, iTween.Hash("y", 0.06f, "time", 0.9, "delay", 2.3, "easetype", "easeOutQuint"));
        iTween.MoveTo(moreGameGui.gameObject, iTween.Hash("y", 0.04f, "time", 0.9, "delay", 2.6, "easetype", "easeOutQuint"));
    }

    void Update()
    {
        ButtonClick();

        if (Input.GetMouseButtonUp(0))
        {
            if (currentButton)
            {
                currentButton.transform.localScale = new Vector3(0, 0, 1);
                currentButton = null;
            }
        }
    }

    /// <summary>
    /// A button fires only on the frame the left button goes down inside its rect; Escape also goes
    /// home.
    /// </summary>
    void ButtonClick()
    {
        if (retryGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

            currentButton = retryGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
            // Reloads the current scene with Level unchanged, so the same level restarts.
            Application.LoadLevel(Application.loadedLevel);
        }

        if ((homeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) || Input.GetKeyDown(KeyCode.Escape))
        {
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

            currentButton = homeGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
            Application.LoadLevel("SelectionPage");
        }
        if (moreGameGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            currentButton = moreGameGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
            Call7seasMoreGames();
        }
    }

    void Call7seasMoreGames()
    {
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowMoreGame();
        }
    }

    void Call7seasGoogleAd(string type,string callTo)
    {
    }

    /// <summary>
    /// Same 1280x800 scaling as the win screen: on a 1280x800 screen the banner's 398x80 stays
    /// 398x80, and on 1920x1080 it becomes 597x108.
    /// </summary>
    void SizeTo(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / dignWidth), Screen.height * (textureHeight / dignHeight));
    }
}
