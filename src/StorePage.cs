/*
 * Runs the store screen. Start sizes each GUITexture against a 1280x800 design and slides or fades
 * it into place. Update polls for mouse release over each button: the buy buttons forward a
 * purchase key to a JInApp found in the scene, and home or Escape plays a sound, slides everything
 * out and loads the menu after 0.8 s. The public PurchaseSuccess methods write their rewards to
 * PlayerPrefs and reload the current scene so the page starts over.
 */
using UnityEngine;
using System;


public class StorePage : MonoBehaviour {

	#region Variables

	public GUITexture HelpBG;
	public GUITexture buy1;
	public GUITexture buy2;
	public GUITexture buy3;
	public GUITexture noads;
	public GUITexture levelsbg;
	public GUITexture arrowBg;
	public GUITexture storeFrame;
	public GUITexture storeText;
	public GUITexture 	homeBtn,bg;

	GUITexture currentButton;

	/// <summary>
	/// Design resolution; SizeTo divides each texture size by these to get a fraction of the real
	/// screen.
	/// </summary>
	float dignWidth = 1280f;
	float dignHeight = 800f;
	#endregion



	void Start () {

		Call7seasGoogleAd("B","Hide");
		SizeTo(bg,1280f,800f);	
		SizeTo(storeFrame,653f,94f);	
		SizeTo(HelpBG,956f,518f);	
		SizeTo(homeBtn,134f,142f);	
		SizeTo(buy1,210f,73f);	
		SizeTo(buy2,210f,73f);	
		SizeTo(buy3,210f,73f);	
		SizeTo(noads,208f,297f);	
		SizeTo(levelsbg,208f,297f);	
		SizeTo(arrowBg,208f,297f);				
		SizeTo(storeText,250f,68f);	


		TweenPage();
		LoadSound();
	}
	
