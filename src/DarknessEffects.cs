/*
 * Each frame, tints the main camera background and the fog by this object's height, blending
 * linearly from darkestColor at darkestHeight to brightestColor at brightestHeight.
 */
using UnityEngine;

public class DarknessEffects : MonoBehaviour 
{
	public float brightestHeight = 120.0f;
	public float darkestHeight = 50.0f;
	public Color brightestColor = Color.white;
	public Color darkestColor = Color.black;

	void Update()
	{
		// The fraction is not clamped: with the defaults, y = 150 gives (150 - 50) / 70 ≈ 1.43,
		// which goes past the bright color, and below 50 it turns negative.
		float percentBright = (transform.position.y - darkestHeight) / (brightestHeight - darkestHeight);
		float percentDark = 1.0f - percentBright;

		Color newColor = new Color(
			brightestColor.r * percentBright + darkestColor.r * percentDark,
			brightestColor.g * percentBright + darkestColor.g * percentDark,
			brightestColor.b * percentBright + darkestColor.b * percentDark,
			brightestColor.a * percentBright + darkestColor.a * percentDark);

		Camera.main.backgroundColor = newColor;		
		RenderSettings.fogColor = newColor;
	}
}
