/*
 * Runs the main menu screen, which is built from legacy GUITexture buttons. Start scales every
 * button from a 1280×800 design layout to the screen, slides the menu in with iTween, gives
 * first-run arrow counts and shows the daily bonus panel when it is flagged. Each frame,
 * ButtonClick hit-tests the pointer against each button's screen rect. A pressed button plays a
 * click sound, is enlarged, and then loads another scene or calls the ad and game-service
 * components found in the scene; Update restores its scale on release. The pageOn string, "Menu"
 * or "Help", tracks whether the help panel has replaced the menu and gates the Escape key.
 */
using UnityEngine;
using System.Collections;
public class MenuPage : MonoBehaviour
{

    public GUITexture Play;
    public GUITexture bg;
    public GUITexture archer;
    public GUITexture two;
    public GUITexture darkman;
    public GUITexture sound;
    public GUITexture home;
    public GUITexture help;
    public GUITexture Achivement;
    public GUITexture storeBtn;
    public GUITexture about;
    public GUITexture signIn;
	public GUITexture whitePanel;

    /// <summary>
    /// Toggled by Escape on the menu; while it is active, ButtonClick ignores every other button.
    /// </summary>
    public GameObject exitPage;
    /// <summary>
    /// Set to "Menu" by Start and MenuIn and to "Help" when help opens; Escape opens the exit page
    /// only while it is "Menu".
    /// </summary>
    string pageOn;
    /// <summary>
    /// Activated by SetBonus; while it is active, ButtonClick returns before handling any input,
    /// including Escape.
    /// </summary>
    public GameObject todayBonus;
    /// <summary>
    /// Design resolution that the SizeTo sizes are given in; each size is multiplied by the
    /// screen-to-design ratio.
    /// </summary>
    private float dignWidth = 1280f;
    private float dignHeight = 800f;

    /// <summary>
    /// Last pressed button, enlarged on press; Update shrinks it back on mouse release and clears
    /// it.
    /// </summary>
    GUITexture currentButton;

    public GUITexture closebtnHelp;
    public GameObject helpObj;

