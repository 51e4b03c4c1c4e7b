/*
 * On start, places the anchored transform at a screen corner, edge centre or the centre, distToCam
 * in front of the main camera. It then parents the transform to the camera so it keeps that place
 * as the camera moves.
 */
using UnityEngine;

public class ScreenAnchor : MonoBehaviour 
{
	public Transform anchoredTransform;
	public AnchorPoint anchor;
	public float distToCam;
	
	void Start () 
	{
		Vector3 anchoredScreenPos = Vector3.zero;
		switch (anchor) {
			case AnchorPoint.BottomLeft:
				anchoredScreenPos = new Vector3(0, 0, distToCam);
				break;
			case AnchorPoint.Center:
				// Integer division: a 1025-pixel width gives x = 512.
				anchoredScreenPos = new Vector3(Screen.width / 2, Screen.height / 2, distToCam);
				break;
			case AnchorPoint.BottomRight:
				anchoredScreenPos = new Vector3(Screen.width, 0, distToCam);
				break;
			case AnchorPoint.TopLeft:
				anchoredScreenPos = new Vector3(0, Screen.height, distToCam);
				break;
			case AnchorPoint.TopRight:
				anchoredScreenPos = new Vector3(Screen.width, Screen.height, distToCam);
				break;
			case AnchorPoint.BottomCenter:
				anchoredScreenPos = new Vector3(Screen.width / 2, 0, distToCam);
				break;
			case AnchorPoint.TopCenter:
				anchoredScreenPos = new Vector3(Screen.width / 2, Screen.height, distToCam);
				break;
			default:
				// An unhandled anchor keeps the screen point (0, 0, 0), which is at zero distance
				// from the camera.
				Debug.Log(@"WARNING: unhandled anchor position " + anchor);
				break;
		}
		anchoredTransform.position = Camera.main.ScreenToWorldPoint(anchoredScreenPos);
		anchoredTransform.parent = Camera.main.transform;
	}
}
