/*
 * Seeds PlayerPrefs on the first launch with the timestamps that timer scripts later parse back
 * into dates. Every cooldown starts out already due, and the four bonuses come due one day apart.
 */
using UnityEngine;
using System;
public class PrefSetUpManager : MonoBehaviour {

	private DateTime nextTime;

	void Awake(){
		// A missing key reads as 0, so this block runs on the first launch only and is skipped
		// once FirstTime is set.
		if (PlayerPrefs.GetInt ("FirstTime") <= 0) {
			PlayerPrefs.SetInt("FirstTime" , 1);

			 nextTime = System.DateTime.Now;

			// Dates are saved with DateTime.ToString in the current culture's format, and the
			// reader has to parse them with that same culture.
			PlayerPrefs.SetString("CurrentLive" , nextTime.ToString());
			
			PlayerPrefs.SetString("FreeLootNextTime" , nextTime.ToString());

			PlayerPrefs.SetString("DailyLootNextTime" , nextTime.ToString());

			PlayerPrefs.SetString("TrainingNextTime" , nextTime.ToString());

			PlayerPrefs.SetString("FreePowerNextTime" , nextTime.ToString());

			PlayerPrefs.SetString("FreeCoinsNextTime" , nextTime.ToString());

			PlayerPrefs.SetString("FreeGemsNextTime" , nextTime.ToString());

			PlayerPrefs.SetString("DailyChallengeNextTime" , nextTime.ToString());

			PlayerPrefs.SetInt ("TodayBonusisThere",1);
			TimeSpan time = new TimeSpan(0,0,0);
			DateTime nextDay = DateTime.Now + time;
			
			PlayerPrefs.SetString("Bonus1NextTime" , nextDay.ToString());

			// Bonus1 is due now, Bonus2 after 24 hours, Bonus3 after 48 and Bonus4 after 72.
			time = new TimeSpan(24,0,0); 
			nextDay = DateTime.Now + time;
			PlayerPrefs.SetString("Bonus2NextTime" , nextDay.ToString());

			time = new TimeSpan(48,0,0);
			nextDay = DateTime.Now + time;
			PlayerPrefs.SetString("Bonus3NextTime" , nextDay.ToString());

			time = new TimeSpan(72,0,0);
			nextDay = DateTime.Now + time;
			PlayerPrefs.SetString("Bonus4NextTime" , nextDay.ToString());
		}
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
