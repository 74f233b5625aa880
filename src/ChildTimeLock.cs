/*
 * Limits play time: when a play timer runs out, the app switches to a lock scene, and after a
 * five-minute rest timer it returns to the main menu. A single instance from Create, kept across
 * scene loads, advances the active timers each frame, and the static Lock and Unlock calls act
 * through it. Lock state, lock start time and the play limit are kept in PlayerPrefs, so a lock
 * survives a restart. Static flags set by scenes decide whether an expired play timer locks at
 * once or waits.
 */
using UnityEngine;
using System;



public class ChildTimeLock : MonoBehaviour
{
	internal const int PLAY_MINUTES1 = 15;
	internal const int PLAY_MINUTES2 = 30;
	internal const int PLAY_MINUTES3 = 60;
	
	internal const int REST_MINUTES = 5;                           
	
	internal const string kLockedState = "Locked";                         
	internal const string kLockStartTime = "LockStartTime";        
	internal const string kMaxPlayTime = "MaxPlayTime";            
		
	/// <summary>
	/// The only instance; Lock and Unlock do nothing until Create has set it.
	/// </summary>
	static ChildTimeLock _instance = null;
	
	public static void Create() {

		if(_instance == null) {
            _instance = new GameObject("ChildTimeLock", typeof(ChildTimeLock)).GetComponent<ChildTimeLock>();
			DontDestroyOnLoad(_instance.gameObject);
		}
			
	}
	
	public delegate void TimerCallBack();
	
	class YTimer {
		
		public float totalSeconds;
		
		float _passedSeconds; 
		
		public TimerCallBack callbackOnTimesUp;
		
		public bool active = true;

		public float GetPassedSeconds() {
			return _passedSeconds;
		}

		public void SetPassedSeconds(float passed) {
			_passedSeconds = passed;
		}

		public void Reset() {
			_passedSeconds = 0;
		}

		/// <summary>
		/// Once the total is reached, the callback runs on every call, not just once, until active
		/// is cleared or the count is reset.
		/// </summary>
		public void UpdateWithDeltaTime(float deltaTime) {

			if (!active) {
				return;
			}

			_passedSeconds += deltaTime;

			if (_passedSeconds >= totalSeconds) {
				if (callbackOnTimesUp != null) {
					callbackOnTimesUp();
				}
			}
		}
	}
	
	/// <summary>
	/// Wall-clock time of the last pause; OnApplicationPause measures the time away from it.
	/// </summary>
	DateTime _enterBackgroundTime = System.DateTime.Now;
	YTimer _playTimer;                                
	YTimer _lockTimer;                                
	
	bool _locked;
	
	internal static bool currSceneIsParentscenterOrLock;
	
	internal static bool isPlayingGame;
	
	internal static bool timeIsUp;
	
	/// <summary>
	/// Created lazily, so _playTimer stays null and Update skips it until it is first asked for;
	/// LoadMaxPlayTime needs it assigned first.
	/// </summary>
	YTimer GetPlayTimer() {
	
		if (_playTimer == null) {
			_playTimer = new YTimer ();
			if (_playTimer.callbackOnTimesUp == null) {
				_playTimer.callbackOnTimesUp = PlayTimeIsUp;
			}
			
			LoadMaxPlayTime();
		}
		return _playTimer;
	}
	
	YTimer GetLockTimer() {
		
		if (_lockTimer == null) {
			_lockTimer = new YTimer ();
			if (_lockTimer.callbackOnTimesUp == null) {
				_lockTimer.callbackOnTimesUp = LockTimeIsUp;
			}
			_lockTimer.totalSeconds = REST_MINUTES * 60;
		}
		return _lockTimer;
	}
	
	
	/// <summary>
	/// When a saved lock is found, Lock keeps the stored start time because _locked is already
	/// true. LoadLockStartTime must run after it, since LockInternal resets the rest timer to zero.
	/// </summary>
	internal void Start () {
		timeIsUp = false;
		LoadLockState ();
		if (_locked) {
			timeIsUp = true;
			Lock();
			LoadLockStartTime();
		} else {
			GetPlayTimer().Reset();
		}
	}
	
	
	void Update () {
		if (_playTimer != null) {
			_playTimer.UpdateWithDeltaTime(Time.deltaTime);
		}
		if (_lockTimer != null) {
			_lockTimer.UpdateWithDeltaTime(Time.deltaTime);
		}
	}
	
