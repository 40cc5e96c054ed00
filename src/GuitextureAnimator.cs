/*
 * Plays the attached GUITexture's frames from tex once, one every 0.1 s. From the tenth frame on
 * it sets the object's z to 6, raising it in GUI draw order; with an empty tex nothing changes.
 */
using UnityEngine;
using System.Collections;

public class GuitextureAnimator : MonoBehaviour
{
	public Texture[] tex;

	void Start ()
	{
		StartCoroutine (AnimateThis ());
	}
	
	IEnumerator AnimateThis ()
	{
		yield return new WaitForSeconds (0.0f);
		
		int i = 0;
		while (i < tex.Length)
		{
			yield return new WaitForSeconds (0.1f);
			GetComponent<GUITexture>().texture = tex[i];
			
			if(i > 8)
			{
				transform.position = new Vector3 (transform.position.x, transform.position.y, 6);
			}
			
			i++;
		}
	}
		
	void Update ()
	{

	}
}
