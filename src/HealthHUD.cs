/*
 * Each frame, writes the linked HealthHandler's state to text meshes: a healing notice, one dash
 * per health point, a danger warning below 3 health, and game over once health reaches zero.
 */
using UnityEngine;

public class HealthHUD : MonoBehaviour 
{
	public HealthHandler healthHandler;
	public TextMesh labelText;
	public TextMesh healthText;
	public TextMesh regenText;
	public TextMesh dangerText;

	void Update () 
	{
		if (healthHandler.IsRegenerating()) {
			regenText.text = "healing...";
		} else {
			regenText.text = string.Empty;
		}
		
		int health = healthHandler.Health();
		string healthString = string.Empty;
		for (int i = 0; i < health; ++i) {
			healthString += "-";
		}
		healthText.text = healthString;

		if (health < 3) {
			dangerText.text = "DANGER!";
		} else {
			dangerText.text = string.Empty;
		}

		// Runs after the danger check so that game over replaces the warning text.
		if (healthHandler.Health() <= 0) {
			labelText.text = string.Empty;
			dangerText.text = "GAME OVER";
		}
	}
}
