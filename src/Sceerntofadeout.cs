/*
 * Fades a full-screen GUITexture overlay. Each frame while the scene starts, Update lerps its
 * color toward clear until it is hidden. EndScene lerps it toward black and loads scene index 0
 * once it is nearly opaque; it takes one step per call, so it needs calling every frame.
 */
using UnityEngine;

public class Sceerntofadeout : MonoBehaviour {

public GUITexture forfade;
	public float fadeSpeed=1.5f;
	
	
	private bool sceneStarting =true;
	
	void Awake(){
		
		GetComponent<GUITexture>().pixelInset=new Rect(0f,0f,Screen.width,Screen.height);
		
	}
	
	
	
	void Start () {
	
	}
	

	void Update () {
	
		if(sceneStarting){
			
			StartScene();
			
		}
	
	}

	void FadeToClear(){
		
		GetComponent<GUITexture>().color=Color.Lerp(GetComponent<GUITexture>().color,Color.clear,fadeSpeed*Time.deltaTime);
		
	}
	
	void FadeToBlack(){
		
		GetComponent<GUITexture>().color=Color.Lerp(GetComponent<GUITexture>().color,Color.black,fadeSpeed*Time.deltaTime);
		
	}
	
	
	void StartScene(){
		
		FadeToClear();
		// At 60 fps each frame closes 1.5/60 = 0.025 of the remaining gap, so alpha falls from 1
		// to below 0.05 in about 118 frames, roughly 2 s.
		if(GetComponent<GUITexture>().color.a<=0.05f){
			GetComponent<GUITexture>().color=Color.clear;
			GetComponent<GUITexture>().enabled=false;
			sceneStarting=false;
			
		}
		
		
	}
	
	
	public void EndScene(){
		
		GetComponent<GUITexture>().enabled=true;
		FadeToBlack();
		if(GetComponent<GUITexture>().color.a>=0.95f){
			
			Application.LoadLevel(0);
			
		}
		
		
		
	}
	
	
	
}
