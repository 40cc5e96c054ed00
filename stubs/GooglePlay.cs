// Stand-in for the Google Play games plugin (a sign-in and game service): the singletons,
// event dispatcher, connection, manager, Google+ API, utils, dialogs and result types that
// JGameServices uses. No service is reached: each call is remembered, and each answer of the
// service comes from a call that the host or a test makes in the Java side's place (the On...
// methods), which raises the event that JGameServices listens to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE
{
	public class CEvent
	{
		public string name;
		public object data;
	}

	public class EventDispatcher : MonoBehaviour
	{
		readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

		public void addEventListener(string name, Action listener) { Listeners(name).Add(listener); }
		public void addEventListener(string name, Action<CEvent> listener) { Listeners(name).Add(listener); }
		public void removeEventListener(string name, Action listener) { Listeners(name).Remove(listener); }
		public void removeEventListener(string name, Action<CEvent> listener) { Listeners(name).Remove(listener); }

		List<Delegate> Listeners(string name)
		{
			if (!listeners.ContainsKey(name)) listeners[name] = new List<Delegate>();
			return listeners[name];
		}

		public void dispatch(string name, object data = null)
		{
			foreach (Delegate d in Listeners(name).ToArray())
			{
				if (d is Action a) a();
				else ((Action<CEvent>)d)(new CEvent { name = name, data = data });
			}
		}
	}
}

public class AndroidNativeExampleBase : MonoBehaviour { }

/// <summary>Made on first use and kept across scenes.</summary>
public class SA_Singleton<T> : UnionAssets.FLE.EventDispatcher where T : MonoBehaviour
{
	static T made;

	public static T instance
	{
		get
		{
			if (!made)
			{
				made = new GameObject(typeof(T).Name).AddComponent<T>();
				DontDestroyOnLoad(made.gameObject);
			}
			return made;
		}
	}

	/// <summary>True once the instance that was made has been destroyed.</summary>
	public static bool IsDestroyed { get { return (object)made != null && !made; } }
}

public enum GPConnectionState { STATE_UNCONFIGURED, STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }

public class GooglePlayConnectionResult
{
	public int code;
	public bool IsSuccess { get { return code == 0; } }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public const string PLAYER_CONNECTED = "player_connected";
	public const string PLAYER_DISCONNECTED = "player_disconnected";

	public static GPConnectionState state;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	/// <summary>The account asked for by the last connect, or null.</summary>
	public string account;

	void Awake() { state = GPConnectionState.STATE_DISCONNECTED; }

	public void connect() { connect(null); }

	public void connect(string accountName)
	{
		if (state == GPConnectionState.STATE_CONNECTED) return;
		account = accountName;
		state = GPConnectionState.STATE_CONNECTING;
	}

	public void disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		dispatch(PLAYER_DISCONNECTED);
	}

	/// <summary>The Java side's answer to connect: code 0 is success; the icon is the player's.</summary>
	public void OnConnectionResult(int code, Texture2D playerIcon)
	{
		state = code == 0 ? GPConnectionState.STATE_CONNECTED : GPConnectionState.STATE_DISCONNECTED;
		if (code == 0)
		{
			GooglePlayManager.instance.player = new GooglePlayerTemplate { icon = playerIcon };
			dispatch(PLAYER_CONNECTED);
		}
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { code = code });
	}
}

public class GooglePlayerTemplate
{
	public Texture2D icon;
}

public class GooglePlayResult
{
	public bool isSuccess;
}

public class GP_GamesResult : GooglePlayResult { }

public class GPAchievement
{
	public string id, name, description, type, state;
	public int currentSteps, totalSteps;
}

public class GPLeaderBoard { }

public class GPGameRequest { }

public enum GPGameRequestType { TYPE_GIFT, TYPE_WISH }

