/*
 * Drives the level-complete screen. Start records the win in PlayerPrefs: it adds this round's
 * Score to TotalScore, advances Level and unlocks the next level. It sizes every texture from a
 * 1280x800 layout and queues iTween animations and star effects that reveal the frame, stars,
 * rating label and buttons over about 3.5 seconds. It also asks whatever JAdController and
 * JGameServices objects are present for ads, score submission and achievements. Update then polls
 * each button every frame: a press enlarges the button and loads a scene or calls a service, and
 * releasing the mouse restores its size.
 */
using UnityEngine;
using System.Collections;

public class LevelComplete : MonoBehaviour
{
    public GUITexture frameGui;
    public GUITexture star1;
    public GUITexture star2;
    public GUITexture star3;
    public GUITexture homeGui;
    public GUITexture retryGui;
    public GUITexture shareGui;
    public GUITexture playGui;
    public GUITexture brillent;
    public GUITexture moreGameGui;
    public GUITexture charGui;
    public GUITexture bestGui;
    public GUITexture goodGui;
    public GUITexture textframe;
    /// <summary>
    /// Level as it was when Start began, before TweenPage increments it; Retry writes it back so
    /// the same level is replayed.
    /// </summary>
    int previousLevel;
    /// <summary>
    /// Running total after this round's Score has been added; ShowResult displays it.
    /// </summary>
    int totalScore;

    public GUIText resultText;
    public GUITexture starEffect1;
    public GUITexture starEffect2;
    public GUITexture starEffect3;
    /// <summary>
    /// Button enlarged by the latest press, kept so the mouse release in Update can shrink it back;
    /// null when no button is held.
    /// </summary>
    GUITexture currentButton;

