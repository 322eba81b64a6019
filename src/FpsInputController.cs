/*
 * Turns horizontal input and the jump button into move and jump requests on the attached
 * CharacterMotor, which is cached in Awake. Vertical input is ignored, so the character only moves
 * sideways. Touching a falling Platform tells it that the player has made contact.
 */
using System;
using UnityEngine;
	
	[System.Serializable]
	// Require a character motor to be attached to the same game object
	[AddComponentMenu("Character/FPS Input Controller")]
	[RequireComponent(typeof(CharacterMotor))]
	public class FpsInputController : MonoBehaviour {
		private CharacterMotor motor;
		
		// Use this for initialization
		public void Awake () {
			motor = (CharacterMotor)GetComponent(typeof(CharacterMotor));
		}
		
		
		public void Update () {
			// Get the input vector from kayboard or analog stick
			Vector3 directionVector = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
			
			// Zero input skips the division, which would otherwise divide by a zero length.
			if (directionVector != Vector3.zero) {
				// Get the length of the directon vector and then normalize it
				// Dividing by the length is cheaper than normalizing when we already have the length anyway
				float directionLength = directionVector.magnitude;
				// With one axis this only keeps the sign. For example, -0.5 becomes -1, and
				// squaring the length later gives -0.25.
				directionVector = directionVector / directionLength;
				
				// Make sure the length is no bigger than 1
				directionLength = Mathf.Min(1, directionLength);
				
				// Make the input vector more sensitive towards the extremes and less sensitive in the middle
				// This makes it easier to control slow speeds when using analog sticks
				directionLength = directionLength * directionLength;
				
				// Multiply the normalized direction vector by the modified length
				directionVector = directionVector * directionLength;
			}
			
			// Apply the direction to the CharacterMotor
			motor.inputMoveDirection = transform.rotation * directionVector;
			// GetButton stays true while the button is held, not just on the frame it is pressed.
			motor.inputJump = Input.GetButton("Jump");
		}
		
		
		public void OnControllerColliderHit (ControllerColliderHit hit) {
			// Only platforms flagged to fall are told about contact. Other platforms are ignored.
			if (hit.gameObject.GetComponent<Platform>() && hit.gameObject.GetComponent<Platform>().falls)
				hit.gameObject.GetComponent<Platform>().setPlayerContact();
		}

	}
