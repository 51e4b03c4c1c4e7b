/*
 * Holds game-wide state in one shared instance: the player object, the objective manager, the win
 * screen, the run's start and end times, and the win and lose flags. Other scripts register
 * through the setters, read the player position and elapsed time, and report a win or a loss.
 * Reset clears all of it and is called when a new level is loaded.
 */
using UnityEngine;

public class GameManager 
{
	GameObject playerObject;
	ObjectiveManager objManager;
	WinScreen winScreen;

	float gameStartTime;
	float gameEndTime;
	bool didWin;
	bool didLose;

	/// <summary>
	/// Created once when the class is first used; it is not a component, so its state stays across
	/// level loads until Reset is called.
	/// </summary>
	private static GameManager sInstance = new GameManager();

	public static GameManager Singleton()
	{
		return sInstance;
	}

	public void Reset()
	{
		didWin = false;
		didLose = false;
		gameStartTime = 0.0f;
		gameEndTime = 0.0f;
		playerObject = null;
		objManager = null;
		winScreen = null;
	}

	public void SetPlayerObject(GameObject aObject)
	{
		playerObject = aObject;
		// The clock starts when the player registers, so GameSeconds counts from the player's
		// Awake.
		gameStartTime = Time.time;
	}

	public Vector3 PlayerPos()
	{
		if (playerObject) {
			return playerObject.transform.position;
		} else {
			return Vector3.zero;
		}
	}

	public void SetObjectiveManager(ObjectiveManager aManager)
	{
		objManager = aManager;
	}

	public ObjectiveManager ObjectiveManager()
	{
		return objManager;
	}

	public float GameSeconds()
	{
		// Before a win it keeps counting up from Time.time; after a win it stays fixed at the end
		// time.
		if (!didWin) {
			return Time.time - gameStartTime;
		} else {
			return gameEndTime - gameStartTime;
		}
	}

	public void WinGame()
	{
		// The guard makes repeated calls do nothing, so the best time is compared and saved only
		// once.
		if (!didWin) {
			didWin = true;
			gameEndTime = Time.time;

			// PlayerPrefs.GetFloat returns 0 for a missing key, so 0 is treated as having no best
			// time yet.
			float shortestTime = PlayerPrefs.GetFloat("ShortestTime");
			if (shortestTime == 0 || shortestTime > GameSeconds()) {
				// winScreen must have been set through SetWinScreen before a win happens.
				winScreen.secondLine.text = "new fastest time!";
				winScreen.thirdLine.text = GameSeconds().ToString("#.0s");
				PlayerPrefs.SetFloat("ShortestTime", GameSeconds());
			} else {
				winScreen.secondLine.text = string.Empty;
				winScreen.thirdLine.text = GameSeconds().ToString("#.0s");
			}
			
			winScreen.Display();
		}
	}

	public void LoseGame()
	{
		didLose = true;
	}

	public bool DidWin()
	{
		return didWin;
	}
	
	public bool DidLose()
	{
		return didLose;
	}

	public void SetWinScreen(WinScreen aScreen)
	{
		winScreen = aScreen;
	}
}
