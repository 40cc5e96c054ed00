/*
 * Shows tutorial hints chosen by the saved Level. On level 1, helpObj1 appears at 2 s and is
 * destroyed at 6 s, when helpObj2 replaces it until 10 s. On level 2 the special-arrow GUITexture
 * is sized from the 1280x800 design. After 1 s it steps through s at 0.1 s per frame, then holds
 * the last frame 4 s and hides.
 */
using UnityEngine;
using System.Collections;

public class HelpInGameM : MonoBehaviour
{
	public GameObject helpObj1;
	public GameObject helpObj2;
	public GUITexture useSpecialArrow;
	public Texture[] s;
	float dignWidth = 1280;
	float dignHeight = 800;
	
	void Start ()
	{
		if(PlayerPrefs.GetInt ("Level") == 1)
		{
			StartCoroutine (ShowHelp ()); 
		}
		
		if(PlayerPrefs.GetInt ("Level") == 2)
		{
			StartCoroutine (UseSpecialArrow());
		}
	}
	
	IEnumerator UseSpecialArrow ()
	{
		SizeTo (useSpecialArrow,308, 200);

		useSpecialArrow.gameObject.SetActive(true);
		
		yield return new WaitForSeconds (1f);		
		int i = 0;
		while (i < s.Length)
		{
			yield return new WaitForSeconds (0.1f);
			useSpecialArrow.texture = s[i];
			
			i++;
		}
		
		yield return new WaitForSeconds (4f);
		useSpecialArrow.gameObject.SetActive(false);
	}
	
	IEnumerator ShowHelp ()
	{
		yield return new WaitForSeconds (2);
		helpObj1.SetActive (true);
		
		yield return new WaitForSeconds (4);
		Destroy (helpObj1);
		
		helpObj2.SetActive (true);
		
		yield return new WaitForSeconds (4);
		Destroy (helpObj2);
	}
		
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Same design-to-screen scaling as GameWin's SizeTo, e.g. 308x200 on 1920x1080 gives 462 by
	/// 270.
	/// </summary>
	void SizeTo (GUITexture guitextureName, float textureWidth, float textureHeight)
	{
		guitextureName.pixelInset = new Rect(0,0,Screen.width * (textureWidth/dignWidth), Screen.height * (textureHeight/dignHeight));
	}
}
