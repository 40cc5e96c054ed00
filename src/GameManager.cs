/*
 * Runs one level of the game. Start resets the shared static state and the saved Star and Score,
 * sizes fonts and buttons to the screen, and fills the counters. Each frame, Update polls the
 * mouse and the escape key against the button rectangles: retry, pause, opening or closing the
 * special-arrow panel, and spending saved gold, silver or fire arrow counts. CheckForLevelComplete
 * and CheckForLevelFailed start delayed checks for objects named AppleHead and Arrow(Clone). Those
 * checks then show one result page loaded from Resources and hide the in-game controls.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	

	public GUITexture retryGui;
	public GUITexture HomeButton;
	/// <summary>
	/// Arrows left. ExtraArrow adds to it, the failure check reads it, and SetTheStars grades it
	/// against brillentStar and bestStar.
	/// </summary>
	public int NumberofArrows;
	public GUIText noOfArrowText;
	public GUIText scoreText;
	public GUIText levelText;

	/// <summary>
	/// Start sets this back to "Arrow" because a static keeps its value when the scene reloads. The
	/// gold and silver buttons switch it to their own names.
	/// </summary>
	public static string nameOfArrow="Arrow";

	public static int currentHit;
	public static int previousHit;
	/// <summary>
	/// While true, a pending level-complete check shows the failed page instead. ResetIsPageShowing
	/// clears it after 3 seconds.
	/// </summary>
	public static bool IsEnemyDie;

	private int totalArrowGiven;
	private int noOfAppleToHit;

	/// <summary>
	/// The AppleManager objects found at Start; their count is stored in noOfAppleToHit.
	/// </summary>
	private AppleManager[] noOfApple;


	public GUITexture uniqueArrowBtn;
	public GUIText arrowFireText;
	public GUIText arrowGoldText;
	public GUIText arrowSilverText;
	/// <summary>
	/// The button last pressed. It is enlarged on mouse down and shrunk back to zero scale on mouse
	/// up, so only its pixelInset size stays.
	/// </summary>
	private GUITexture currentButton;
	
	/// <summary>
	/// The panel state is read from the button's texture: while it shows uniqTexture the panel is
	/// closed, and the gold, silver and fire buttons ignore clicks.
	/// </summary>
	public Texture uniqTexture;
	public Texture nextUniqTexture;

	public GUITexture arrowGolden;
	public GUITexture arrowSilver;
	public GUITexture arrowFire;
	/// <summary>
	/// Set once a result page is shown. It then blocks the Home button and escape from opening the
	/// pause page.
	/// </summary>
	private bool isPageShowing;
	
	/// <summary>
	/// Star thresholds on arrows left. With brillentStar 3 and bestStar 1, two arrows left give 2
	/// stars and zero give 1.
	/// </summary>
	public int brillentStar;
	public int bestStar;

	/// <summary>
	/// Design resolution that SizeTo scales against.
	/// </summary>
	private float dignWidth = 1280F;
	private float dignHeight = 800F;
	

	void Awake()
	{
		// Renamed so the object does not carry Unity's "(Clone)" suffix and is found under its
		// plain name.
		GameObject dragCamera=Instantiate(Resources.Load("DragObjC")) as GameObject;
		dragCamera.name="DragObjC";	
	}
	
	void Start () {
	nameOfArrow="Arrow";
	totalArrowGiven=NumberofArrows;
	noOfApple=FindObjectsOfType<AppleManager>();
	noOfAppleToHit=noOfApple.Length;

	previousHit=0;
	// Cleared each time the scene loads, so a retry starts from zero stars and score.
	PlayerPrefs.SetInt("Star",0);
	PlayerPrefs.SetInt("Score",0);
	IsEnemyDie=false;
	currentHit=0;
	
      
            // Fonts follow screen width with integer division; at 1280 pixels wide these are 42
            // and the counters below are 53.
            arrowFireText.fontSize=Screen.width/30;
            arrowGoldText.fontSize=Screen.width/30;
            arrowSilverText.fontSize=Screen.width/30;
            noOfArrowText.fontSize=Screen.width/24;
            scoreText.fontSize=Screen.width/24;
            levelText.fontSize=Screen.width/24;

            // Each button is 100 by 100 design units, so on a 1920 by 1200 screen it becomes 150
            // by 150 pixels.
            SizeTo(retryGui, 100, 100);
            SizeTo(HomeButton, 100, 100);
            SizeTo(arrowFire, 100, 100);
            SizeTo(arrowGolden, 100, 100);
            SizeTo(arrowSilver, 100, 100);
            SizeTo(uniqueArrowBtn, 100, 100);
	
	CheckTexts();
	if(PlayerPrefs.GetInt("Level")==1)
	{
	}
	CheckUniqueArrowText();
	
	StartCoroutine(ShowLevelText());
	HideBannerAd();
	Call7seasGoogleAd("F", "Request");
	}
	
	/// <summary>
	/// Does nothing if no JAdController is in the scene; otherwise it calls ShowBanner on the first
	/// one found.
	/// </summary>
	void ShowBannerAd()
	{
		if(FindObjectOfType(typeof(JAdController)))
		{
			((JAdController)FindObjectOfType(typeof(JAdController))).ShowBanner();
		}
	}
	
	void HideBannerAd()
	{
		if(FindObjectOfType(typeof(JAdController)))
		{
			((JAdController)FindObjectOfType(typeof(JAdController))).HideBanner();
		}
	}
	
	IEnumerator ShowLevelText()
	{
		yield return new WaitForSeconds(2.0f);
		
		// GUIText positions are viewport fractions, so x 0.96 slides the level label to the right
		// edge after the 2-second wait.
		iTween.MoveTo(levelText.gameObject,iTween.Hash("x",0.96f,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
		yield return new WaitForSeconds(5.0f);
	}
	
	/// <summary>
	/// Despite its name, this clears IsEnemyDie, not isPageShowing.
	/// </summary>
	IEnumerator ResetIsPageShowing()
	{
		yield return new WaitForSeconds(3.0f);
		IsEnemyDie=false;
	}
	
	/// <summary>
	/// Adds two arrows and redraws the counters so the change is visible at once.
	/// </summary>
	void ExtraArrow()
	{
		NumberofArrows+=2;
		CheckTexts();
	}
	
	void CheckTexts()
	{
		
		levelText.text="Level : "+PlayerPrefs.GetInt("Level");
		noOfArrowText.text="Arrow : "+NumberofArrows;
		scoreText.text="Score : "+PlayerPrefs.GetInt("Score");
		
	}
	
	void Update () {
		ButtonClick();
		
		if(Input.GetMouseButtonUp(0) && currentButton)
		{
			currentButton.transform.localScale=new Vector3(0.0f,0.0f,1);
			currentButton=null;
		}
	}
	
	void ButtonClick()
	{
		// Reloads the current scene at once; Start then resets the statics and saved values.
		if(retryGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
			currentButton=retryGui;
			currentButton.transform.localScale=new Vector3(0.01f,0.03f,1);
			Application.LoadLevel(Application.loadedLevel);
			
		}
		
		// && binds tighter than ||, so either a click on Home or the escape key opens the pause
		// page, each only while no result page shows.
		if(HomeButton.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && !isPageShowing || Input.GetKeyDown("escape") && !isPageShowing)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip,GameObject.FindWithTag("MainCamera").transform.position);
			currentButton=HomeButton;
			currentButton.transform.localScale=new Vector3(0.01f,0.03f,1);
			ShowPausePage();
		}
		
		
		if(uniqueArrowBtn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			ShowArrow();
		}
		// Acts only when the panel is open, the button is not mid-tween (no iTween component on
		// it) and a saved gold arrow remains. It spends one, selects gold arrows and closes the
		// panel.
		if(arrowGolden.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && uniqueArrowBtn.texture.name!=uniqTexture.name && !arrowGolden.GetComponent<iTween>() && PlayerPrefs.GetInt("NoOfGoldArrow")>0)
		{
			nameOfArrow="ArrowGold";
			PlayerPrefs.SetInt("NoOfGoldArrow",PlayerPrefs.GetInt("NoOfGoldArrow")-1);
			ShowArrow();
			CheckUniqueArrowText();
		}
		if(arrowSilver.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && uniqueArrowBtn.texture.name!=uniqTexture.name && !arrowSilver.GetComponent<iTween>() && PlayerPrefs.GetInt("NoOfSilverArrow")>0)
		{
			PlayerPrefs.SetInt("NoOfSilverArrow",PlayerPrefs.GetInt("NoOfSilverArrow")-1);
			nameOfArrow="ArrowSilver";
			CheckUniqueArrowText();
			ShowArrow();
		}
		// Fire does not change nameOfArrow; it spawns a FireObj instead.
		if(arrowFire.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && uniqueArrowBtn.texture.name!=uniqTexture.name && !arrowFire.GetComponent<iTween>() && PlayerPrefs.GetInt("NoOfFireArrow")>0)
		{
			PlayerPrefs.SetInt("NoOfFireArrow",PlayerPrefs.GetInt("NoOfFireArrow")-1);
			Instantiate(Resources.Load("FireObj"));
			ShowArrow();
			CheckUniqueArrowText();
		}
		
	}
	
	void CheckUniqueArrowText()
	{
		// Adding string.Empty turns the saved int into text.
		arrowFireText.text=PlayerPrefs.GetInt("NoOfFireArrow")+string.Empty;
		arrowGoldText.text=PlayerPrefs.GetInt("NoOfGoldArrow")+string.Empty;
		arrowSilverText.text=PlayerPrefs.GetInt("NoOfSilverArrow")+string.Empty;
	}
	
	/// <summary>
	/// Toggles the panel. When closed it fans the three buttons out to x 0.45, 0.54 and 0.63 with
	/// their labels beside them. When open it stacks them all back at 0.72, with labels at 0.74.
	/// </summary>
	void ShowArrow()
	{
		if(uniqueArrowBtn.texture.name==uniqTexture.name)
				{
					iTween.MoveTo(arrowGolden.gameObject,iTween.Hash("x",0.63,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowSilver.gameObject,iTween.Hash("x",0.54,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowFire.gameObject,iTween.Hash("x",0.45,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowFireText.gameObject,iTween.Hash("x",0.446,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowSilverText.gameObject,iTween.Hash("x",0.535,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowGoldText.gameObject, iTween.Hash("x",0.63,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					uniqueArrowBtn.texture=nextUniqTexture;
				}
				else
				{
					iTween.MoveTo(arrowGolden.gameObject,iTween.Hash("x",0.72,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowSilver.gameObject,iTween.Hash("x",0.72,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowFire.gameObject,iTween.Hash("x",0.72,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowFireText.gameObject,iTween.Hash("x",0.74,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowSilverText.gameObject,iTween.Hash("x",0.74,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					iTween.MoveTo(arrowGoldText.gameObject, iTween.Hash("x",0.74,"time",1,"delay",0.25,"easetype",iTween.EaseType.easeOutCirc));
					
					uniqueArrowBtn.texture=uniqTexture;
				}
	}
	
	void ShowPausePage()
	{
		// The name check keeps repeated presses from stacking pages. A time scale of 0 freezes
		// timed gameplay while the page is open.
		if(GameObject.Find("PausePage(Clone)")==null)
		{
			Time.timeScale=0;
			Instantiate(Resources.Load("PausePage"));
		}
	}
	
	void HidePausePage()
	{
		if(GameObject.Find("PausePage(Clone)"))
		{
			// Restores normal time before removing the page.
			Time.timeScale=1;
			Destroy(GameObject.Find("PausePage(Clone)").gameObject);
		}
	}
	
	void LevelFailedByTime()
	{
		StartCoroutine(LevelFailed(1.5f));
	}
	
	void CheckForLevelComplete()
	{
		StartCoroutine(CheckWithTimeForLevelComplete());
	}
	
	void CheckForLevelFailed()
	{
		StartCoroutine(CheckForLevelFailedByTime());
	}
	
	IEnumerator CheckForLevelFailedByTime()
	{
		
		yield return new WaitForSeconds(1);
		// Fails only when, one second later, no plain arrow is still in flight, none are left to
		// shoot, and an AppleHead still exists.
		if(!CheckForArrowExist() && NumberofArrows<=0 && GameObject.Find("AppleHead"))
		{
			LevelFailedByTime();
		}
		
	}
	
	bool CheckForArrowExist()
	{
		if(GameObject.Find("Arrow(Clone)"))
		{
			return true;
		}
		return false;
	}
	
	IEnumerator CheckWithTimeForLevelComplete()
	{
		yield return new WaitForSeconds(1.5f);
		// The result page appears 2.5 seconds after the call: 1.5 seconds here plus 1 second in
		// LevelComplete.
		if(GameObject.Find("AppleHead")==null)
		{
			LevelCompleteByTime();
			
		}
	}

	void LevelCompleteByTime()
	{
		StartCoroutine(LevelComplete(1.0f));
	}

	IEnumerator LevelComplete(float timeVal)
	{
		yield return new WaitForSeconds(timeVal);
		// The result pages (LevelComplete or GameWin, and LevelFailed) shut each other out, so a
		// late check cannot show two.
		if(GameObject.Find("LevelComplete(Clone)")==null && GameObject.Find("GameWin(Clone)")==null && !IsEnemyDie && GameObject.Find("LevelFailed(Clone)")==null)
		{
			isPageShowing=true;
			HideButtonInGame();
			SetTheStars();
			// Level 80 and above shows the game-win page instead of the normal level-complete
			// page.
			if(PlayerPrefs.GetInt("Level")>=80)
			{
				Instantiate(Resources.Load("GameWin"));
			}
			else
			{
				Instantiate(Resources.Load("LevelComplete"));
			}
		}
		if(IsEnemyDie)
		{
			// An enemy death during the wait turns the win into a failure one second later.
			StartCoroutine(LevelFailed(1.0f));
		}
	}
	
	void HideButtonInGame()
	{
		retryGui.gameObject.SetActive(false);
		HomeButton.gameObject.SetActive(false);
		uniqueArrowBtn.gameObject.SetActive(false);
		arrowFire.gameObject.SetActive(false);
		arrowGolden.gameObject.SetActive(false);
		arrowSilver.gameObject.SetActive(false);
		
		arrowFireText.gameObject.SetActive(false);
		arrowGoldText.gameObject.SetActive(false);
		arrowSilverText.gameObject.SetActive(false);
		
		scoreText.gameObject.SetActive(false);
		noOfArrowText.gameObject.SetActive(false);
		levelText.gameObject.SetActive(false);
	}
	
	void SetTheStars()
	{
		// Each level gets at least 1 star, since the last branch catches every count below
		// bestStar.
		if(NumberofArrows>=brillentStar)
		{
			Debug.Log("Brillent");
			PlayerPrefs.SetInt("Star",3);
		}
		else if(NumberofArrows>=bestStar)
		{
			Debug.Log("Best");
			PlayerPrefs.SetInt("Star",2);
		}
		else if(NumberofArrows<bestStar)
		{
			Debug.Log("Good");
			PlayerPrefs.SetInt("Star",1);
		}
	}

	IEnumerator LevelFailed(float timeVal)
	{
		yield return new WaitForSeconds(timeVal);
		// Waits for the given delay, then shows the failed page only if no result page exists yet.
		if(GameObject.Find("LevelFailed(Clone)")==null && GameObject.Find("LevelComplete(Clone)")==null && GameObject.Find("GameWin(Clone)")==null)
		{
			isPageShowing=true;
			HideButtonInGame();
			Instantiate(Resources.Load("LevelFailed"));
		}

	}
	
	
	private void SizeTo(GUITexture guitextureName, float textureWidth, float textureHeight)
        {
            // Scales the button from the 1280 by 800 design to the real screen. For example, 100
            // by 100 on a 1024 by 600 screen gives 80 by 75 pixels anchored at the transform's
            // position.
            guitextureName.pixelInset = new Rect(0.0f, 0.0f, Screen.width * (textureWidth / dignWidth), Screen.height * (textureHeight / dignHeight));
        }

	private void Call7seasGoogleAd(string type, string callTo)
	{
	}


}
