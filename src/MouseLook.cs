using UnityEngine;

/// <summary>
/// Turns its transform by the mouse on one axis: yaw by "Mouse X", or pitch by "Mouse Y" within
/// minimumY and maximumY. The angle is kept from frame to frame.
/// </summary>
public class MouseLook : MonoBehaviour 
{
	public enum RotationAxis { MouseX, MouseY }

	public RotationAxis axis = RotationAxis.MouseX;
	public float sensitivity = 5.0f;
	public float minimumY = -60.0f;
	public float maximumY = 60.0f;

	float rotation;

	void Update()
	{
		if (axis == RotationAxis.MouseX) {
			rotation += Input.GetAxis("Mouse X") * sensitivity;
		} else {
			rotation += Input.GetAxis("Mouse Y") * sensitivity;
		}
		ApplyRotation();
	}

	public void OverrideYForLookAtPos(Vector3 aPos)
	{
		rotation = Mathf.Asin((aPos - transform.position).normalized.y) * Mathf.Rad2Deg;
		ApplyRotation();
	}

	public void DidOverrideXRot()
	{
		// Takes back the yaw that another script has just set.
		rotation = transform.localEulerAngles.y;
	}

	void ApplyRotation()
	{
		if (axis == RotationAxis.MouseX) {
			transform.localEulerAngles = new Vector3(0, rotation, 0);
		} else {
			rotation = Mathf.Clamp(rotation, minimumY, maximumY);
			// Up is a negative angle about x.
			transform.localEulerAngles = new Vector3(-rotation, 0, 0);
		}
	}
}
