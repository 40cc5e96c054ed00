// Stand-ins for the ad, share and purchase services that the game's pages call (JAdController,
// JFacebook, JInApp). No ad network, Facebook or store is reached: each remembers what it was
// asked. The billing stand-in answers unpaid, so nothing is granted, unless a test sets
// answerPaid itself.
using System.Collections.Generic;
using UnityEngine;

public class JAdController : MonoBehaviour
{
	public bool bannerShown;
	public string lastAd;
	public int moreGamesShown;

	/// <summary>Set by StorePage.NoAdsPurchaseSuccess; then no banner or ad shows.</summary>
	bool NoAds { get { return PlayerPrefs.GetInt("NoAds") == 1; } }

	public void ShowBanner() { bannerShown = !NoAds; }
	public void HideBanner() { bannerShown = false; }

	public void ShowAd(string pageType)
	{
		if (!NoAds) lastAd = pageType;
	}

	public void ShowMoreGame() { moreGamesShown++; }
}

public class JFacebook : MonoBehaviour
{
	public int posts;

	public void PostMsg() { posts++; }
}

public class JInApp : MonoBehaviour
{
	/// <summary>Only a test's own call may set this; the store then answers paid.</summary>
	public bool answerPaid;
	public readonly List<string> asked = new List<string>();

	public void NoAds() { Buy("NoAds", "NoAdsPurchaseSuccess"); }
	public void Item1() { Buy("Item1", "UnlockAllLevelOnPurchaseSuccess"); }
	public void Item2() { Buy("Item2", "UnlockAllArrowOnPurchaseSuccess"); }

	void Buy(string item, string onSuccess)
	{
		asked.Add(item);
		if (!answerPaid)
		{
			Debug.Log("Purchase of " + item + " not paid");
			return;
		}
		if (FindObjectOfType<StorePage>())
			FindObjectOfType<StorePage>().SendMessage(onSuccess);
	}
}
