/*
 * Keeps one progress object alive across scene loads and drives saving and loading of shared
 * static arrays of achievements, leaderboards and blobs. Awake claims the static instance when
 * checkForInstance is set. Start then reads the stored user id from PlayerPrefs before calling
 * Load, so the per-user key prefix is known before any item loads. Reset, Save and Load each walk
 * achievements, then leaderboards, then blobs. The static helpers change one entry, mark it
 * unsubmitted and save it at once.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerProgress : MonoBehaviour
{
	#region Singleton

	protected static PlayerProgress _this;

	public bool checkForInstance = true;

	#endregion

	#region MonoBehaviour

	protected virtual void Init()
	{
	}

	public virtual void Awake()
	{
		// With checkForInstance off, the object is not kept across scenes and does not claim
		// _this, but still runs Init.
		if (checkForInstance)
		{
			// A second copy is destroyed and returns early, so a duplicate never runs Init.
			if (_this != null)
			{
				Destroy(gameObject);
				return;
			}

			DontDestroyOnLoad(gameObject);

			_this = this;
		}

		Init();
	}

	public virtual void Start()
	{
		// The id key uses the prefix alone, not the user id, so it can be read before any user is
		// known; a missing entry yields an empty id.
		_current_user_id = PlayerPrefs.GetString(PLAYER_PREFS_PREFIX + USER_ID_KEY, string.Empty);

		Load();
	}

	#endregion

	#region Save & Load

	protected virtual void Reset()
	{
		Debug.Log("# Reset " + _current_user_id);

		foreach (var achievement in _achievements)
		{
			achievement.Reset();
		}

		foreach (var leaderboard in _leaderboards)
		{
			leaderboard.Reset();
		}

		foreach (var blob in _blobs)
		{
			blob.Reset();
		}
	}

	protected virtual void Save()
	{
		Debug.Log("# Save " + _current_user_id);

		foreach (var achievement in _achievements)
		{
			achievement.Save();
		}

		foreach (var leaderboard in _leaderboards)
		{
			leaderboard.Save();
		}

		foreach (var blob in _blobs)
		{
			blob.Save();
		}
	}



	protected virtual void Load()
	{
		Debug.Log("# Load " + _current_user_id);

		foreach (var achievement in _achievements)
		{
			achievement.Load();
		}

		foreach (var leaderboard in _leaderboards)
		{
			leaderboard.Load();
		}

		foreach (var blob in _blobs)
		{
			blob.Load();
		}
	}

	#endregion

	#region Online

	/// <summary>
	/// Called once a user has logged in to the online service.
	/// </summary>
	protected virtual void UserLogin(string name, string userId)
	{
	}

	/// <summary>
	/// Called once the user's blobs have arrived from the online service.
	/// </summary>
	protected virtual void DownloadedBlob()
	{
	}

	public virtual void Main()
	{
	}

	#endregion

	public static string GetKeyPefix()
	{
		// With prefix "p" and user id "42" this gives "p42_"; an empty id gives "p_", and a null
		// prefix concatenates as empty.
		return PLAYER_PREFS_PREFIX + _current_user_id + "_";
	}

	protected static string USER_ID_KEY = "uid";

	protected static string PLAYER_PREFS_PREFIX;

	protected static string _current_user_id = string.Empty;

	private static bool _mustDownload;
	private static bool _mustUpload;
	protected static Leaderboard[] _leaderboards = new Leaderboard[0];
	protected static Achievement[] _achievements = new Achievement[0];
	protected static Blob[] _blobs = new Blob[0];

	protected static void NewHighScore(int leaderboard, long value)
	{
		// Only a strictly higher value is stored; an equal or lower score leaves the entry
		// unchanged and unsaved.
		if (value > _leaderboards[leaderboard].score)
		{
			_leaderboards[leaderboard].score = value;
			_leaderboards[leaderboard].isSubmit = false;
			_leaderboards[leaderboard].Save();

		}
	}

	protected static bool UnlockAchievement(int achievement)
	{
		// Returns true only on the first unlock, so callers can react once; later calls return
		// false without saving.
		if (!_achievements[achievement].isUnlock)
		{
			_achievements[achievement].isUnlock = true;
			_achievements[achievement].isSubmit = false;
			_achievements[achievement].Save();


			return true;
		}
		return false;
	}

	public static bool IsUnlockAchievement(int achievement)
	{
		// Indices at or past the array length give false instead of throwing.
		if (achievement >= _achievements.Length)
			return false;
		return _achievements[achievement].isUnlock;
	}


	public static string GetAchievementTitle(int achievement)
	{
		if (achievement >= _achievements.Length)
			return string.Empty;
		return _achievements[achievement].title;
	}


	public static string GetAchievementDescription(int achievement)
	{
		if (achievement >= _achievements.Length)
			return string.Empty;
		return _achievements[achievement].description;
	}

	private static PLAYER_PROGRESS_STATE _state = PLAYER_PROGRESS_STATE.OFFLINE;

	private static bool _isProcessing;

	private static int _current;


}
