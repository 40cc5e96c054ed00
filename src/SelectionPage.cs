/*
 * Runs the level-selection screen. Start scales the buttons from a 1280×800 layout and swaps in
 * the lock texture for locked levels. Each frame, ButtonClick hit-tests the pointer; an unlocked
 * level saves its index under "Level" and loads the "Loading" scene. Next and back step
 * levelIndex, and CheckIndex then shows only the matching entry of groups, while Home or Escape
 * returns to "MenuPage".
 */
using UnityEngine;
using System.Collections;

public class SelectionPage : MonoBehaviour {

	public GUITexture bg;
	/// <summary>
	/// Index 0 is never read; level i sits at levels[i], and that i is the number saved as the
	/// selected level.
	/// </summary>
	public GUITexture[] levels;
	public GUITexture Backbtn;
	public GUITexture nextbtn;
	public GUITexture Home;
	public GUITexture heading;
	
	GUITexture currentButton;
	/// <summary>
	/// Current page, 1 to 4; it also indexes groups, so groups needs at least five entries.
	/// </summary>
	int levelIndex;
	public GameObject[] groups;
	private float dignWidth=1280f;
	private float dignHeight=800f;
	
	public Texture lockTexture;

	void Start () {

        Call7seasGoogleAd("B", "Hide");HideBannerAd();
		
		
		
		levelIndex=1;
		
		SizeTo(bg,1280f,800f);
		for(int i=1;i<levels.Length;i++){
			 SizeTo(levels[i],142f,110f);
		}
		SizeTo(nextbtn,115f,125f);
		SizeTo(Backbtn,115f,125f);
		SizeTo(Home,124f,133f);
		
		SizeTo(heading,672,103);
		
		CheckLocks();
		
		LoadSound();
			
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
    IEnumerator LoadAdBYTime()
	{
		yield return new WaitForSeconds(0.55f);
		Call7seasGoogleAd("F","ShowD");
	}
	
	void LoadSound(){
		
		if(GameObject.Find("MenuBgSound(Clone)")==null){
			GameObject bgSound=Instantiate(Resources.Load("MenuBgSound"))as GameObject;
			bgSound.transform.position=Camera.main.transform.position;
			
		}else
			GameObject.Find("MenuBgSound(Clone)").transform.position=Camera.main.transform.position;
		
	}

void CheckLocks()
	{
		// Starts at 2, so level 1 never gets a lock. Any other level stays locked unless its
		// "isLevelLock" key is exactly "false", and a key that was never saved returns "" and
		// locks the level.
		for(int i=2;i<levels.Length;i++)
			{
				if(PlayerPrefs.GetString("isLevelLock" + i)=="false")
			
				continue;
				
				levels[i].texture=lockTexture;
			}
		
		
		
	}
	
	void Update () {
ButtonClick();
		if(Input.GetMouseButtonUp(0))
		{
			if(currentButton!=null)
			{
				currentButton.transform.localScale=new Vector3(0f,0f,1);
				currentButton=null;
			}
		}
	} 

	void ButtonClick(){
		
		   for(int i=1;i<levels.Length;i++){
			
			// A level counts as locked when its texture name matches lockTexture's, so the texture
			// swap in CheckLocks is the lock itself.
			if(levels[i].GetScreenRect().Contains(Input.mousePosition))
				if(Input.GetMouseButtonDown(0))
				if(levels[i].gameObject.activeInHierarchy)
				
				if(levels[i].texture.name!=lockTexture.name)
				{
					currentButton=levels[i];
					AudioSource.PlayClipAtPoint (Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
					currentButton.transform.localScale=new Vector3(0.01f,0.03f,1);
				
					
					
					
					
					// Saves i, e.g. 3 for levels[3], under "Level" before the "Loading" scene
					// loads.
					PlayerPrefs.SetInt("Level",i);
	            
					Application.LoadLevel("Loading");
					Debug.Log("Level Is" + i);
				}
			
			
		}
		  
		  
		  if(nextbtn.GetScreenRect().Contains(Input.mousePosition))
			if(Input.GetMouseButtonDown(0))
			if(levelIndex<4)
			{
				AudioSource.PlayClipAtPoint (Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				currentButton=nextbtn;
				currentButton.transform.localScale=new Vector3(0.01f,0.03f,1);
				
				
				
					levelIndex++;
				CheckIndex();
				
			
			}
		
		 if(Backbtn.GetScreenRect().Contains(Input.mousePosition))
			if(Input.GetMouseButtonDown(0))	
			if(levelIndex>1)
			{
				AudioSource.PlayClipAtPoint (Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
				currentButton=Backbtn;
				currentButton.transform.localScale=new Vector3(0.01f,0.03f,1);
				
				
				
					levelIndex--;
				CheckIndex();
				
			
			}
		
		
		
		
		
        // Escape goes home from any page, without the click sound that the other buttons play.
        if ((Home.GetScreenRect().Contains(Input.mousePosition) &&Input.GetMouseButtonDown(0)) || Input.GetKeyDown(KeyCode.Escape))
			
			{
			
				currentButton=Home;
				currentButton.transform.localScale=new Vector3(0.01f,0.03f,1);
				
				
				Debug.Log("1");
				Application.LoadLevel("MenuPage");
			}
		  
		  
		  
		  
		  
		  
		
	}
	void SizeTo(GUITexture guitextureName,float textureWidth,float textureHeight){
	        
		// On a 2560×1440 screen, a 142×110 level tile becomes 2560 × 142/1280 = 284 by 1440 ×
		// 110/800 = 198 pixels.
		guitextureName.pixelInset=new Rect(0f,0f,Screen.width* (textureWidth/dignWidth),Screen.height*(textureHeight/dignHeight));
		
	}
	
	
	
	void Call7seasGoogleAd(string type,string callTo)
	{
		
	}
	
	/// <summary>
	/// Hides groups 1 through the last and shows only the one for levelIndex; e.g. going from page
	/// 2 to 3 leaves only groups[3] active, and groups[0] is left as it is.
	/// </summary>
	void  CheckIndex(){
		for(int i=1;i<groups.Length;i++)
		{
			groups[i].SetActive(false);
		}
		groups[levelIndex].SetActive(true);
	}
	
}