	void TweenPage()
	{
		iTween.FadeTo(HelpBG.gameObject,iTween.Hash("alpha",0.5f,"time",1,"delay",0.1,"easetype","easeincubic"));				
		iTween.FadeTo(levelsbg.gameObject,iTween.Hash("alpha",0.5f,"time",1,"delay",0.1,"easetype","easeincubic"));				

		// GUITexture positions are in viewport units, so 0.81 means 81% of screen height.
		iTween.MoveTo(storeFrame.gameObject, iTween.Hash( "y",0.81f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(storeText.gameObject, iTween.Hash( "y",0.825f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(noads.gameObject, iTween.Hash( "x",0.2f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(arrowBg.gameObject, iTween.Hash( "x",0.64f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(buy1.gameObject, iTween.Hash( "y",0.22f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(buy2.gameObject, iTween.Hash( "y",0.22f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(buy3.gameObject, iTween.Hash( "y",0.22f,"time",0.9,"delay",0.5, "easetype","easeOutQuint"));
		iTween.MoveTo(homeBtn.gameObject, iTween.Hash( "x",0.88f,"time",0.9,"delay",0.7, "easetype","easeOutQuint"));
	}

	void DeTweenPage()
	{
		// Targets beyond 0..1 push each element off-screen; the longest tween, homeBtn, ends at
		// 0.34 + 0.5 = 0.84 s.
		iTween.MoveTo(storeFrame.gameObject, iTween.Hash( "y",1.81f,"time",0.5,"delay",0.1, "easetype","easeOutQuint"));
		iTween.MoveTo(storeText.gameObject, iTween.Hash( "y",1.825f,"time",0.5,"delay",0.1, "easetype","easeOutQuint"));
		iTween.FadeTo(HelpBG.gameObject,iTween.Hash("alpha",0f,"time",0.2,"delay",0.2f,"easetype","easeincubic"));				
		iTween.FadeTo(levelsbg.gameObject,iTween.Hash("alpha",0f,"time",0.25,"delay",0.1,"easetype","easeincubic"));				
		iTween.MoveTo(noads.gameObject, iTween.Hash( "x",-1f,"time",0.5,"delay",0.25, "easetype","easeOutQuint"));
		iTween.MoveTo(arrowBg.gameObject, iTween.Hash( "x",1f,"time",0.5,"delay",0.25, "easetype","easeOutQuint"));
		iTween.MoveTo(buy1.gameObject, iTween.Hash( "y",-1.22f,"time",0.5,"delay",0.25, "easetype","easeOutQuint"));
		iTween.MoveTo(buy2.gameObject, iTween.Hash( "y",-1.22f,"time",0.5,"delay",0.25, "easetype","easeOutQuint"));
		iTween.MoveTo(buy3.gameObject, iTween.Hash( "y",-1.22f,"time",0.5,"delay",0.25, "easetype","easeOutQuint"));
		iTween.MoveTo(homeBtn.gameObject, iTween.Hash( "x",1.88f,"time",0.5,"delay",0.34, "easetype","easeOutQuint"));
	}

	void Update () {

		// ButtonClick runs first, so on a release frame the pressed-button scale it sets is
		// replaced below by (0,0,1) in that same frame and currentButton is cleared.
		ButtonClick();
		if(Input.GetMouseButtonUp(0))
		{
			if(currentButton)
			{
				currentButton.transform.localScale = new Vector3(0,0,1);
				currentButton = null;
			}

		}
	}

	void ButtonClick()
	{
		// && binds tighter than ||, so Escape triggers this branch wherever the pointer is.
		if(homeBtn.GetScreenRect().Contains(Input.mousePosition) == true && Input.GetMouseButtonUp(0) ||Input.GetKeyDown(KeyCode.Escape))
		{
			AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);

			currentButton = homeBtn;
			currentButton.transform.localScale = new Vector3(0.01f,0.03f,1);
			
			DeTweenPage();

			// The 0.8 s delay gives the DeTweenPage tweens time to play before the scene changes.
			Invoke("LoadMenu",0.8f);
			
		}    	
		
		
    	// Each buy button is tested on its own, so overlapping rects would fire more than one
    	// purchase in a frame.
    	if(buy1.GetScreenRect().Contains(Input.mousePosition) == true && Input.GetMouseButtonUp(0))
		{
			Debug.Log("NoAds");

			currentButton = buy1;
			currentButton.transform.localScale = new Vector3(0.01f,0.03f,1);

     		Call7seasInApp("NoAds");

		} 
		
		
    	if(buy2.GetScreenRect().Contains(Input.mousePosition) == true && Input.GetMouseButtonUp(0))
		{

			Debug.Log("All Levels");

			currentButton = buy2;
			currentButton.transform.localScale = new Vector3(0.01f,0.03f,1);

			// buy2 maps to the "Item1" key and buy3 to "Item2".
			Call7seasInApp("Item1");
		}    		
		
    	if(buy3.GetScreenRect().Contains(Input.mousePosition) == true && Input.GetMouseButtonUp(0))
		{
			
			Debug.Log("All Arrows");
			
			currentButton = buy3;
			currentButton.transform.localScale = new Vector3(0.01f,0.03f,1);
			
			Call7seasInApp("Item2");
		}    		
		
    	
	}

	void LoadSound () {	


		// Looks the music object up by the name Unity gives an instantiated clone, creating one
		// only when none exists, otherwise moving the existing one to the camera.
		if(GameObject.Find("MenuBgSound(Clone)") == null){
			
			GameObject tempAudio=Instantiate(Resources.Load("MenuBgSound")) as GameObject;	
			tempAudio.transform.position = Camera.main.transform.position;
		}
		else{
			GameObject.Find("MenuBgSound(Clone)").transform.position = Camera.main.transform.position;	
		}
	}		

	void LoadMenu()
	{
		Application.LoadLevel("MenuPage");
	}

	void Call7seasInApp(string type)
	{

		switch (type)
		{
		case "NoAds":
			// With no JInApp in the scene the request is silently dropped.
			if(FindObjectOfType<JInApp>())
			{
				FindObjectOfType<JInApp>().NoAds();
			}					

			break;
			
		case "Item1":
			if(FindObjectOfType<JInApp>())
			{
				FindObjectOfType<JInApp>().Item1();
			}					

			break;
			
		case "Item2":
			if(FindObjectOfType<JInApp>())
			{
				FindObjectOfType<JInApp>().Item2();
			}					

			break;
			
		default:
			break;
			
		}

	}

	public void UnlockAllLevelOnPurchaseSuccess()
	{
		// Writes isLevelLock0 through isLevelLock14 as the string "false".
		for(int k=0; k<15; k++)
		{
			PlayerPrefs.SetString("isLevelLock"+k,"false");
		}

		// Reloading the scene makes the store read the updated PlayerPrefs from scratch.
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void UnlockAllArrowOnPurchaseSuccess()
	{
		// GetInt returns 0 for a missing key, so a first purchase leaves 20 of each arrow type.
		PlayerPrefs.SetInt("NoOfGoldArrow",PlayerPrefs.GetInt("NoOfGoldArrow")+20);
		PlayerPrefs.SetInt("NoOfSilverArrow",PlayerPrefs.GetInt("NoOfSilverArrow")+20);
		PlayerPrefs.SetInt("NoOfFireArrow",PlayerPrefs.GetInt("NoOfFireArrow")+20);

		Application.LoadLevel(Application.loadedLevelName);
	}

	public void NoAdsPurchaseSuccess()
	{
		PlayerPrefs.SetInt("NoAds",1);
		Application.LoadLevel(Application.loadedLevelName);
	}

	void Call7seasGoogleAd(string type,string callTo)
	{
	}

	void SizeTo(GUITexture guitextureName, float textureWidth,float textureHeight)
	{

		// Example: on a 1920x1080 screen buy1 (210x73) becomes 1920*210/1280 = 315 by 1080*73/800
		// ≈ 98.6 pixels; the inset starts at 0,0, so the texture extends up and right from its
		// position.
		guitextureName.pixelInset = new Rect(0,0,(Screen.width * (textureWidth/dignWidth)),(Screen.height * (textureHeight/dignHeight)));

	}

}
