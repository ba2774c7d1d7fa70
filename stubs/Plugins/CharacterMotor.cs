// Stand-in for the Standard Assets CharacterMotor (written from its callers): each Update it moves
// the CharacterController from inputMoveDirection at movement.maxForwardSpeed (reached with a
// limited acceleration), applies gravity, jumps when inputJump is pressed while grounded (up speed
// sqrt(2 * baseHeight * gravity)), and keeps `grounded` from the controller's CollisionFlags.Below.
// While not controllable (canControl false) it takes no input.
using System;
using UnityEngine;

[Serializable]
public class CharacterMotorMovement
{
    public float maxForwardSpeed = 10f;
    public float maxGroundAcceleration = 30f, maxAirAcceleration = 20f;
    public float gravity = 20f, maxFallSpeed = 20f;
    [NonSerialized] public Vector3 velocity, frameVelocity, hitPoint, lastHitPoint;
}

[Serializable]
public class CharacterMotorJumping
{
    public bool enabled = true;
    public float baseHeight = 1f;
}

[Serializable]
public class CharacterMotorMovingPlatform
{
    public bool enabled = true;
    [NonSerialized] public Transform activePlatform;
    [NonSerialized] public bool newPlatform;
}

[Serializable]
public class CharacterMotorSliding
{
    public float slidingSpeed = 15f;
}

[RequireComponent(typeof(CharacterController))]
public class CharacterMotor : MonoBehaviour
{
    public bool canControl = true;
    [NonSerialized] public Vector3 inputMoveDirection = Vector3.zero;
    [NonSerialized] public bool inputJump;
    [NonSerialized] public bool grounded = true;
    public CharacterMotorMovement movement = new CharacterMotorMovement();
    public CharacterMotorJumping jumping = new CharacterMotorJumping();
    public CharacterMotorMovingPlatform movingPlatform = new CharacterMotorMovingPlatform();
    public CharacterMotorSliding sliding = new CharacterMotorSliding();

    CharacterController controller;
    bool lastJumpInput;
    float jumpPressedAt = float.MinValue;

    void Awake() { controller = GetComponent<CharacterController>(); }

    void Update()
    {
        if (controller == null && (controller = GetComponent<CharacterController>()) == null) return;
        float dt = Time.deltaTime;
        if (dt <= 0f) return;
        // A jump press counts for a short while, so a press just before landing still jumps.
        bool jumpInput = canControl && inputJump;
        if (jumpInput && !lastJumpInput) jumpPressedAt = Time.time;
        lastJumpInput = jumpInput;

        Vector3 v = movement.velocity;
        Vector3 dir = canControl ? inputMoveDirection : Vector3.zero;
        dir.y = 0f;
        if (dir.magnitude > 1f) dir = dir.normalized;
        Vector3 flat = Vector3.MoveTowards(new Vector3(v.x, 0f, v.z), dir * movement.maxForwardSpeed,
            (grounded ? movement.maxGroundAcceleration : movement.maxAirAcceleration) * dt);
        v.x = flat.x; v.z = flat.z;

        if (grounded)
        {
            v.y = -movement.gravity * dt;   // keeps pressing onto the floor
            if (jumping.enabled && jumpInput && Time.time - jumpPressedAt <= 0.2f)
            {
                v.y = (float)Math.Sqrt(2f * jumping.baseHeight * movement.gravity);
                jumpPressedAt = float.MinValue;
                grounded = false;
            }
        }
        else v.y = Math.Max(v.y - movement.gravity * dt, -movement.maxFallSpeed);

        Vector3 before = transform.position;
        bool below = (controller.Move(v * dt) & CollisionFlags.Below) != 0;
        movement.frameVelocity = (transform.position - before) / dt;
        if (below) v.y = 0f;
        grounded = below;
        movement.velocity = v;
    }

    public bool IsGrounded() => grounded;
    public void SetControllable(bool controllable) => canControl = controllable;
}
