/*
 * Moves the character through its CharacterController every frame, from the requests that
 * FpsInputController sets. Horizontal velocity goes toward inputMoveDirection times maxSpeed, by at
 * most acceleration per second (airAcceleration off the ground), gravity pulls it down, and
 * inputJump held on the ground jumps. On ground steeper than the controller's slope limit it slides
 * as sliding says. On a moving object it moves with it, and movingPlatform says what of that motion
 * a jump keeps. The ground, its normal and its object come from OnControllerColliderHit.
 */
using UnityEngine;

	[System.Serializable]
	[RequireComponent(typeof(CharacterController))]
	public class CharacterMotor : MonoBehaviour {
		public Vector3 inputMoveDirection = Vector3.zero;
		public bool inputJump = false;

		public float maxSpeed = 10.0f;
		public float acceleration = 30.0f;
		public float airAcceleration = 8.0f;
		public float gravity = 20.0f;
		public float jumpSpeed = 8.0f;
		public CharacterMotorSliding sliding = new CharacterMotorSliding();
		public MovementTransferOnJump movingPlatform = MovementTransferOnJump.PermaTransfer;

		public Vector3 velocity;

		private CharacterController controller;
		private bool grounded;
		private Vector3 groundNormal;
		private Transform ground;
		// The object moved with, its position last frame and its velocity.
		private Transform platform;
		private Vector3 platformLast;
		private Vector3 platformVelocity;
		// The object's velocity that a PermaTransfer jump keeps adding until it lands.
		private Vector3 carried;

		public void Awake () {
			controller = GetComponent<CharacterController>();
		}

		public void Update () {
			float dt = Time.deltaTime;
			if (platform) {
				Vector3 delta = platform.position - platformLast;
				if (dt > 0)
					platformVelocity = delta / dt;
				controller.Move(delta);
			}

			if (grounded && sliding.enabled && groundNormal.y < Mathf.Cos(controller.slopeLimit * Mathf.Deg2Rad)) {
				// Downhill along the ground; input along it changes the speed, across it steers.
				Vector3 downhill = (groundNormal * groundNormal.y - Vector3.up).normalized;
				Vector3 along = new Vector3(downhill.x, 0, downhill.z).normalized;
				Vector3 across = Vector3.Cross(along, Vector3.up);
				velocity = downhill * sliding.slidingSpeed * (1 + Vector3.Dot(inputMoveDirection, along) * sliding.speedControl)
					+ across * sliding.slidingSpeed * sliding.sidewaysControl * Vector3.Dot(inputMoveDirection, across);
			} else {
				Vector3 horizontal = Vector3.MoveTowards(new Vector3(velocity.x, 0, velocity.z), inputMoveDirection * maxSpeed, (grounded ? acceleration : airAcceleration) * dt);
				velocity = new Vector3(horizontal.x, grounded ? 0 : velocity.y, horizontal.z);
				if (grounded && inputJump) {
					velocity.y = jumpSpeed;
					if (movingPlatform == MovementTransferOnJump.InitTransfer)
						velocity += platformVelocity;
					if (movingPlatform == MovementTransferOnJump.PermaTransfer)
						carried = platformVelocity;
				}
			}
			velocity.y -= gravity * dt;
			controller.Move((velocity + carried) * dt);

			grounded = controller.isGrounded;
			if (grounded) {
				platform = ground;
				carried = Vector3.zero;
			} else if (movingPlatform != MovementTransferOnJump.PermaLocked) {
				platform = null;
			}
			if (platform)
				platformLast = platform.position;
		}

		public void OnControllerColliderHit (ControllerColliderHit hit) {
			// Only a surface that faces up is ground.
			if (hit.normal.y > 0) {
				groundNormal = hit.normal;
				ground = hit.gameObject.transform;
			}
		}
	}
