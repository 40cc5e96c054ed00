/*
 * Renders countdowns into a TextMesh pair or a GUIText. Awake registers, under dicKeyType, a
 * function that reads a saved date from prefString and formats the time left. Update calls the
 * function for each entry in keys at most once per updateDelay and fills the results into the text
 * format string. A timer whose date has passed can restart itself and flags a bonus for the menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SubTimer : MonoBehaviour{
	
	public TextMesh timeText;
	public TextMesh strockTimeTxt;
	public GUIText timeTextGui;
	public string prefString;
	public string dicKeyType;
	
	private bool initialized;
	
	public float updateDelay; // not recommanded less than 0.02
	public string text;
	public string[] keys; // must be in the right order with the text
	public string emptyText = string.Empty;
	public Dictionary<string,lootWord> lootWords = new Dictionary<string, lootWord>();
	
	public bool shouldContinuToNextTime;
	public int minuteToGo =30,secondsToGo,hoursToGo;
	public delegate string lootWord();
	
	private float lastTime;
	
	void Start()
	{
		
	}
	
	
	void Awake(){
		
		
		if (!initialized)
		{
			Initialize();
		} 
		
	}
	
	void Initialize(){
		
		// The initialized flag keeps this Add to one call per instance, and adding the same key a
		// second time would throw.
		lootWords.Add(dicKeyType, () => {
			TimeSpan effectiveTime = Convert.ToDateTime(PlayerPrefs.GetString(prefString)) - System.DateTime.Now;
		
			
			if (effectiveTime.TotalSeconds <= 0){
 
				if(shouldContinuToNextTime){
					Debug.Log("Sala yah ku update hora");
					
					
					TimeSpan time = new TimeSpan(hoursToGo, minuteToGo, secondsToGo);
					DateTime nextDay = DateTime.Now + time;
					PlayerPrefs.SetString(prefString, nextDay.ToString());
					UpdateStuff();
				} else {
					UpdateStuff();
				}
				return emptyText; 
				
			}
			
			
			
			
			if (effectiveTime.Days > 0){
				return effectiveTime.Days + " Days";
			}
			// Only minutes and seconds appear, so 1:05:30 left shows as 05:30.
			return string.Format("{0:00}:{1:00}", effectiveTime.Minutes,effectiveTime.Seconds);
		});
		
		initialized = true;
	}

	public void StartNextTime(){

		// With the defaults of 0 h, 30 min and 0 s, the next due time is now plus half an hour.
		TimeSpan time = new TimeSpan(hoursToGo, minuteToGo, secondsToGo);
		DateTime nextDay = DateTime.Now + time;
		PlayerPrefs.SetString(prefString, nextDay.ToString());

	}
	
	
	
	void UpdateLabel ()
	{
		// we get all values
		var values = new object[keys.Length];
		// keys[i] fills {i} in text, and a key with no registered function shows emptyText.
		for (int i = 0; i < keys.Length; i++){
			if (lootWords.ContainsKey(keys[i]))
				values[i] = lootWords[keys[i]]();
			else
				values[i] = emptyText;
		}
		if (timeText) {
			timeText.text = string.Format(text, values);
			strockTimeTxt.text = timeText.text;
		}
		if (timeTextGui){ 
			timeTextGui.text = string.Format(text, values);
		}
	}
	
	
	// Update is called once per frame
	void Update (){
		if (updateDelay <= 0)
			return;
		
		// Unscaled time keeps the countdown ticking while Time.timeScale is 0, and an updateDelay
		// of 0.5 refreshes the label twice a second.
		if (lastTime + updateDelay > Time.unscaledTime)
			return;
		
		lastTime = Time.unscaledTime;
		UpdateLabel();
	}

	private void UpdateStuff(){
		PlayerPrefs.SetInt ("TodayBonusisThere",1);
		if(FindObjectOfType<MenuPage>()){
			FindObjectOfType<MenuPage>().SetBonus();
		}
	}

}