    void Start()
    {
        SizeTo(Play, 134f, 134f);
        SizeTo(bg, 1280f, 800f);

        SizeTo(archer, 576f, 76.8f);
        SizeTo(darkman, 752.4f, 132f);
        SizeTo(two, 146.4f, 201.6f);

        SizeTo(sound, 122f, 122f);
        SizeTo(home, 122f, 122f);
        SizeTo(help, 122f, 122f);
        SizeTo(signIn, 162f, 68f);

        SizeTo(storeBtn, 122f, 122f);
        SizeTo(about, 122f, 122f);
        SizeTo(Achivement, 122f, 122f);
        SizeTo(whitePanel, 804f, 280.8f);

        MenuIn();

        LoadSound();

        SetPlayerPref();

        Call7seasGoogleAd("B", "Hide");
        // The menu starts with no banner; opening help or the exit page turns it on.
        HideBannerAd();

        pageOn = "Menu";

        SetBonus();
        HideGoogleSignIn();
    }
    public void HideGoogleSignIn()
    {
        // FindObjectOfType returns null when no JGameServices exists, and Unity's object truth
        // test turns that into false, so the menu still works without the component.
        if (FindObjectOfType<JGameServices>() && FindObjectOfType<JGameServices>().isAlreadyConnected())
        {
            signIn.gameObject.SetActive(false);
        }
    }
    public void SetBonus()
    {
        // GetInt returns 0 for a key that was never saved, so the bonus panel stays hidden by
        // default.
        if (PlayerPrefs.GetInt("TodayBonusisThere") >= 1)
        {
            todayBonus.SetActive(true);
        }
    }
    void ShowExitPage()
    {
        // The first Escape opens the exit page and shows a banner; a second Escape hides the page
        // again.
        if (!exitPage.activeInHierarchy)
        {
            ShowBannerAd();
            exitPage.SetActive(true);
        }
        else
        {
            HideExitPage();
        }
    }
    void HideExitPage()
    {
        exitPage.SetActive(false);
    }
    void ShowBannerAd()
    {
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
        yield return new WaitForSeconds(betweenDelay);
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowAd(pageType);
        }
    }
    void SetPlayerPref()
    {
        // GetInt gives 0 on a first run, so each of the three arrow counts is set to 2 only once;
        // the "SetPref" flag stops later launches from resetting counts the player has changed.
        if (PlayerPrefs.GetInt("SetPref") == 0)
        {
            PlayerPrefs.SetInt("SetPref", 1);
            PlayerPrefs.SetInt("NoOfGoldArrow", 2);
            PlayerPrefs.SetInt("NoOfSilverArrow", 2);
            PlayerPrefs.SetInt("NoOfFireArrow", 2);
        }
    }
    void LoadSound()
    {
        // Instantiate names the copy "MenuBgSound(Clone)", so this lookup finds a music object
        // that is already present and only moves it to the camera instead of spawning a second
        // one.
        if (GameObject.Find("MenuBgSound(Clone)") == null)
        {
            GameObject bgSound = Instantiate(Resources.Load("MenuBgSound")) as GameObject;
            bgSound.transform.position = Camera.main.transform.position;
        }
        else
            GameObject.Find("MenuBgSound(Clone)").transform.position = Camera.main.transform.position;
    }

    void Update()
    {
        ButtonClick();
        // Runs after ButtonClick, so a press and release in the same frame enlarge the button and
        // then restore it at once.
        if (Input.GetMouseButtonUp(0))
        {
            if (currentButton != null)
            {
                // A GUITexture's screen size is its scale times the screen plus its pixelInset, so
                // a zero x/y scale leaves only the pixel size set by SizeTo.
                currentButton.transform.localScale = new Vector3(0f, 0f, 1);
                currentButton = null;
            }
        }
    }

    void ButtonClick()
    {
        if (todayBonus.activeInHierarchy)
        {
            return;
        }

        // Checked before the exitPage guard below so that Escape can also close an exit page that
        // is already open.
        if (Input.GetKeyDown(KeyCode.Escape) && pageOn == "Menu")
        {
            ShowExitPage();
        }
        if (exitPage.activeInHierarchy)
        {

            return;
        }

        // Each button is tested on its own, so every button whose screen rect holds the pointer
        // reacts to the same click.
        if (Play.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Application.LoadLevel("SelectionPage");
                currentButton = Play;
                // Adds 1% of the screen width and 3% of its height to the button's size as press
                // feedback, until Update resets it.
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
            }
        }

        if (Achivement.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Debug.Log("Achivments Pressed");
                currentButton = Achivement;
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
                Call7seasGPSService("ShowAch");
                ShowAch();
            }
        }

        if (help.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Debug.Log(" Pressed");
                // The banner stays up while help is open; closing help hides it again.
                Call7seasGoogleAd("B", "Show");
                ShowBannerAd();
                currentButton = help;
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
                MenuOut();
                // Setting "Help" keeps Escape from opening the exit page while the help panel is
                // shown.
                pageOn = "Help";
                // LoadHelp waits 0.25 s and its tween adds a 0.8 s delay, so the help panel starts
                // sliding in about 1.05 s after the click.
                Invoke("LoadHelp", 0.25f);
            }
        }

        if (home.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Debug.Log("LEaderboard Pressed");
                currentButton = home;
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
                Call7seasGPSService("ShowLead");
                ShowLead();

            }

        }

        if (sound.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Debug.Log("sound Pressed");
                currentButton = sound;
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);


            }

        }

        // Runs on a close-button click or on any Escape press, and pageOn does not gate it.
        if ((closebtnHelp.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) || Input.GetKeyDown(KeyCode.Escape))
        {
            Call7seasGoogleAd("B", "Hide"); HideBannerAd();
            AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
            currentButton = closebtnHelp;
            currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

            // Sends the help panel back out, while MenuIn, 0.25 s later, brings the menu back and
            // sets pageOn to "Menu".
            iTween.MoveTo(helpObj, iTween.Hash("x", 3, "time", 1, "delay", 0.8, "easetype", iTween.EaseType.easeOutCirc));

            Invoke("MenuIn", 0.25f);

        }

        if (storeBtn.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Application.LoadLevel("StorePage");
                currentButton = storeBtn;
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);


            }

        }


        if (about.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {
                AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
                Application.LoadLevel("AboutPage");
                currentButton = about;
                currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);


            }

        }


        if (signIn.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0))
            {

                // Unlike the other buttons, this one gives no click sound or press feedback; it
                // only asks the game services component to sign in when that component exists.
                SignInWithGoogle();

            }
        }
    }
    void SignInWithGoogle()
    {
        if (FindObjectOfType<JGameServices>())
        {
            FindObjectOfType<JGameServices>().SignIn();
        }
    }

    void LoadHelp()
    {

        iTween.MoveTo(helpObj.gameObject, iTween.Hash("x", 0f, "time", 1, "delay", 0.8, "easetype", iTween.EaseType.easeOutCirc));

    }

    void SizeTo(GUITexture guitextureName, float textureWidth, float textureHeight)
    {

        // Width and height scale separately: on a 1920×1080 screen, SizeTo(Play, 134, 134) gives
        // 1920 × 134/1280 = 201 by 1080 × 134/800 ≈ 180.9 pixels, with zero offsets so the texture
        // starts at the object's position.
        guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / dignWidth), Screen.height * (textureHeight / dignHeight));

    }

    //Tweeenning
    void MenuIn()
    {

        // GUITexture positions are viewport fractions, so y 0.77 sits in the upper part of the
        // screen. The delays stagger the entry: the two title pieces at 0.8 s, the bottom buttons
        // at 1.5 s, the archer at 2 s, and Play and sound at 2.5 s.
        iTween.MoveTo(darkman.gameObject, iTween.Hash("y", 0.77, "time", 1, "delay", 0.8, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(archer.gameObject, iTween.Hash("x", 0.27, "y", 0.68f, "time", 1, "delay", 2, "easetype", iTween.EaseType.easeOutBounce));

        iTween.MoveTo(two.gameObject, iTween.Hash("x", 0.77, "time", 1, "delay", 0.8, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(help.gameObject, iTween.Hash("y", 0, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(Achivement.gameObject, iTween.Hash("y", 0, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(home.gameObject, iTween.Hash("y", 0, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(storeBtn.gameObject, iTween.Hash("y", 0, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(about.gameObject, iTween.Hash("y", 0, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));







        iTween.MoveTo(Play.gameObject, iTween.Hash("x", 0.86f, "time", 1, "delay", 2.5f, "easetype", iTween.EaseType.easeOutCirc));

        iTween.MoveTo(sound.gameObject, iTween.Hash("x", 0.90f, "time", 1, "delay", 2.5f, "easetype", iTween.EaseType.easeOutCirc));

        iTween.MoveTo(signIn.gameObject, iTween.Hash("y", 0.03f, "time", 1, "delay", 1.4f, "easetype", iTween.EaseType.easeOutCirc));

        // Resetting the flag here means that returning from help lets Escape open the exit page
        // again.
        pageOn = "Menu";
		// Fades the white panel up to half alpha over 2 s; MenuOut fades it back to 0.
		iTween.FadeTo(whitePanel.gameObject,iTween.Hash("alpha",0.5f,"time",2,"delay",0,"easetype","easeincubic"));

    }
    /// <summary>
    /// Reverse of MenuIn: moves each menu piece past the viewport edges (y −1 below, x 1.5 or about
    /// 1.87 to the right) and fades the white panel out over 1.5 s, clearing the screen for help.
    /// </summary>
    void MenuOut()
    {
        Debug.Log("its going");
        iTween.MoveTo(darkman.gameObject, iTween.Hash("y", 1.871061, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(archer.gameObject, iTween.Hash("x", 1.871061, "y", 0.56f, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.easeOutBounce));

        iTween.MoveTo(two.gameObject, iTween.Hash("x", 1.317178, "time", 1, "delay", 0.5, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(help.gameObject, iTween.Hash("y", -1f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(Achivement.gameObject, iTween.Hash("y", -1f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(home.gameObject, iTween.Hash("y", -1f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(storeBtn.gameObject, iTween.Hash("y", -1f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(about.gameObject, iTween.Hash("y", -1f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));



        iTween.MoveTo(Play.gameObject, iTween.Hash("x", 1.5f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));


        iTween.MoveTo(sound.gameObject, iTween.Hash("x", 1.5f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));

        iTween.MoveTo(signIn.gameObject, iTween.Hash("y", -0.4f, "time", 1, "delay", 1.5f, "easetype", iTween.EaseType.easeOutCirc));

		iTween.FadeTo(whitePanel.gameObject,iTween.Hash("alpha",0f,"time",1.5f,"delay",0,"easetype","easeincubic"));

    }
    void Call7seasMoreGames()
    {
        if (FindObjectOfType<JAdController>())
        {
            FindObjectOfType<JAdController>().ShowMoreGame();
        }
    }
    void Call7seasGoogleAd(string type, string callTo)
    {

    }
    void Call7seasGPSService(string type)
    {



    }
    /// <summary>
    /// Opens the achievements UI through JGameServices when that component is present; otherwise
    /// the click does nothing more.
    /// </summary>
    void ShowAch()
    {
        if (FindObjectOfType<JGameServices>())
        {
            FindObjectOfType<JGameServices>().showAchievementsUI();
        }
    }
    /// <summary>
    /// Same lookup as ShowAch, but opens the leaderboard.
    /// </summary>
    void ShowLead()
    {
        if (FindObjectOfType<JGameServices>())
        {
            FindObjectOfType<JGameServices>().showLeaderBoard();
        }
    }
    void Call7seasFBLogin(string type)
    {
        if (FindObjectOfType<JFacebook>())
        {
            FindObjectOfType<JFacebook>().PostMsg();
        }
    }
}
