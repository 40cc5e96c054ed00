/*
 * Runs the level-complete page. On Start it adds the run's score to a saved running total and
 * sizes every GUITexture against a 1280x800 design layout. It then queues iTween animations that
 * reveal the frame, the earned stars, the total-score text and the buttons on staggered delays.
 * TweenPage also advances and unlocks the saved "Level", so Start first keeps the old value in
 * previousLevel for retry to restore. Each frame Update polls mouse presses over the buttons,
 * which load scenes or call the ad and share helpers, and clears the pressed look on mouse up.
 */
using UnityEngine;
using System.Collections;

public class GameWin : MonoBehaviour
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
	/// Level value read in Start before TweenPage increments it; the retry button writes it back.
	/// </summary>
	int previousLevel;
	int totalScore;
	public GUIText resultText;
	
	public GUITexture starEffect1;
	public GUITexture starEffect2;
	public GUITexture starEffect3;
	
	/// <summary>
	/// Button drawn as pressed since the last mouse-down; Update resets its scale and clears it on
	/// mouse up.
	/// </summary>
	GUITexture currentButton;
	/// <summary>
	/// Reference resolution that the pixel sizes passed to SizeTo are written for.
	/// </summary>
	float dignWidth = 1280;
	float dignHeight = 800;

	void Start ()
	{
		Call7seasGoogleAd("B", "Show");
		ShowBannerAd ();
		StartCoroutine(ShowAds ("gamewin", Random.Range(0.45f, 0.65f)));

		previousLevel = PlayerPrefs.GetInt("Level"); 
		// Runs once per win, as GameManager opens one result page; a replay starts "Score" from
		// zero, so only its own score is added.
		PlayerPrefs.SetInt ("TotalScore", PlayerPrefs.GetInt("TotalScore") + PlayerPrefs.GetInt("Score"));
		totalScore = PlayerPrefs.GetInt("TotalScore");
		
		// Integer division ties font size to screen width, e.g. 1920 / 34 gives 56.
		resultText.fontSize = Screen.width / 34;

		// Sizes are given in design pixels; SizeTo rescales them to the current screen.
		SizeTo (frameGui, 707, 701);
		SizeTo (star1, 115, 107);
		SizeTo (star2, 115, 107);
		SizeTo (star3, 115, 107);
		SizeTo (homeGui, 124, 133);
		SizeTo (retryGui, 124, 133);
		SizeTo (playGui, 124, 133);
		SizeTo (shareGui, 124, 133);
		SizeTo (brillent, 377, 66);
		SizeTo (bestGui, 204, 77);
		SizeTo (goodGui, 217, 78);
		SizeTo (charGui, 287, 389);
		SizeTo (starEffect1, 112,115);
		SizeTo (starEffect2, 112,115);
		SizeTo (starEffect3, 112,115);
		SizeTo (textframe, 522.4f, 84.6f);
		SizeTo (moreGameGui, 124, 146.3f);
		// TweenPage bumps the saved level, so previousLevel must be read above before this call.
		TweenPage();
		
		ShowRatePage ();
		
		StartCoroutine (LoadAdBYTime ());
		
		//Push score
		Call7seasGPSPushScore ("Score", PlayerPrefs.GetInt("TotalScore"));
		Call7seasGPSPushScore ("Unlock",0);
	}
	
		
	void ShowBannerAd ()
	{
		// Checked first because FindObjectOfType returns null when no JAdController is in the
		// scene.
		if(FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().ShowBanner();
		}
	}
	
	void HideBannerAd ()
	{
		if(FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().HideBanner();
		}
	}
	
	/// <summary>
	/// Waits the given delay, then asks the ad controller, if present, to show an ad for pageType;
	/// Start passes a random 0.45 to 0.65 s.
	/// </summary>
	IEnumerator ShowAds(string pageType, float betweenDelay)
	{
		yield return new WaitForSeconds (betweenDelay);		
		if(FindObjectOfType<JAdController>())
		{
			FindObjectOfType<JAdController>().ShowAd(pageType);
		}
	}

	/// <summary>
	/// Turns on one star effect per second, up to val of them, matching the star tweens that begin
	/// at 1 s; any val other than 1, 2 or 3 activates none.
	/// </summary>
	IEnumerator ActiveStar(int val)
	{
		switch (val)
		{
			case 1:
				yield return new WaitForSeconds (1.0f);
				starEffect1.gameObject.SetActive(true);
				break;
			case 2:
				yield return new WaitForSeconds (1.0f);
				starEffect1.gameObject.SetActive(true);
				
				yield return new WaitForSeconds (1.0f);
				starEffect2.gameObject.SetActive(true);
				break;
			case 3:
				yield return new WaitForSeconds (1.0f);
				starEffect1.gameObject.SetActive(true);
				
				yield return new WaitForSeconds (1.0f);
				starEffect2.gameObject.SetActive(true);
				
				yield return new WaitForSeconds (1.0f);
				starEffect3.gameObject.SetActive(true);
				break;
		}
	}
	
	void TweenPage ()
	{
		// Scaling to 0 leaves each GUITexture at its pixelInset size, since a GUITexture's
		// transform scale adds that fraction of the screen on top; spring easing gives the pop-in.
		iTween.ScaleTo (frameGui.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 0f, "easetype", "spring"));
		iTween.ScaleTo (textframe.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 0f, "easetype", "spring"));
		
		iTween.FadeTo (charGui.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 0.9f, "easetype", "easeincubic"));
		iTween.ScaleTo (charGui.gameObject, iTween.Hash("x", 0, "y", 0, "time", 0.2f, "delay", 1.0f, "easetype", "spring"));
	
		// The saved Star count picks which stars fly in, 0.5 s apart from 1 s, with x and y as
		// screen fractions; a count outside 1 to 3 shows none.
		if(PlayerPrefs.GetInt ("Star") == 1)
		{
			StartCoroutine(ActiveStar (1));
			iTween.MoveTo (star1.gameObject, iTween.Hash("x", 0.36f, "y", 0.67f, "time", 0.5f, "delay", 1f, "easetype", "easeOutQuint"));
			iTween.FadeTo (star1.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 1f, "easetype", "easeincubic"));
			iTween.ScaleTo (star1.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 1f, "easetype", "spring"));
		}
		
		if(PlayerPrefs.GetInt ("Star") == 2)
		{
			iTween.MoveTo (star1.gameObject, iTween.Hash("x", 0.36f, "y", 0.67f, "time", 0.5f, "delay", 1f, "easetype", "easeOutQuint"));
			iTween.FadeTo (star1.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 1f, "easetype", "easeincubic"));
		
			StartCoroutine(ActiveStar (2));
			iTween.ScaleTo (star1.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 1f, "easetype", "spring"));
			
			iTween.MoveTo (star2.gameObject, iTween.Hash("x", 0.46f, "y", 0.7f, "time", 0.5f, "delay", 1.5f, "easetype", "easeOutQuint"));
			iTween.FadeTo (star2.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 1.5f, "easetype", "easeincubic"));
			iTween.ScaleTo (star2.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 1.5f, "easetype", "spring"));
		}
		
		if(PlayerPrefs.GetInt ("Star") == 3)
		{
			iTween.MoveTo (star1.gameObject, iTween.Hash("x", 0.36f, "y", 0.67f, "time", 0.5f, "delay", 1f, "easetype", "easeOutQuint"));
			iTween.FadeTo (star1.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 1f, "easetype", "easeincubic"));
		
			StartCoroutine(ActiveStar (3));
			iTween.ScaleTo (star1.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 1f, "easetype", "spring"));
			
			iTween.MoveTo (star2.gameObject, iTween.Hash("x", 0.46f, "y", 0.7f, "time", 0.5f, "delay", 1.5f, "easetype", "easeOutQuint"));
			iTween.FadeTo (star2.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 1.5f, "easetype", "easeincubic"));
			iTween.ScaleTo (star2.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 1.5f, "easetype", "spring"));
			
			iTween.MoveTo (star3.gameObject, iTween.Hash("x", 0.56f, "y", 0.67f, "time", 0.9f, "delay", 2f, "easetype", "easeOutQuint"));
			iTween.FadeTo (star3.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 2f, "easetype", "easeincubic"));
			iTween.ScaleTo (star3.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 2f, "easetype", "spring"));
		}
		
		// Result text slides in at 2.5 s, then the buttons follow every 0.5 s from 3 s to 5 s.
		iTween.MoveTo (resultText.gameObject, iTween.Hash("x", 0.49f,"time", 1, "delay", 2.5f, "easetype", "easeOutQuint"));
		
		iTween.MoveTo (homeGui.gameObject, iTween.Hash("y", 0.06f,"time", 0.2f, "delay", 3f, "easetype", "easeOutQuint"));
		iTween.MoveTo (retryGui.gameObject, iTween.Hash("y", 0.06f,"time", 0.2f, "delay", 3.5f, "easetype", "easeOutQuint"));
		iTween.MoveTo (moreGameGui.gameObject, iTween.Hash("y", 0.04f,"time", 0.2f, "delay", 4f, "easetype", "easeOutQuint"));
		iTween.MoveTo (playGui.gameObject, iTween.Hash("y", 0.06f,"time", 0.2f, "delay", 4.5f, "easetype", "easeOutQuint"));
		iTween.MoveTo (shareGui.gameObject, iTween.Hash("x", 0.89f,"time", 0.2f, "delay", 5f, "easetype", "easeOutQuint"));
		
		ShowResult ();
		
		// Advancing the level here means Play loads the next one, e.g. Level 4 becomes 5 and
		// UnlockLevel then writes isLevelLock5 as "false".
		PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1); 
		UnlockLevel();
		
		iTween.MoveTo (brillent.gameObject, iTween.Hash("x", 0.36f, "y", 0.83f, "time", 0.9f, "delay", 2.5f, "easetype", "easeOutQuint"));
		iTween.FadeTo (brillent.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.2f, "delay", 2.5f, "easetype", "easeincubic"));
		iTween.ScaleTo (brillent.gameObject, iTween.Hash("x", 0, "y", 0, "time", 1, "delay", 2.5f, "easetype", "spring"));

	}
	
	void ShowResult() 
	{
		resultText.text = "TOTAL SCORE: " + totalScore;
	}
	
	void UnlockLevel()
	{
		// Reads Level after the increment in TweenPage, so it unlocks the level that follows the
		// one just won.
		PlayerPrefs.SetString ("isLevelLock" + PlayerPrefs.GetInt("Level"), "false");
	}
	
	/// <summary>
	/// Clicks act on mouse down; mouse up only restores the pressed button's look.
	/// </summary>
	void Update ()
	{
		ButtonClick();
		
		if(Input.GetMouseButtonUp (0))
		{
			if(currentButton)
			{
				// Scale 0 returns the button to its plain pixelInset size.
				currentButton.transform.localScale = new Vector3(0,0,1);
				currentButton = null;
			}
		}
	}
	
	void ButtonClick()
	{
		// Each button is hit-tested by its screen rectangle against the mouse position every
		// frame.
		if(playGui.GetScreenRect().Contains (Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				AudioSource.PlayClipAtPoint (Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				
				currentButton = playGui;
				// A small nonzero scale enlarges the button by that fraction of the screen as
				// pressed feedback; the scene load follows at once.
				currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
				
				Application.LoadLevel("Loading");
			}
		}
		
		if(retryGui.GetScreenRect().Contains (Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				AudioSource.PlayClipAtPoint (Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				
				currentButton = retryGui;
				currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
				
				// Put back the level saved at Start so that reloading the level scene replays it.
				PlayerPrefs.SetInt("Level", previousLevel); 
				// Reloads the current scene; TotalScore keeps the score added in Start.
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		
		if(homeGui.GetScreenRect().Contains (Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				AudioSource.PlayClipAtPoint (Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				
				currentButton = homeGui;
				currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
				
				Application.LoadLevel("MenuPage");
			}
		}
		
		if(moreGameGui.GetScreenRect().Contains (Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				currentButton = moreGameGui;
				currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);

				Call7seasMoreGames ();
			}
		}
		
		if(shareGui.GetScreenRect().Contains (Input.mousePosition))
		{
			if(Input.GetMouseButtonDown(0))
			{
				currentButton = shareGui;
				currentButton.transform.localScale = new Vector3(0.01f, 0.03f, 1);
				
				Call7seasFBLogin ("Share");
			}
		}
	}
		
	/// <summary>
	/// Calls Call7seasGoogleAd with "F" 0.85 s after Start, later than the "B" call made at once.
	/// </summary>
	IEnumerator LoadAdBYTime()
	{
		yield return new WaitForSeconds (0.85f);
		Call7seasGoogleAd("F", "Show");
	}
	
	void ShowRatePage()
	{
		// Counts win pages across sessions; e.g. a stored 14 becomes 15, which calls the rate page
		// and restarts the counter at 0.
		int val = PlayerPrefs.GetInt("RateDisplay");
		val += 1;
		PlayerPrefs.SetInt("RateDisplay", val);
		
		if(val >= 15)
		{		
			Call7seasRatePage ();
			PlayerPrefs.SetInt("RateDisplay", 0);
		}
	}
	
	void Call7seasMoreGames()
	{
		if(FindObjectOfType<JAdController>()) 
		{
			FindObjectOfType<JAdController>().ShowMoreGame();
		}
	}
	
	void Call7seasGoogleAd(string type, string callTo)
	{
		
	}
	
	void Call7seasFBLogin(string type)
	{
		// Sharing goes through the scene's JFacebook, only when one is found.
		if(FindObjectOfType<JFacebook>()) 
		{
			FindObjectOfType<JFacebook>().PostMsg();
		}
	}
	
	void Call7seasGPSPushScore(string type, int val)
	{

	}
	
	void Call7seasRatePage ()
	{

	}

	void SizeTo (GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		// Converts design pixels to screen pixels per axis, e.g. 707x701 on a 1920x1080 screen
		// gives 1060.5 by 946.35, with the inset origin at 0,0.
		guitextureName.pixelInset = new Rect(0,0,Screen.width * (textureWidth/dignWidth), Screen.height * (textureHeight/dignHeight));
	}
}