public class GooglePlayGiftRequestResult { }

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public const string ACHIEVEMENT_UPDATED = "achievement_updated";
	public const string SCORE_SUBMITED = "score_submited";
	public const string SCORE_REQUEST_RECEIVED = "score_request_received";
	public const string ACHIEVEMENTS_LOADED = "achievements_loaded";
	public const string LEADERBOARDS_LOADED = "leaderboards_loaded";

	public static event Action<GooglePlayGiftRequestResult> ActionSendGiftResultReceived;
	public static event Action<List<GPGameRequest>> ActionPendingGameRequestsDetected;
	public static event Action<List<GPGameRequest>> ActionGameRequestsAccepted;
	public static event Action<string> ActionOAuthTokenLoaded;
	public static event Action<List<string>> ActionAvailableDeviceAccountsLoaded;

	public GooglePlayerTemplate player;
	public List<string> deviceGoogleAccountList = new List<string>();
	public Dictionary<string, GPAchievement> achievements = new Dictionary<string, GPAchievement>();

	/// <summary>Every call made to the service, as "Method argument ...", in order.</summary>
	public readonly List<string> asked = new List<string>();

	void Ask(params object[] call) { asked.Add(string.Join(" ", call)); }

	public void RetrieveDeviceGoogleAccounts() { Ask("RetrieveDeviceGoogleAccounts"); }
	public void LoadToken() { Ask("LoadToken"); }
	public void ShowLeaderBoardsUI() { Ask("ShowLeaderBoardsUI"); }
	public void LoadLeaderBoards() { Ask("LoadLeaderBoards"); }
	public void ShowLeaderBoardById(string id) { Ask("ShowLeaderBoardById", id); }
	public void SubmitScore(string leaderboardName, long score) { Ask("SubmitScore", leaderboardName, score); }
	public void ResetLeaderBoard(string id) { Ask("ResetLeaderBoard", id); }
	public void ShowAchievementsUI() { Ask("ShowAchievementsUI"); }
	public void LoadAchievements() { Ask("LoadAchievements"); }
	public void UnlockAchievement(string name) { Ask("UnlockAchievement", name); }
	public void UnlockAchievementById(string id) { Ask("UnlockAchievementById", id); }
	public void IncrementAchievementById(string id, int steps) { Ask("IncrementAchievementById", id, steps); }
	public void RevealAchievement(string name) { Ask("RevealAchievement", name); }
	public void ResetAchievement(string id) { Ask("ResetAchievement", id); }
	public void ResetAllAchievements() { Ask("ResetAllAchievements"); }
	public void ShowRequestsAccepDialog() { Ask("ShowRequestsAccepDialog"); }

	public void SendGiftRequest(GPGameRequestType type, int lifetimeDays, Texture2D icon, string description, string playload)
	{
		Ask("SendGiftRequest", type, lifetimeDays, description, playload);
	}

	public GPAchievement GetAchievement(string id) { return achievements.TryGetValue(id, out GPAchievement a) ? a : null; }

	/// <summary>No leaderboard has been loaded from the service.</summary>
	public GPLeaderBoard GetLeaderBoard(string id) { return null; }

	/// <summary>The Java side reports game requests waiting for the player.</summary>
	public void OnPendingGameRequests(List<GPGameRequest> requests) { ActionPendingGameRequestsDetected?.Invoke(requests); }

	/// <summary>The Java side's answer to RetrieveDeviceGoogleAccounts.</summary>
	public void OnDeviceAccountsLoaded(List<string> accounts)
	{
		deviceGoogleAccountList = accounts;
		ActionAvailableDeviceAccountsLoaded?.Invoke(accounts);
	}
}

public class GooglePlusAPI : SA_Singleton<GooglePlusAPI>
{
	public bool defaultAccountCleared;

	public void ClearDefaultAccount() { defaultAccountCleared = true; }
}

public class GP_AdvertisingIdLoadResult
{
	public bool IsSucceeded;
	public string id;
}

public class GooglePlayUtils : SA_Singleton<GooglePlayUtils>
{
	public static event Action<GP_AdvertisingIdLoadResult> ActionAdvertisingIdLoaded;

	public bool advertisingIdAsked;

	public void GetAdvertisingId() { advertisingIdAsked = true; }

	/// <summary>The Java side's answer to GetAdvertisingId; a null id is a failure.</summary>
	public void OnAdvertisingIdLoaded(string id)
	{
		ActionAdvertisingIdLoaded?.Invoke(new GP_AdvertisingIdLoadResult { IsSucceeded = id != null, id = id });
	}
}

public enum AndroidDialogResult { YES, NO, CLOSED }

/// <summary>A native two-button dialog; it stays in the scene until the player answers.</summary>
public class AndroidDialog : MonoBehaviour
{
	public string title, message, yes, no;
	public event Action<AndroidDialogResult> OnComplete;

	public static AndroidDialog Create(string title, string message) { return Create(title, message, "Yes", "No"); }

	public static AndroidDialog Create(string title, string message, string yes, string no)
	{
		AndroidDialog dialog = new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
		dialog.title = title;
		dialog.message = message;
		dialog.yes = yes;
		dialog.no = no;
		return dialog;
	}

	/// <summary>The Java side reports the button the player pressed.</summary>
	public void OnButton(AndroidDialogResult result)
	{
		OnComplete?.Invoke(result);
		Destroy(gameObject);
	}
}

/// <summary>A native message box with one OK button.</summary>
public class AndroidMessage : MonoBehaviour
{
	public string title, message;

	public static AndroidMessage Create(string title, string message)
	{
		AndroidMessage box = new GameObject("AndroidMessage").AddComponent<AndroidMessage>();
		box.title = title;
		box.message = message;
		return box;
	}
}
