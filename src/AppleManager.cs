using UnityEngine;

/// <summary>
/// On each apple (named AppleHead). An arrow entering it scores 100, removes the apple and asks the
/// GameManager whether the level is complete.
/// </summary>
public class AppleManager : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D col)
	{
		if(col.gameObject.tag == "Arrow" || col.gameObject.tag == "ArrowGold" || col.gameObject.tag == "ArrowSilver")
		{
			PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 100);
			GameObject gameM = GameObject.Find("GameManager");
			gameM.SendMessage("CheckTexts");
			Destroy(this.gameObject);
			gameM.SendMessage("CheckForLevelComplete");
		}
	}
}
