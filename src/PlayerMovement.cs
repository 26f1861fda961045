/*
 * Character controller that floats a Rigidbody a set lift height above the terrain. Move,
 * StartJump, Crouch and Sprint only set input fields. Update smooths movement, tracks the coyote
 * window and applies jump hold or gravity to the vertical velocity. FixedUpdate checks the ground
 * ray, writes the Rigidbody velocity from movement, vertical velocity and queued outside forces,
 * and snaps the body to the floor while grounded. Update reads the airborne flag that FixedUpdate
 * last wrote.
 */
using ShutterStroll.Player;
using UnityEngine;

[SelectionBase]
public class PlayerMovement : MonoBehaviour
{
	#region Fields
	#region Exposed
	[Header("Movement")]
	[SerializeField] float m_MovementSpeed;
	[SerializeField] float acceleration = 5f;
	[SerializeField] float sprintMultiplier = 2f;
	[SerializeField] float crouchMultiplier = .33f;

	[Header("Jump")]
	[SerializeField] float jumpForce = 5f;
	[SerializeField] float crouchJumpMultiplier = 1.5f;
	[SerializeField] float jumpTime = .5f;
	/// <summary>
	/// The default is about 0.083 s after leaving the ground during which a jump press still
	/// counts.
	/// </summary>
	[SerializeField] float coyoteTime = .5f * (1f / 6f);
	[SerializeField] float gravity = 3f;

	[Header("Lift")]
	[SerializeField] float liftHeight = .5f;
	/// <summary>
	/// Length of the floor probe used for snapping; a probe that misses treats the floor as exactly
	/// liftHeight below.
	/// </summary>
	[SerializeField] float stickHeight = .8f;
	[SerializeField] LayerMask terrainMask = 0;
	[SerializeField] Transform raycastTransform;

	public Transform head;
	public Transform eyes;
	#endregion

	#region Hidden
	Vector2 m_MovementInput = Vector2.zero;
	Vector2 m_MovementLocalSpace = Vector2.zero;

	bool m_IsAirborne = false;
	bool m_JumpPressed = false;
	bool m_JumpHeld;
	bool m_CrouchJumping;
	float m_LastTimeGrounded;
	bool m_IsSprinting;
	public bool Sprinting { get => m_IsSprinting; }

	bool m_IsCrouching = false;
	float m_VerticalVelocity = 0f;
	public float VerticalVelocity { get => m_VerticalVelocity; }
	/// <summary>
	/// Filled by AddHorizontalVelocity, added to a single physics step's velocity and then cleared.
	/// </summary>
	Vector3 m_OutsideForce = Vector3.zero;
	Vector3 m_CalculatedVelocityThisFrame = Vector3.zero;
	float m_JumpDuration;

	Rigidbody m_Rigidbody;
	CapsuleCollider m_Collider;
	CameraLook m_CameraLook;
	HeadBob m_Headbob;
	#endregion
	#endregion

	#region Properties
	/// <summary>
	/// Casts a new ray on every read.
	/// </summary>
	public bool Grounded { get => Physics.Raycast(raycastTransform.position, Vector3.down, liftHeight, terrainMask); }
	#endregion

	#region Utility
	private void Awake()
	{
		Setup();
	}

	private void OnValidate()
	{
		Setup();
	}

	private void Setup()
	{
		if (!m_Rigidbody)
		{
			m_Rigidbody = GetComponent<Rigidbody>();
		}
		if (!m_Headbob)
		{
			m_Headbob = GetComponentInChildren<HeadBob>();
		}
		if (!m_CameraLook)
		{
			m_CameraLook = GetComponentInChildren<CameraLook>();
		}
		if (!m_Collider)
		{
			m_Collider = GetComponent<CapsuleCollider>();
		}

		raycastTransform.localPosition = Vector3.zero + Vector3.up * liftHeight;
		// With liftHeight 0.5 the capsule is 1.5 tall and centred at 1.25, so it spans 0.5 to 2
		// and its bottom sits at the ray origin.
		m_Collider.center = Vector3.up * (1f + (liftHeight / 2f));
		m_Collider.height = 2f - liftHeight;
	}

	private void Update()
	{
		// Eases toward the raw input at a rate that depends on frame rate; with acceleration 5 at
		// 60 fps, each frame closes about 8% of the gap.
		m_MovementLocalSpace = Vector3.Lerp(m_MovementLocalSpace, m_MovementInput, Time.deltaTime * acceleration);
		// Sprint ends once the smoothed forward input falls to 0.1 or less, such as when stopping
		// or walking backwards.
		if (m_MovementLocalSpace.y <= .1f) m_IsSprinting = false;
		// Refreshing the timestamp on every grounded frame opens the coyote window after walking
		// off an edge.
		if (!m_IsAirborne)
		{
			m_LastTimeGrounded = Time.time;
			m_JumpDuration = 0f;
		}
		TryJumping();

		m_Headbob?.BobHead(m_IsAirborne, m_MovementLocalSpace, m_IsSprinting);
		m_CameraLook?.TiltHead(m_MovementInput.x);
	}

