using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the sprite frames once in array order, then stays on the last frame.
/// </summary>
public class TestAnimForEnemy : MonoBehaviour {

	public string folderName;
	public string commonName;
	public Sprite[] spritObj;
		// Use this for initialization
	void Start () {

		StartCoroutine(AnimateNow());
	}
	
	IEnumerator AnimateNow () 
	{

		for (int i = 0; i < spritObj.Length; i ++)
		{

			GetComponent<SpriteRenderer>().sprite = spritObj[i];
			// 0.02s per frame, so ten frames take about 0.2s.
			yield return new WaitForSeconds(0.02f);


		}



	}

	// Update is called once per frame
	void Update () {
	
	}
}
