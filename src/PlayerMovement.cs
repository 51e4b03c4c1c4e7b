/*
 * Each frame while the player is alive, moves the character controller from input. The horizontal
 * axes are turned to follow the look transform, the swim buttons set vertical movement, and the
 * sprint button multiplies the speed.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	public float moveSpeed = 10.0f;	
	public float sprintMultiplier = 10.0f;
	
	public Transform lookTransform;

	PlayerLogic player;
	CharacterController charController;
	Vector3 inputMoveDir;
	bool isSprinting;

	void Start()
	{
		player = GetComponent<PlayerLogic>();
		charController = GetComponent<CharacterController>();
		inputMoveDir = Vector3.zero;
	}

	void Update() 
	{
		if (player.IsDead()) {
			return;
		}

		float xMove = Input.GetAxisRaw("Horizontal");
		float zMove = Input.GetAxisRaw("Vertical");
		float yMove = 0.0f;
		if (Input.GetButton("Swim Up")) {
			yMove = 1.0f;
		} else if (Input.GetButton("Swim Down")) {
			yMove = -1.0f;
		}

		Vector3 moveVector = new Vector3(xMove, 0, zMove);
		// Normalised so that diagonal input is no faster than straight input.
		moveVector = moveVector.normalized;
		// TransformDirection uses the look transform's full rotation, so a tilted view gives the
		// horizontal input an up or down part.
		moveVector = lookTransform.TransformDirection(moveVector);
		inputMoveDir = moveVector;
		// The swim value replaces y after normalising: level input of length 1 plus a y of 1 gives
		// a length of about 1.41.
		if (yMove != 0.0f) {
			inputMoveDir.y = yMove;
		}

		float speed = moveSpeed;
		isSprinting = false;
		if (Input.GetButton("Swim Fast")) {
			isSprinting = true;
			speed *= sprintMultiplier;
		}

		charController.Move(inputMoveDir * speed * Time.deltaTime);
	}

	public bool IsSprinting()
	{
		return isSprinting;
	}
}
