/*
 * Sets the attached Animation component's wrap mode to loop when the object starts.
 */
using UnityEngine;

public class AnimLooper : MonoBehaviour 
{	
	void Start()
	{
		animation.wrapMode = WrapMode.Loop;
	}
}