	void ResetPlayStartTime() {
		_playTimer.Reset ();
	}
	
	
	void LockInternal () {
		if (!_locked) {
			SaveLockStartTime();
		}
		_locked = true;
		SaveLockState();
		if (_playTimer != null) {
			_playTimer.active = false;
		}
		YTimer lockTimer = GetLockTimer ();
		lockTimer.active = true;
		lockTimer.Reset ();
	}
	
	void UnlockInternal() {
		_locked = false;
		SaveLockState();
		if (_lockTimer != null) {
			_lockTimer.active = false;
		}
		YTimer playTimer = GetPlayTimer ();
		playTimer.active = true;
		playTimer.Reset ();
	}
	
	void OnApplicationPause(bool paused) {
	
		DateTime currentTime = System.DateTime.Now;
		
		if(paused) {
			_enterBackgroundTime = currentTime;
		} else {
			// When locked, the wall time away is added to the rest timer: 60 s served plus 180 s
			// away gives 240 of 300. When unlocked, an absence of five minutes or more resets play
			// time, while four minutes does not.
			TimeSpan interval = currentTime - _enterBackgroundTime;
			if (_locked) {
				if(_lockTimer != null) {
					_lockTimer.SetPassedSeconds(_lockTimer.GetPassedSeconds() + (float)interval.TotalSeconds);
				}
			} else if (_playTimer != null && interval.TotalMinutes >= REST_MINUTES){
				_playTimer.Reset();
			}
		}
	}
	
	public static void Lock() {
		if (_instance != null) { 
			_instance.LockInternal ();
			MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_Lock");
		}
	}
	
	public static void Unlock() {
		if (_instance != null) { 
			_instance.UnlockInternal ();
			timeIsUp = false;
			MainAppManager.GetInstanse().LoadSceneAssetBundle("baike_MainMenu");
		}
	}
	
	static void PlayTimeIsUp() {
		timeIsUp = true;
		// In a game or the parents' area the lock is deferred; timeIsUp stays set for others to act on.
		// The flag is also set in the lock scene, which the parents' area opens unlocked once time is up.
		if (isPlayingGame || currSceneIsParentscenterOrLock && Application.loadedLevelName != "baike_Lock") {
			return;
		}
		Lock ();
	}
	
	static void LockTimeIsUp() {
		Unlock ();
	}
	
	public void LoadMaxPlayTime() {
	
		int minutes = PlayerPrefs.GetInt (kMaxPlayTime, PLAY_MINUTES1);

		// Stored value is minutes; multiplying by 60 gives seconds, e.g. 15
		// minutes gives 900 seconds.
		_playTimer.totalSeconds = minutes * 60;
	}
	
	void LoadLockState() {
	
		int locked = PlayerPrefs.GetInt (kLockedState, 0);
		
		if (locked == 1) {
			_locked = true;
		} else {
			_locked = false;
		}
	}

	void SaveLockState() {
	
		int locked = 0;
		
		if (_locked) {
			locked = 1;
		}
		PlayerPrefs.SetInt(kLockedState, locked);
	}
	
	/// <summary>
	/// Elapsed seconds come from the string SaveLockStartTime wrote: a start two minutes ago gives
	/// 120 of the 300 rest seconds. With no saved string, the timer keeps its current count.
	/// </summary>
	void LoadLockStartTime() {
	
		DateTime currentTime = System.DateTime.Now;
		String lockStartTimeStr = PlayerPrefs.GetString(kLockStartTime, null);
		if (lockStartTimeStr != null) {
			DateTime lockStartTime = Convert.ToDateTime(lockStartTimeStr);
			TimeSpan interval = currentTime - lockStartTime;
			GetLockTimer().SetPassedSeconds((float)interval.TotalSeconds);
		}
	}
	
	void SaveLockStartTime() {
	
		DateTime currentTime = System.DateTime.Now;
		PlayerPrefs.SetString(kLockStartTime, currentTime.ToString());
	}
	
	
}
