using UnityEngine;

/// <summary>
/// Stops and restarts the match (object "PauseManagerScript"). A pause freezes the player, the
/// bots and the clock and hides the joysticks; the end of the match does the same for good and
/// shows the end screen. The achievement session runs from the level's start to the match's end.
/// </summary>
[System.Serializable]
public class PauseManagerScript : MonoBehaviour
{
	public GameObject DualJoysticks;

	// While true the bots stand still and hold fire.
	public static bool isPaused;

	public virtual void Awake()
	{
		isPaused = false;
	}

	public virtual void Start()
	{
		GameAchievments.StartSession();
	}

	public virtual void PauseGame()
	{
		SetPlaying(false);
	}

	public virtual void ResumeGame()
	{
		if (WarBallManager.endOfGame) return;
		SetPlaying(true);
	}

	public virtual void ExitGame()
	{
		Application.LoadLevel("MainMenu");
	}

	/// <summary>
	/// The match is over: everything stops, every object hears OnEndGame, and the GUI shows
	/// the end screen.
	/// </summary>
	public virtual void EndGame(bool isPlayerWon)
	{
		WarBallManager.endOfGame = true;
		SetPlaying(false);
		GameAchievments.EndSession();
		// A won campaign level opens the next one.
		int next = GamePlayOptions.currentCampaignLevelNumber + 1;
		if (GamePlayOptions.isCampaignGame && isPlayerWon && next > PlayerProgressIronWars.GetCampaignMaxLevel() && next < CampaignHints.list.Length)
			PlayerProgressIronWars.SetCampaignMaxLevel(next);
		foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
			go.SendMessage("OnEndGame", SendMessageOptions.DontRequireReceiver);
		amGUIManager gui = (amGUIManager)FindObjectOfType(typeof(amGUIManager));
		gui.EndGame(isPlayerWon);
	}

	void SetPlaying(bool playing)
	{
		if (DualJoysticks) Active.SetRecursive(DualJoysticks, playing);
		PlayerRelativeControl prc = GameSingleton.PRC;
		if (prc)
		{
			prc.stopMoving = !playing;
			prc.rotateJoystick1.stopMoving = !playing;
		}
		isPaused = !playing;
		// The match clock stops with a pause and goes on from where it stopped.
		FragsSystemScript fss = GameSingleton.FSS;
		if (!fss) return;
		if (!playing) fss.isOnPause = true;
		else if (fss.isOnPause) fss.ResumeTimerAfterPause();
	}
}
