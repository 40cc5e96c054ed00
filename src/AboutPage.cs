/*
 * Drives the about screen: Start scales each GUITexture from its 1280x800 design size to the
 * current screen and slides Home and MoreGames to y 0.01 with iTween. Update then checks every
 * frame for a click on either button or for Escape, which returns to MenuPage or asks a
 * JAdController, if one exists, to show more games.
 */
using UnityEngine;

public class AboutPage : MonoBehaviour {

	public GUITexture Description;//1019*639
	public GUITexture Home;//112*112
	public GUITexture MoreGames;//112*112
	public GUITexture bg; //1280*800

	float dignWidth = 1280;
	float dignHeight = 800;


	// Use this for initialization
	void Start () {
		SizeTo(bg,1280,800);
		SizeTo (Description, 1019, 639);
		SizeTo (Home, 112, 112);
		SizeTo (MoreGames, 112, 112);
		iTween.MoveTo(Home.gameObject, iTween.Hash(
			"y",0.01f,
			"time",.5,
			"delay",.1,
			"easetype",iTween.EaseType.easeOutCirc
			));
		
		iTween.MoveTo(MoreGames.gameObject, iTween.Hash(
			"y",0.01f,
			"time",.5,
			"delay",.1,
			"easetype",iTween.EaseType.easeOutCirc
			));
	}
	
	// Update is called once per frame
	void Update () {
		ButtonClick ();
	}

	void ButtonClick(){

		// && binds tighter than ||, so Escape alone goes home without any click.
		if(Home.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape)){
			AudioSource.PlayClipAtPoint((Resources.Load("ButtonSound")) as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			Application.LoadLevel("MenuPage");
		}
		if(MoreGames.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			Call7seasMoreGames();
			
		}
		
	}

	void Call7seasMoreGames(){
		if(FindObjectOfType<JAdController>()){
			FindObjectOfType<JAdController>().ShowMoreGame();
		}
	}

	void SizeTo(GUITexture guitextureName,float textureWidth,float textureHeight){

		// On a 1920x1200 screen a 112x112 button gets 1920*112/1280 = 168 by 1200*112/800 = 168
		// pixels, with zero offset from the object's screen position.
		guitextureName.pixelInset =  new Rect(0,0,Screen.width * (textureWidth / dignWidth),Screen.height * (textureHeight / dignHeight));
	}
	
}
