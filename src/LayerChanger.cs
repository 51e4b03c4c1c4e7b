/*
 * Moves this object and all of its descendants to layer 0, 8 or 11 through one recursive walk of
 * the transform hierarchy.
 */
using UnityEngine;

public class LayerChanger : MonoBehaviour 
{
	public void ChangeToDefaultLayer()
	{
		SetLayerRecursively(gameObject, 0);
	}

	public void ChangeToPlayerLayer()
	{
		SetLayerRecursively(gameObject, 8);
	}
	
	public void ChangeToThrownByPlayerLayer()
	{
		SetLayerRecursively(gameObject, 11);
	}

	void SetLayerRecursively(GameObject aObject, int aLayer)
	{
		if (aObject == null) {
			return;
		}
		aObject.layer = aLayer;
		// Iterating a Transform visits only its direct children; the recursion reaches the deeper
		// levels.
		foreach (Transform child in aObject.transform) {
			if (child == null) {
	            continue;
	        }
			SetLayerRecursively(child.gameObject, aLayer);
		}
	}
}
