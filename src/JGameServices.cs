/*
 * Connects the game to Google Play Games through the plugin singletons. It handles sign-in and
 * sign-out, score submission, achievement unlocks, gift requests, and the platform's leaderboard
 * and achievement screens. Start subscribes the lasting handlers and OnDestroy removes the same
 * set, so every added listener needs a matching removal. Most calls return at once, and their
 * outcomes arrive later through the event handlers. A connection result updates optional scene
 * objects: the sign-in button, the menu and the avatar. A few listeners are added on demand and
 * remove themselves when their event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnionAssets.FLE;

public class JGameServices : AndroidNativeExampleBase
{
	/// <summary>
	/// Used only when submitting scores. Showing, resetting and looking up the board use
	/// LEADERBOARD_ID instead.
	/// </summary>
	private const string LEADERBOARD_NAME = "leaderboard_best_player";
	private const string PIE_GIFT_ID = "Pie";
	private const string LEADERBOARD_ID = "CgkIuvbdgosBEAIQBw";
	/// <summary>
	/// Shared by the step increment, the single reset, the lookup after achievements load, and the
	/// first entry of both UnLockAch overloads.
	/// </summary>
	private const string INCREMENTAL_ACHIEVEMENT_ID = "CgkIuvbdgosBEAIQAA";

	Texture defaulttexture;
	/// <summary>
	/// Public field, passed as the image of every gift request sent by SendGiftRequest.
	/// </summary>
	public Texture2D pieIcon;
	
	/// <summary>
	/// Each registration here has a removal in OnDestroy that must name the same handler, or the
	/// singleton keeps a reference to this object.
	/// </summary>
	void Start() {		
		SA_Singleton<GooglePlayConnection>.instance.addEventListener (GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
		SA_Singleton<GooglePlayConnection>.instance.addEventListener (GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
		// This is a static event, so it is subscribed with += rather than through the instance
		// listener methods used above.
		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		
		
		SA_Singleton<GooglePlayManager>.instance.addEventListener (GooglePlayManager.ACHIEVEMENT_UPDATED, OnAchievementUpdated);			
		SA_Singleton<GooglePlayManager>.instance.addEventListener (GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);
		SA_Singleton<GooglePlayManager>.instance.addEventListener (GooglePlayManager.SCORE_REQUEST_RECEIVED, OnScoreUpdated);			

		GooglePlayManager.ActionSendGiftResultReceived += OnGiftResult;
		GooglePlayManager.ActionPendingGameRequestsDetected += OnPendingGiftsDetected;
		GooglePlayManager.ActionGameRequestsAccepted += OnGameRequestAccepted;
		GooglePlayManager.ActionOAuthTokenLoaded += ActionOAuthTokenLoaded;
		
		GooglePlayManager.ActionAvailableDeviceAccountsLoaded += ActionAvailableDeviceAccountsLoaded;
		
		SA_Singleton<GooglePlayManager>.instance.addEventListener (GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievmnetsLoadedInfoListner);

		// A connection made before this object started has already raised its event, so the
		// handler is called directly to catch up.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}

	}
	
	/// <summary>
	/// Connected disconnects, and every other state, including one still connecting, starts a
	/// connect.
	/// </summary>
	private void ConncetButtonPress() {
		Debug.Log("GooglePlayManager State  -> " + GooglePlayConnection.state.ToString());
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayConnection>.instance.disconnect();
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}


	public void SignIn() {
		SA_Singleton<GooglePlayConnection>.instance.connect();
	}

	public void SignOut() {
		SA_Singleton<GooglePlayConnection>.instance.disconnect();
	}
	
	private void GetAccs() {
		SA_Singleton<GooglePlayManager>.instance.RetrieveDeviceGoogleAccounts();
	}

	private void RetrieveToken() {
		SA_Singleton<GooglePlayManager>.instance.LoadToken();
	}
	
	
	
	private void showLeaderBoardsUI() {
		SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
	}
	
	/// <summary>
	/// The listener is added before the load starts and OnLeaderBoardsLoaded removes it when it
	/// fires, so repeated calls do not stack listeners.
	/// </summary>
	private void loadLeaderBoards() {
		SA_Singleton<GooglePlayManager>.instance.addEventListener (GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoardsLoaded);			
		SA_Singleton<GooglePlayManager>.instance.LoadLeaderBoards();
	}
	
	/// <summary>
	/// When not connected this only starts a connection, so the board appears only on a later call
	/// after sign-in succeeds.
	/// </summary>
	public void showLeaderBoard() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardById(LEADERBOARD_ID);
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	/// <summary>
	/// Submits by leaderboard name rather than by id, and OnScoreSubmited receives the outcome.
	/// </summary>
	public void submitScore(int scoreINt) {
		SA_Singleton<GooglePlayManager>.instance.SubmitScore(LEADERBOARD_NAME, scoreINt);
	}

	/// <summary>
	/// The local flag is saved before the switch, so it is set even for numbers outside 1 to 10,
	/// which unlock nothing. For example, no = 3 stores Ach3 = 1 and unlocks the id under case 3.
	/// </summary>
	public void UnLockAch(int no) {

		PlayerPrefs.SetInt ("Ach" + no, 1);

		switch (no) {
			case 1:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(INCREMENTAL_ACHIEVEMENT_ID);
				break;
			case 2:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQAQ");
				break;
			case 3:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQAg");
				break;
			case 4:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQAw");
				break;
			case 5:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQBA");
				break;
			case 6:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQBQ");
				break;
			case 7:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQBg");
				break;
			case 8:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQBw");
				break;
			case 9:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQCA");
				break;
			case 10:
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIs7_zvq4fEAIQCg");
				break;

		}
	}

	/// <summary>
	/// Reads the saved Level on every check. Levels 1, 4, 5 and 8 unlock one achievement each and
	/// level 10 unlocks three. Any other level unlocks nothing, including 0, which GetInt returns
	/// when the key is absent.
	/// </summary>
	public void UnLockAch() {

		if (PlayerPrefs.GetInt("Level") == 1) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById(INCREMENTAL_ACHIEVEMENT_ID);
		} 

		if (PlayerPrefs.GetInt("Level") == 4) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIuvbdgosBEAIQAQ");
		} 

		if (PlayerPrefs.GetInt("Level") == 5) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIuvbdgosBEAIQAg");
		} 

		if (PlayerPrefs.GetInt("Level") == 8) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIuvbdgosBEAIQAw");
		} 

		if (PlayerPrefs.GetInt("Level") == 10) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIuvbdgosBEAIQBA");
		} 

		if (PlayerPrefs.GetInt("Level") == 10) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIuvbdgosBEAIQBQ");
		} 

		if (PlayerPrefs.GetInt("Level") == 10) {
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievementById("CgkIuvbdgosBEAIQBg");
		} 


	}
	
	/// <summary>
	/// Sends the reset, then re-reads the cached board straight away rather than waiting for a
	/// result event.
	/// </summary>
	private void ResetBoard() {
		SA_Singleton<GooglePlayManager>.instance.ResetLeaderBoard(LEADERBOARD_ID);
		UpdateBoardInfo();
	}


	/// <summary>
	/// Follows the same pattern as showLeaderBoard: with no connection it only starts signing in.
	/// </summary>
	public void showAchievementsUI() {
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		} else {
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
	
	/// <summary>
	/// This listener is separate from OnAchievmnetsLoadedInfoListner registered in Start, so both
	/// run when achievements load, and this one removes itself after the first load.
	/// </summary>
	private void loadAchievements() {
		SA_Singleton<GooglePlayManager>.instance.addEventListener (GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievementsLoaded);			
		SA_Singleton<GooglePlayManager>.instance.LoadAchievements();
	}
	
	private void reportAchievement() {
		// Unlocks by name, unlike the id-based calls elsewhere in this class.
		SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_simple_achievement_example");
	}
	
	private void incrementAchievement() {
		// Each call advances the incremental achievement by one step.
		SA_Singleton<GooglePlayManager>.instance.IncrementAchievementById(INCREMENTAL_ACHIEVEMENT_ID, 1);
	}
	
	private void revealAchievement() {
		SA_Singleton<GooglePlayManager>.instance.RevealAchievement("achievement_hidden_achievement_example");
	}
	
	private void ResetAchievement() {
		SA_Singleton<GooglePlayManager>.instance.ResetAchievement(INCREMENTAL_ACHIEVEMENT_ID);
	}
	
	private void ResetAllAchievements() {
		SA_Singleton<GooglePlayManager>.instance.ResetAllAchievements();
	}

	private void SendGiftRequest() {
		// The request carries pieIcon as its image, a message, and PIE_GIFT_ID as its data, and
		// OnGiftResult receives the outcome.
		SA_Singleton<GooglePlayManager>.instance.SendGiftRequest(GPGameRequestType.TYPE_GIFT, 1, pieIcon, "Here is some pie", PIE_GIFT_ID);
	}

	private void OpenInbox() {
		SA_Singleton<GooglePlayManager>.instance.ShowRequestsAccepDialog();
	}

	public void clearDefaultAccount() {
		SA_Singleton<GooglePlusAPI>.instance.ClearDefaultAccount();
	}

	
	/// <summary>
	/// Only STATE_CONNECTED counts as connected. A connection still in progress returns false.
	/// </summary>
	public bool isAlreadyConnected()
	{

		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			return true;
		}else
		{
			return false;
		}
	}
	
	//--------------------------------------
	//  PUBIC METHODS: Non GUI
	//--------------------------------------
	

	
	public void RequestAdvertisingId() {
		// Subscribes just before the request, and the handler unsubscribes itself, so each request
		// gets exactly one callback.
		GooglePlayUtils.ActionAdvertisingIdLoaded += ActionAdvertisingIdLoaded;
		SA_Singleton<GooglePlayUtils>.instance.GetAdvertisingId();
	}


	//--------------------------------------
	//  EVENTS
	//--------------------------------------
	
	void OnDestroy() {
		// Listeners are removed only while each singleton still exists, so teardown never reaches
		// an instance that has already been destroyed.
		if(!SA_Singleton<GooglePlayConnection>.IsDestroyed) {
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener (GooglePlayConnection.PLAYER_CONNECTED, OnPlayerConnected);
			SA_Singleton<GooglePlayConnection>.instance.removeEventListener (GooglePlayConnection.PLAYER_DISCONNECTED, OnPlayerDisconnected);
			GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		}

		if(!SA_Singleton<GooglePlayManager>.IsDestroyed) {	
			
			
			SA_Singleton<GooglePlayManager>.instance.removeEventListener (GooglePlayManager.ACHIEVEMENT_UPDATED, OnAchievementUpdated);			
			SA_Singleton<GooglePlayManager>.instance.removeEventListener (GooglePlayManager.SCORE_SUBMITED, OnScoreSubmited);
			SA_Singleton<GooglePlayManager>.instance.removeEventListener (GooglePlayManager.SCORE_REQUEST_RECEIVED, OnScoreUpdated);
			
			GooglePlayManager.ActionSendGiftResultReceived -= OnGiftResult;
			GooglePlayManager.ActionPendingGameRequestsDetected -= OnPendingGiftsDetected;
			GooglePlayManager.ActionGameRequestsAccepted -= OnGameRequestAccepted;

			GooglePlayManager.ActionAvailableDeviceAccountsLoaded -= ActionAvailableDeviceAccountsLoaded;
			GooglePlayManager.ActionOAuthTokenLoaded -= ActionOAuthTokenLoaded;
			
			SA_Singleton<GooglePlayManager>.instance.removeEventListener (GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievmnetsLoadedInfoListner);

		}
	}


	void Update() {


	}


	void ActionAdvertisingIdLoaded(GP_AdvertisingIdLoadResult res) {
		// Unsubscribes first, so a later RequestAdvertisingId registers the handler again without
		// doubling it.
		GooglePlayUtils.ActionAdvertisingIdLoaded -= ActionAdvertisingIdLoaded;
		
		if(res.IsSucceeded) {
			
			
			AndroidMessage.Create("Succeeded", "Advertising Id: " + res.id);
		} else {
			
			AndroidMessage.Create("Failed", "Advertising Id failed to loaed");
		}
	}	
	
	
	
	void OnAchievmnetsLoadedInfoListner() {
		
		GPAchievement ach = SA_Singleton<GooglePlayManager>.instance.GetAchievement(INCREMENTAL_ACHIEVEMENT_ID);
		if(ach != null) {
		}
	}
	
	
	void OnAchievementsLoaded(CEvent e) {
		// Removes itself first, so the listener added by loadAchievements handles only one load.
		SA_Singleton<GooglePlayManager>.instance.removeEventListener (GooglePlayManager.ACHIEVEMENTS_LOADED, OnAchievementsLoaded);			
		GooglePlayResult res  = e.data as GooglePlayResult;
		if(res.isSuccess)  {
			// On success, logs each field of every achievement, keyed by the manager's
			// achievements dictionary.
			foreach(string key in SA_Singleton<GooglePlayManager>.instance.achievements.Keys) {
				GPAchievement ach  = SA_Singleton<GooglePlayManager>.instance.GetAchievement(key);
				
				
				Debug.Log(ach.id);
				Debug.Log(ach.name);
				Debug.Log(ach.description);
				Debug.Log(ach.type);
				Debug.Log(ach.state);
				Debug.Log(ach.currentSteps);
				Debug.Log(ach.totalSteps);
			}
			
		} else {
		}
		
	}
	
	
	void OnAchievementUpdated(CEvent e) {
		GP_GamesResult result  = e.data as GP_GamesResult;
	}
	
	void OnLeaderBoardsLoaded(CEvent e) {
		SA_Singleton<GooglePlayManager>.instance.removeEventListener (GooglePlayManager.LEADERBOARDS_LOADED, OnLeaderBoardsLoaded);			
		GooglePlayResult res  = e.data as GooglePlayResult;
		// When the load succeeds but LEADERBOARD_ID is not among the boards, the method returns
		// without refreshing. A failed load still reaches UpdateBoardInfo.
		if(res.isSuccess) {
			GPLeaderBoard board = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard(LEADERBOARD_ID);
			if(board == null) {
				return;
			}
		} else {
		}
		
		UpdateBoardInfo();
	}

	/// <summary>
	/// Reads the board from the manager's cache and returns at once when it has not been loaded.
	/// </summary>
	private void UpdateBoardInfo() {
		
		GPLeaderBoard board = SA_Singleton<GooglePlayManager>.instance.GetLeaderBoard (LEADERBOARD_ID);
		if(board == null) {
			return;
		}
	}

	
	void OnScoreSubmited(CEvent e) {
		GooglePlayResult res  = e.data as GooglePlayResult;
	}
	
	
	/// <summary>
	/// Runs on SCORE_REQUEST_RECEIVED and only re-reads the cached board.
	/// </summary>
	void OnScoreUpdated() {
		UpdateBoardInfo();
	}
	
	void OnPlayerDisconnected() {
	}
	
	void OnPlayerConnected() {
	}
	
	/// <summary>
	/// Success notifies the scene as signed in. Any failure notifies it as signed out and logs the
	/// result code.
	/// </summary>
	void ActionConnectionResultReceived (GooglePlayConnectionResult result) {
		if(result.IsSuccess)  {
			Debug.Log("Connected!");
			NotifiesAllAsSignIn();
		} else {
			NotifiesAllAsSignOut();
			Debug.Log("Cnnection failed with code: " + result.code.ToString());
		}
	}
	
	/// <summary>
	/// Each scene object is found by type and skipped when absent. The button gets texture 1 here
	/// and 0 in NotifiesAllAsSignOut.
	/// </summary>
	private void NotifiesAllAsSignIn() {

		if (GameObject.FindObjectOfType<SignInGoogle>()) {
				GameObject.FindObjectOfType<SignInGoogle>().ChangeTextureTo (1);
		}

		if (GameObject.FindObjectOfType<MenuPage> ()) {
				GameObject.FindObjectOfType<MenuPage>().HideGoogleSignIn();
		}

		// The avatar changes only when the player record has an icon; otherwise the previous
		// avatar stays.
		if (GameObject.FindObjectOfType<GoogleAvatar> () && GooglePlayManager.instance.player.icon != null) {
			GameObject.FindObjectOfType<GoogleAvatar>().SetAvatar(1, GooglePlayManager.instance.player.icon );
		}

	}
	
	private void NotifiesAllAsSignOut() {
		if (GameObject.FindObjectOfType<SignInGoogle>()) {
			GameObject.FindObjectOfType<SignInGoogle>().ChangeTextureTo (0);
		}

		// The sign-out path resets the avatar without checking the player record, passing 0 and a
		// null icon.
		if (GameObject.FindObjectOfType<GoogleAvatar>()) {
			GameObject.FindObjectOfType<GoogleAvatar>().SetAvatar(0, null );
		}
	}	
	
	
	
	private void OnGiftResult(GooglePlayGiftRequestResult result) {
	}
	
	private void OnPendingGiftsDetected(List<GPGameRequest> gifts ) {
		// The gift list is not read here. The dialog only asks whether to open the requests
		// screen, and OnPromtGiftDialogClose handles the answer.
		AndroidDialog dialog = AndroidDialog.Create ("Pending Gifts Detected", "You got few gifts from your friends, do you whant to take a look?");
		dialog.OnComplete += OnPromtGiftDialogClose;
	}
	
	private void OnPromtGiftDialogClose(AndroidDialogResult res) {
		// YES opens the requests dialog, while NO and any other result do nothing.
		switch(res) {
			case AndroidDialogResult.YES:
				GooglePlayManager.instance.ShowRequestsAccepDialog();
				break;
			case AndroidDialogResult.NO:
				break;		
		}
	}
	
	private void OnGameRequestAccepted(List<GPGameRequest> gifts) { 
		foreach(GPGameRequest request in gifts) {
		}
	}
	
	private void ActionAvailableDeviceAccountsLoaded(List<string> accounts) {
		string accs = "Device contains following google accounts:\n";
		// Builds the text from the manager's deviceGoogleAccountList rather than the accounts
		// argument, one account per line.
		foreach(string s in GooglePlayManager.instance.deviceGoogleAccountList) {
			accs +=  s + "\n";
		}	
		
		AndroidDialog dialog =  AndroidDialog.Create("Accounts Loaded", accs, "Sign With Fitst one", "Do Nothing");
		dialog.OnComplete += SighDialogComplete;
	}
	
	private void SighDialogComplete(AndroidDialogResult res) {
		// YES connects with the first account in the list. If the list is empty, the index throws.
		if(res == AndroidDialogResult.YES) {
			GooglePlayConnection.instance.connect(GooglePlayManager.instance.deviceGoogleAccountList[0]);
		}
	}
	
	private void ActionOAuthTokenLoaded(string token) {
	}
	
}
