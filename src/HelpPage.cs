/*
 * Shows the help overlay during play and scales its textures from the 1280x800 design size. It
 * closes itself when the Back button is released or Escape is pressed, then either hands control
 * back to an open pause page or sets time back to normal speed.
 */
using UnityEngine;

public class HelpPage : MonoBehaviour {

	public GUITexture bg;//1280*800
	public GUITexture Description;//887*458
	public GUITexture HelpBG;//956*518
	public GUITexture Howtoplay;//551*86
	public GUITexture Backbtn;

	float dignWidth = 1280;
	float dignHeight = 800;

	// Use this for initialization
	void Start () {
		SizeTo(bg,1280,800);
		SizeTo (Description, 887, 458);
		SizeTo (HelpBG, 956, 518);
		SizeTo (Howtoplay, 551, 86);
		SizeTo (Backbtn, 122, 122);

	}
	
	// Update is called once per frame
	void Update () {
		ButtonClick ();
	}

	void ButtonClick(){

		// Without a GameManager object in the scene this page never closes itself.
		if(GameObject.Find("GameManager")){

			if(Backbtn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonUp(0) || Input.GetKeyDown(KeyCode.Escape)){
				if(GameObject.Find("PausePage(Clone)")){
					GameObject.Find("PausePage(Clone)").SendMessage("EnableAllTexture");
					Destroy(this.gameObject);
					Debug.Log("In The Pause");
				} else {
					Debug.Log("Doing This");
					// No pause page is open, so time goes back to normal speed before the overlay
					// is destroyed.
					Time.timeScale = 1;
					Destroy(this.gameObject);
				}
			}
		}

	}
	void SizeTo(GUITexture guitextureName,float textureWidth,float textureHeight){
		guitextureName.pixelInset =  new Rect(0,0,Screen.width * (textureWidth / dignWidth),Screen.height * (textureHeight / dignHeight));
	}

	void Call7seasGoogleAd(string type,string callTo){
	}

	void buttonclick(){
	}
}
