/*
 * Tints every non-trail material under this object toward a color and restores it shortly after.
 * Awake saves each material's original color in one flat list in renderer order. Highlight and
 * Unhighlight walk the renderers in that same order, so the list index lines up with each
 * material. Callers must keep calling Highlight, because Update restores the colors once
 * autoUnhighlightSecs pass without a call.
 */
using UnityEngine;

public class Highlighter : MonoBehaviour 
{
	public float autoUnhighlightSecs = 0.1f;

	Renderer[] renderers;
	System.Collections.Generic.List<Color> origColors;
	float lastHighlightTime;
	Color lastHighlightColor;
	bool isHighlighted;

	void Awake()
	{
		renderers = GetComponentsInChildren<Renderer>();
		origColors = new System.Collections.Generic.List<Color>();
		foreach (Renderer renderer in renderers) {
			if (renderer is TrailRenderer) {
				continue;
			}
			foreach (Material material in renderer.materials) {
				origColors.Add(material.color);
			}
		}
		lastHighlightTime = 0.0f;
		isHighlighted = false;
	}

	void Update()
	{
		if (isHighlighted && Time.time > (lastHighlightTime + autoUnhighlightSecs)) {
			Unhighlight();
		}
	}

	public void Highlight(Color aColor)
	{
		lastHighlightTime = Time.time;

		// When the same color is already shown, only the timer is refreshed and the materials are
		// not painted again.
		if (!isHighlighted || lastHighlightColor != aColor) {
			lastHighlightColor = aColor;
			isHighlighted = true;

			int i = 0;
			foreach (Renderer renderer in renderers) {
				if (renderer is TrailRenderer) {
					continue;
				}
				foreach (Material material in renderer.materials) {
					Color origColor = origColors[i];
					// Weights the color two parts highlight to one part original: white over black
					// gives about 0.67 in each channel.
					material.color = new Color((origColor.r + aColor.r * 2.0f) / 3.0f, (origColor.g + aColor.g * 2.0f) / 3.0f, (origColor.b + aColor.b * 2.0f) / 3.0f, (origColor.a + aColor.a * 2.0f) / 3.0f);
					++i;
				}
			}
		}
	}
	
	void Unhighlight()
	{
		int i = 0;
		foreach (Renderer renderer in renderers) {
			if (renderer is TrailRenderer) {
				continue;
			}
			foreach (Material material in renderer.materials) {
				material.color = origColors[i];
				++i;
			}
		}
		isHighlighted = false;
	}
}
