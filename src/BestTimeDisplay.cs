/*
 * On start, shows the saved shortest winning time on the text mesh, or blank text when no positive
 * time is stored.
 */
using UnityEngine;

public class BestTimeDisplay : MonoBehaviour 
{
	public TextMesh timeDisp;

	void Start()
	{
		float seconds = PlayerPrefs.GetFloat("ShortestTime");
		if (seconds > 0) {
				timeDisp.text = "best time: " + seconds.ToString("#.0s");
		} else {
				timeDisp.text = string.Empty;
		}
	}
}
