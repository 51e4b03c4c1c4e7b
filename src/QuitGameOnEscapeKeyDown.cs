/*
 * Quits the application on the frame Escape is first pressed, polled each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class QuitGameOnEscapeKeyDown : MonoBehaviour {	

	void Update () {
		if(Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit ();
		}
	}
}
