using UnityEngine;

/// <summary>
/// The daily bonus popup that MenuPage shows while "TodayBonusisThere" is set. Collecting gives one
/// of each special arrow, starts the next countdown and closes the popup.
/// </summary>
public class TodayBonus : MonoBehaviour {

	public GUITexture collectBtn;
	public SubTimer subTimer;

	void Update () {
		if(collectBtn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			AudioSource.PlayClipAtPoint(Resources.Load("ButtonSound") as AudioClip, GameObject.FindWithTag("MainCamera").transform.position);
			PlayerPrefs.SetInt("NoOfGoldArrow", PlayerPrefs.GetInt("NoOfGoldArrow") + 1);
			PlayerPrefs.SetInt("NoOfSilverArrow", PlayerPrefs.GetInt("NoOfSilverArrow") + 1);
			PlayerPrefs.SetInt("NoOfFireArrow", PlayerPrefs.GetInt("NoOfFireArrow") + 1);
			PlayerPrefs.SetInt("TodayBonusisThere", 0);
			subTimer.StartNextTime();
			gameObject.SetActive(false);
		}
	}
}
