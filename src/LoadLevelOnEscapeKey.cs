/*
 * When Escape is pressed, releases the cursor lock if mouseEnabled is set and then loads the named
 * level.
 */
using UnityEngine;

public class LoadLevelOnEscapeKey : MonoBehaviour
{
	public string loadedLevelName = "Mainmenu";
	public bool mouseEnabled = true;
					
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (mouseEnabled) {
				Screen.lockCursor = false;
			}
			Application.LoadLevel(loadedLevelName);
		}
	}
}
