/*
 * Each frame, updates the objective HUD text, and while the view-nearest button is held, turns the
 * view toward the nearest live objective. The target is chosen once and kept until the button is
 * released or the target is destroyed or no longer valid. The yaw is eased onto this transform,
 * the look-at point goes to mouseLookY and mouseLookX is notified, and the distance is shown in
 * whole metres. The status text shows victory, death, or the current wave title and the number of
 * enemies left.
 */
using UnityEngine;

public class ObjectiveHUD : MonoBehaviour 
{
	public TextMesh titleText;
	public TextMesh statusText;
	public TextMesh infoText;
	public TextMesh distText;

	public Transform lookTransform;
	public MouseLook mouseLookX;
	public MouseLook mouseLookY;
	
	Objective lookedAtObjective;

	void Update()
	{
		UpdateNearestObjectiveUI();
		UpdateObjectiveStatusUI();
	}

	void UpdateNearestObjectiveUI()
	{
		if (Input.GetButton("View Nearest Objective")) {
			// Unity's null check on the object reference also catches an objective that has been
			// destroyed.
			if (!lookedAtObjective || !lookedAtObjective.IsValid()) {
				lookedAtObjective = GameManager.Singleton().ObjectiveManager().NearestObjective(transform.position);
			}
			
			if (lookedAtObjective) {
				Quaternion camYawRot = Quaternion.Lerp(lookTransform.rotation,
														Quaternion.LookRotation(lookedAtObjective.transform.position - lookTransform.position),
														Time.deltaTime * 10.0f);
	            // Takes only the yaw; the pitch comes from the current rotation and the roll is
	            // set to zero.
	            transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, camYawRot.eulerAngles.y, 0);
    	        
				mouseLookY.OverrideYForLookAtPos(lookTransform.position + camYawRot * Vector3.forward);
				mouseLookX.DidOverrideXRot();
				// The cast truncates, so 12.9 shows as 12m.
				distText.text = string.Empty + (int)Vector3.Distance(lookTransform.position, lookedAtObjective.transform.position) + "m";
			} else {
				distText.text = string.Empty;
			}
		} else {
			lookedAtObjective = null;
			distText.text = string.Empty;
		}
	}

	void UpdateObjectiveStatusUI()
	{
		// The win is checked first, so a loss after winning still shows victory.
		if (GameManager.Singleton().DidWin()) {
			titleText.text = "victory!";
			statusText.text = "you can keep wandering.";
			infoText.text = @"hit esc to start a new round.";
		} else if (GameManager.Singleton().DidLose()) {
			titleText.text = @"you are dead.";
			statusText.text = string.Empty;
			infoText.text = @"hit esc to start a new round.";
		} else {
			titleText.text = GameManager.Singleton().ObjectiveManager().WaveTitle();
			int objectives = GameManager.Singleton().ObjectiveManager().ObjectiveCount();
			if (objectives == 1) {
				statusText.text = @"1 enemy remains.";
			} else {
				statusText.text = objectives.ToString() + @" enemies remain.";
			}
			if (objectives > 0) {
				infoText.text = @"hold G to see the nearest enemy.";
			} else {
				infoText.text = string.Empty;
			}
		}
	}
}
