/*
 * On a left click, loads the named level and clears the shared GameManager state.
 */
using UnityEngine;

public class LoadLevelOnMouseDown : MonoBehaviour
{
	public string loadedLevelName = "test";
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Mouse0)) {
			Application.LoadLevel(loadedLevelName);
			GameManager.Singleton().Reset();
		}
	}
}