    /// <summary>
    /// Reference resolution that every SizeTo size is given in; real sizes are scaled by the ratio
    /// of the screen to these values.
    /// </summary>
    float dignWidth = 1280;
    float dignHeight = 800;
    void Start()
    {
        Call7seasGoogleAd("B", "Show");
        // Read before TweenPage adds one to Level, so it holds the level just finished.
        previousLevel = PlayerPrefs.GetInt("Level");
        // Runs once per win; a replay starts "Score" from zero, so only its own score is added
        // to "TotalScore".
        PlayerPrefs.SetInt("TotalScore",PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("Score"));
        totalScore = PlayerPrefs.GetInt("TotalScore");

        // Integer division: a 1280-pixel-wide screen gives 1280 / 34 = 37.
        resultText.fontSize = Screen.width / 34;

        // Sizes are in 1280x800 design pixels and are converted to the current screen by SizeTo.
        SizeTo(frameGui, 707, 701);
        SizeTo(star1, 115, 107);
        SizeTo(star2, 115, 107);
        SizeTo(star3, 115, 107);
        SizeTo(homeGui, 124, 133);
        SizeTo(retryGui, 124, 133);
        SizeTo(playGui, 124, 133);
        SizeTo(shareGui, 124, 133);
        SizeTo(brillent, 376, 82);
        SizeTo(bestGui, 204, 77);
        SizeTo(goodGui, 217, 78);
        SizeTo(charGui, 287, 389);
        SizeTo(starEffect1, 112, 115);
        SizeTo(starEffect2, 112, 115);
        SizeTo(starEffect3, 112, 115);
        SizeTo(textframe, 522.4f, 84.6f);
        SizeTo(moreGameGui, 124, 146.3f);

        
        // TweenPage also advances Level and unlocks the next level, so anything after this line
        // sees the incremented value.
        TweenPage();
        ShowRatePage();

        // Fires after 5.5 seconds of scaled time.
        StartCoroutine(LoadAdBYTime());

        Call7seasGPSPushScore("Score", PlayerPrefs.GetInt("TotalScore"));
        Call7seasGPSPushScore("Unlock", 0);

        ShowBannerAd();
        // Waits a random 0.45 to 0.65 seconds before asking JAdController for the levelcom ad.
        StartCoroutine(ShowAds("levelcom", Random.Range(0.45f, 0.65f)));

        SubMitScore();
        UnlockAch();
    }
    /// <summary>
    /// Waits betweenDelay seconds of scaled time, then asks the scene's JAdController, if one
    /// exists, to show the ad for pageType; with no controller nothing happens.
    /// </summary>
    IEnumerator ShowAds(string pageType,float betweenDelay){

        yield return new WaitForSeconds(betweenDelay);
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowAd(pageType);
        }
    }
    void UnlockAch(){
        if (FindObjectOfType<JGameServices>())
        {
            FindObjectOfType<JGameServices>().UnLockAch();
        }
    }
    /// <summary>
    /// Submits the stored TotalScore, which Start has already increased by this round's Score.
    /// </summary>
    void SubMitScore(){
        if (FindObjectOfType<JGameServices>())
        {
            FindObjectOfType<JGameServices>().submitScore(PlayerPrefs.GetInt("TotalScore"));
        }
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
    /// <summary>
    /// Turns on one star effect per earned star, each 1.2 seconds after the previous one: for val 3
    /// they appear at 1.2, 2.4 and 3.6 seconds. Any val outside 1 to 3 shows none.
    /// </summary>
    IEnumerator ActiveStar(int val){
        switch (val)
        {
            case 1:
                yield return new WaitForSeconds(1.2f);
                starEffect1.gameObject.SetActive(true);
                break;
            case 2:
                yield return new WaitForSeconds(1.2f);
                starEffect1.gameObject.SetActive(true);
                yield return new WaitForSeconds(1.2f);
                starEffect2.gameObject.SetActive(true);
                break;
            case 3:
                yield return new WaitForSeconds(1.2f);
                starEffect1.gameObject.SetActive(true);
                yield return new WaitForSeconds(1.2f);
                starEffect2.gameObject.SetActive(true);
                yield return new WaitForSeconds(1.2f);
                starEffect3.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Queues every reveal animation at once; the delay values, not call order, decide when each
    /// runs. The frame and text frame spring to zero scale, which for a GUITexture leaves only the
    /// pixelInset size set by SizeTo.
    /// </summary>
    void TweenPage()
    {
        iTween.ScaleTo(frameGui.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 0, "easetype", "spring"));
        iTween.ScaleTo(textframe.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 0, "easetype", "spring"));
        iTween.FadeTo(charGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 0.9, "easetype", "easeincubic"));
        iTween.ScaleTo(charGui.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2, "delay", 1f, "easetype", "spring"));

        //Star == 1

        if (PlayerPrefs.GetInt("Star") == 1)
        {
            StartCoroutine(ActiveStar(1));

            // MoveTo targets for GUITexture objects are fractions of the screen, so x 0.36 is 36%
            // of the width from the left.
            iTween.MoveTo(star1.gameObject, iTween.Hash("x", 0.36, "y", 0.67f, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
            iTween.FadeTo(star1.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 1, "easetype", "easeincubic"));
            iTween.ScaleTo(star1.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 1, "easetype", "spring"));

            // The rating label starts at 2.5 s, after every star tween has begun.
            iTween.MoveTo(goodGui.gameObject, iTween.Hash("x", 0.43, "y", 0.81f, "time", 0.9, "delay", 2.5, "easetype", "easeOutQuint"));
            iTween.FadeTo(goodGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 2.5, "easetype", "easeincubic"));
            iTween.ScaleTo(goodGui.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 2.5, "easetype", "spring"));

        }

        //Star == 2

        if (PlayerPrefs.GetInt("Star") == 2)
        {
            // Same star1 tween as in the one-star case; star2 follows half a second later at x
            // 0.46, slightly higher.
            iTween.MoveTo(star1.gameObject, iTween.Hash("x", 0.36, "y", 0.67f, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
            iTween.FadeTo(star1.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 1, "easetype", "easeincubic"));
            StartCoroutine(ActiveStar(2));
            iTween.ScaleTo(star1.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 1, "easetype", "spring"));

            iTween.MoveTo(star2.gameObject, iTween.Hash("x", 0.46, "y", 0.7f, "time", 0.5, "delay", 1.5, "easetype", "easeOutQuint"));
            iTween.FadeTo(star2.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 1.5, "easetype", "easeincubic"));
            iTween.ScaleTo(star2.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 1.5, "easetype", "spring"));

            iTween.MoveTo(bestGui.gameObject, iTween.Hash("x", 0.43, "y", 0.81f, "time", 0.9, "delay", 2.5, "easetype", "easeOutQuint"));
            iTween.FadeTo(bestGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 2.5, "easetype", "easeincubic"));
            iTween.ScaleTo(bestGui.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 2.5, "easetype", "spring"));
        }

        //Star == 3

        if (PlayerPrefs.GetInt("Star") == 3)
        {
            iTween.MoveTo(star1.gameObject, iTween.Hash("x", 0.36, "y", 0.67f, "time", 0.5, "delay", 1, "easetype", "easeOutQuint"));
            iTween.FadeTo(star1.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 1, "easetype", "easeincubic"));
            StartCoroutine(ActiveStar(3));
            iTween.ScaleTo(star1.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 1, "easetype", "spring"));

            iTween.MoveTo(star2.gameObject, iTween.Hash("x", 0.46, "y", 0.7f, "time", 0.5, "delay", 1.5, "easetype", "easeOutQuint"));
            iTween.FadeTo(star2.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 1.5, "easetype", "easeincubic"));
            iTween.ScaleTo(star2.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 1.5, "easetype", "spring"));

            // The third star takes 0.9 s to move, against 0.5 s for the first two.
            iTween.MoveTo(star3.gameObject, iTween.Hash("x", 0.56, "y", 0.67f, "time", 0.9, "delay", 2, "easetype", "easeOutQuint"));
            iTween.FadeTo(star3.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 2, "easetype", "easeincubic"));
            iTween.ScaleTo(star3.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 2, "easetype", "spring"));

            iTween.MoveTo(brillent.gameObject, iTween.Hash("x", 0.36, "y", 0.81f, "time", 0.9, "delay", 2.5, "easetype", "easeOutQuint"));
            iTween.FadeTo(brillent.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2, "delay", 2.5, "easetype", "easeincubic"));
            iTween.ScaleTo(brillent.gameObject, iTween.Hash("x", 0f, "y", 0, "time", 1, "delay", 2.5, "easetype", "spring"));
        }

        // Buttons fade in one by one between 2.7 s and 3.5 s; shareGui at 3.3 s comes before
        // playGui at 3.5 s, because the delays set the order.
        iTween.FadeTo(homeGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5, "delay", 2.7, "easetype", "easeincubic"));
        iTween.FadeTo(retryGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5, "delay", 2.9, "easetype", "easeincubic"));
        iTween.FadeTo(moreGameGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5, "delay", 3.1, "easetype", "easeincubic"));
        iTween.FadeTo(playGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5, "delay", 3.5, "easetype", "easeincubic"));
        iTween.FadeTo(shareGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5, "delay", 3.3, "easetype", "easeincubic"));


        // Only x is given, so the result text keeps its y and slides horizontally to 0.49 of the
        // width.
        iTween.MoveTo(resultText.gameObject, iTween.Hash("x", 0.49, "time", 1, "delay", 2.5, "easetype", "easeOutQuint"));


        // Each button slides up to near the bottom edge with the same delay as its fade.
        iTween.MoveTo(homeGui.gameObject, iTween.Hash("y", 0.06f, "time", 0.8, "delay", 2.7, "easetype", "easeOutQuint"));
        iTween.MoveTo(retryGui.gameObject, iTween.Hash("y", 0.06f, "time", 0.8, "delay", 2.9, "easetype", "easeOutQuint"));
        iTween.MoveTo(moreGameGui.gameObject, iTween.Hash("y", 0.04f, "time", 0.8, "delay", 3.1, "easetype", "easeOutQuint"));
        iTween.MoveTo(playGui.gameObject, iTween.Hash("y", 0.05f, "time", 0.8, "delay", 3.5, "easetype", "easeOutQuint"));
        iTween.MoveTo(shareGui.gameObject, iTween.Hash("y", 0.05f, "time", 0.8, "delay", 3.3, "easetype", "easeOutQuint"));


        ShowResult();

        // Play reads this advanced Level to load the next scene, and Retry undoes it with
        // previousLevel.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        UnlockLevel();

    }
    void ShowResult()
    {
        resultText.text ="TOTAL SCORE: " + totalScore;
    }
    /// <summary>
    /// Marks the now-current Level as unlocked: after finishing level 4, Level is 5 and
    /// isLevelLock5 is set to the string false. It depends on running after the increment in
    /// TweenPage.
    /// </summary>
    void UnlockLevel()
    {
        PlayerPrefs.SetString("isLevelLock" + PlayerPrefs.GetInt("Level"), "false");
    }

    /// <summary>
    /// Checks button presses first, then on mouse release shrinks the pressed button back to zero
    /// scale, its resting size.
    /// </summary>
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
    /// Polled every frame: a button fires only on the frame the left mouse button goes down while
    /// the pointer is inside its screen rect. A press enlarges the button by a screen fraction
    /// until Update resets it. Escape triggers Home without any touch.
    /// </summary>
    void ButtonClick()
    {
        if (playGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

            currentButton = playGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

            // Level was already incremented in TweenPage, so this loads the next level, e.g.
            // Level6 after finishing level 5.
            Application.LoadLevel("Level" + PlayerPrefs.GetInt("Level"));
        }

        if (retryGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

            currentButton = retryGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

            // Restores the level from before the increment and then reloads this scene, so the
            // next level is not skipped; the unlock written by UnlockLevel stays.
            PlayerPrefs.SetInt("Level", previousLevel);
            Application.LoadLevel(Application.loadedLevel);
        }

        if ((homeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) || Input.GetKeyDown(KeyCode.Escape))
        {
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

            currentButton = homeGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

            Application.LoadLevel("SelectionPage");
        }
        // More Games and Share play no click sound and stay on this scene.
        if (moreGameGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            currentButton = moreGameGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

            Call7seasMoreGames();
        }
        if (shareGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            currentButton = shareGui;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

            Call7seasFBLogin("Share");
        }
    }
    IEnumerator LoadAdBYTime()
    {
        yield return new WaitForSeconds(5.5f);
        Call7seasGoogleAd("F", "Show");
    }
    /// <summary>
    /// Counts completed levels in RateDisplay and shows the rate page on every 15th: counts 1 to 14
    /// do nothing, and count 15 shows it and resets the count to 0.
    /// </summary>
    void ShowRatePage()
    {
        int Index = PlayerPrefs.GetInt("RateDisplay");
        Index++;
        PlayerPrefs.SetInt("RateDisplay", Index);
        if (PlayerPrefs.GetInt("RateDisplay") >= 15)
        {
            Call7seasRatePage();
            PlayerPrefs.SetInt("RateDisplay", 0);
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
    void Call7seasFBLogin(string type)
    {
        if (FindObjectOfType<JFacebook>())
        {
           FindObjectOfType<JFacebook>().PostMsg();
        }
    }
    void Call7seasGPSPushScore(string type, int val)
    {
    }
    /// <summary>
    /// A timeScale of 0 stops scaled time, so WaitForSeconds coroutines on this screen, such as the
    /// ad delays and star effects, stall until something sets it again.
    /// </summary>
    void Call7seasRatePage()
    {
        Instantiate(Resources.Load("syveNixRatePage"));
        Time.timeScale = 0;
    }

    /// <summary>
    /// Converts a size in 1280x800 design pixels to screen pixels, scaling width and height
    /// separately, so the aspect ratio follows the screen's. On 1920x1080 the frame's 707x701
    /// becomes 1060.5x946.35. The inset sits at offset (0, 0) from the transform position.
    /// </summary>
    void SizeTo(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        guitextureName.pixelInset = new Rect(0, 0, Screen.width * (textureWidth / dignWidth), Screen.height * (textureHeight / dignHeight));

    }
}