	private void FixedUpdate()
	{
		m_IsAirborne = !Grounded;

		m_CalculatedVelocityThisFrame = CalculateMovement() + Vector3.up * m_VerticalVelocity;
		// The floor is probed where the player will be after this step; a hit 0.6 below with
		// liftHeight 0.5 lowers the target y by 0.1, and a miss leaves it unchanged.
		Vector3 finalPosition = m_Rigidbody.position;

		// keep the player corrected to the ground when approaching/walking down hills
		finalPosition.y += liftHeight - GetDistanceToFloor(raycastTransform.position + CalculateMovement() * Time.deltaTime);
		m_CalculatedVelocityThisFrame += m_OutsideForce;
		m_OutsideForce = Vector3.zero;

		// Velocity is overwritten each step, which discards whatever velocity the physics engine
		// left.
		m_Rigidbody.velocity = m_CalculatedVelocityThisFrame;

		// using MovePosition to prevent accidental ejection of player when adding force to rigidbody
		if (!m_IsAirborne && !m_JumpHeld && finalPosition != m_Rigidbody.position)
		{
			m_Rigidbody.MovePosition(finalPosition);
			// While grounded, downward velocity built up by gravity is dropped, so the next fall
			// starts from zero.
			m_VerticalVelocity = Mathf.Clamp(m_VerticalVelocity, 0, float.MaxValue);
		}
	}

	public void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.green;
		Gizmos.DrawRay(raycastTransform.position, Vector3.down * liftHeight);
		Gizmos.color = Color.magenta;
		Gizmos.DrawRay(raycastTransform.position + Vector3.down * liftHeight, Vector3.down * (stickHeight - liftHeight));
	}
	#endregion

	#region Effects
	public void AddVerticalVelocity(float amount)
	{
		m_VerticalVelocity += amount;
	}

	public void AddHorizontalVelocity(Vector2 amount)
	{
		// lots of problems when not using a vertical axis,
		// hence why the vector2 input
		m_OutsideForce += new Vector3(amount.x, 0, amount.y);
	}

	private float GetDistanceToFloor()
	{
		float distance = liftHeight;
		if (Physics.Raycast(raycastTransform.position, Vector3.down, out RaycastHit hit, stickHeight, terrainMask))
		{
			distance = hit.distance;
		}

		return distance;
	}

	/// <summary>
	/// Returns the hit distance within stickHeight, or liftHeight on a miss, which makes the
	/// FixedUpdate height correction zero.
	/// </summary>
	private float GetDistanceToFloor(Vector3 origin)
	{
		float distance = liftHeight;
		if (Physics.Raycast(origin, Vector3.down, out RaycastHit hit, stickHeight, terrainMask))
		{
			distance = hit.distance;
		}

		return distance;
	}

	public void EnableJumping()
	{
		// enable grounded jump for the coyote time window
		m_LastTimeGrounded = Time.time;
	}

	private void TryJumping()
	{
		// A press counts only if less than coyoteTime has passed since the last grounded frame or
		// the last EnableJumping call.
		if (m_JumpPressed
			&& (Time.time - m_LastTimeGrounded < coyoteTime))
		{
			// for crouch jumping, use a higher jump
			m_VerticalVelocity = jumpForce * (m_CrouchJumping ? crouchJumpMultiplier : 1);
			m_IsAirborne = true;
			// Zeroing the timestamp closes the coyote window until a grounded frame refreshes it.
			m_LastTimeGrounded = 0f;
		}

		// custom jump function to allow for lower (or higher) jumps when detaching the button
		if (m_JumpHeld && m_JumpDuration < jumpTime)
		{
			// While the button is held, gravity is skipped for up to jumpTime seconds, so an early
			// release starts the fall sooner.
			m_JumpDuration += Time.deltaTime;
		}
		else
		{
			// stop holding the jump button and apply a normal fall
			m_JumpHeld = false;
			// Runs grounded or not; with the multiplier 3 and Physics.gravity.y at -9.81, vertical
			// speed drops by about 29.4 per second.
			AddVerticalVelocity(gravity * Physics.gravity.y * Time.deltaTime);
		}

		// Both flags are one-shot and are cleared every frame.
		m_JumpPressed = false;
		m_CrouchJumping = false;
	}

	private Vector3 CalculateMovement()
	{
		// project forward and right vectors to XZ, aka world floor plane, due to slopes
		Vector3 strafeVec = Vector3.ProjectOnPlane(eyes.right, Vector3.up).normalized * m_MovementLocalSpace.x;

		Vector3 forwardVec = Vector3.ProjectOnPlane(eyes.forward, Vector3.up).normalized * m_MovementLocalSpace.y
			* (m_IsSprinting ? sprintMultiplier : 1f);

		Vector3 movementVec = strafeVec + forwardVec;
		movementVec.y = 0f; // floating point precision fix
		// Sprint scales only the forward input, while crouch scales the whole vector; speed 4
		// while crouched gives 1.32.
		movementVec *= m_MovementSpeed * (m_IsCrouching ? crouchMultiplier : 1);
		return movementVec;
	}

	public void Move(Vector2 moveInput)
	{
		m_MovementInput = moveInput;
	}

	/// <summary>
	/// Toggles crouch, is ignored while airborne, and returns the resulting state.
	/// </summary>
	public bool Crouch()
	{
		if (!Grounded) return m_IsCrouching;

		m_IsCrouching = !m_IsCrouching;
		if (m_IsCrouching)
		{
			m_IsSprinting = false;
		}

		return m_IsCrouching;
	}

	public void StopCrouch()
	{
		m_IsCrouching = false;
	}

	public void StartJump()
	{
		m_JumpPressed = true;
		if (m_IsCrouching) m_CrouchJumping = true;
		m_JumpHeld = true;
	}

	public void StopJump()
	{
		m_JumpHeld = false;
	}

	/// <summary>
	/// Uses the same grounded rule as Crouch, and the two cancel each other.
	/// </summary>
	public bool Sprint()
	{
		if (!Grounded) return m_IsSprinting;

		m_IsSprinting = !m_IsSprinting;
		if (m_IsSprinting)
		{
			m_IsCrouching = false;
		}
		return m_IsSprinting;
	}

	public void StopSprint()
	{
		m_IsSprinting = false;
	}
	#endregion
}
