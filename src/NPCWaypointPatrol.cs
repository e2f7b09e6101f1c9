/*
 * Moves a 2D NPC along its waypoints with physics and pauses a random time at each one. Update
 * only raises the moving flag, starts the walk animation and turns the sprite. FixedUpdate runs
 * the stuck check first and then moves the Rigidbody. When progress per physics step falls short,
 * TryAvoidObstacle probes 60° to each side and starts a timed sidestep. The sidestep ends on a
 * clear forward ray or a time limit. StartDialogue and EndDialogue freeze the NPC and release it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class NPCWaypointPatrol : MonoBehaviour
{
    [Header("Настройки движения")]
    public Transform[] waypoints;
    public float speed = 2f;

    [Header("Настройки остановок")]
    public float minWaitTime = 1f;
    public float maxWaitTime = 4f;

    [Header("Обход препятствий (Тест)")]
    [Tooltip("Дистанция, на которой NPC замечает стену перед собой")]
    public float AvoidanceRayDistance = 0.7f;
    [Tooltip("Слои, которые NPC считает препятствиями (стены, объекты)")]
    public LayerMask obstacleLayers;
    [Tooltip("Время (сек) бега на месте, после которого NPC понимает, что застрял")]
    public float stuckCheckTime = 0.5f;
    /// <summary>
    /// Longest a sidestep may last, in seconds. The field is not serialized, so it stays 3.5 unless
    /// code changes it.
    /// </summary>
    float maxAvoidanceDuration = 3.5f;
    /// <summary>
    /// When this is false, Update and FixedUpdate return early and velocity is zeroed, so the NPC
    /// stands still.
    /// </summary>
    [Tooltip("NPC is running")]
    public bool isRunning;

    /// <summary>
    /// Index of the current target in waypoints. Only StartNextMove changes it.
    /// </summary>
    private int currentPointIndex = 0;
    private bool isWaiting = false;
    private bool isTalking = false;
    private bool isMoving = false;
    /// <summary>
    /// Set after both side probes hit, so that CheckIfStuck keeps testing the straight line to the
    /// target.
    /// </summary>
    private bool isBack = false;
    
    private bool isAvoiding = false;
    private Vector2 avoidanceDirection;
    private Vector2 rightProbeDirection = new Vector2(0, 0);
    private Vector2 leftProbeDirection = new Vector2(0, 0);
    /// <summary>
    /// Body position at the previous physics step. Comparing against it gives the real progress per
    /// step.
    /// </summary>
    private Vector2 lastPosition = new Vector2(0, 0);
    private float stuckTimer = 0f;
    /// <summary>
    /// Also read by HandleSpriteFlip and by the early exit after 0.8 s in CheckIfStuck.
    /// </summary>
    private float avoidanceTimer = 0f;

    private Rigidbody2D rb;
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    
    /// <summary>
    /// Handle of the running WaitAtPoint, so that StartDialogue can stop it.
    /// </summary>
    private Coroutine waitCoroutine;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        
        // Top-down setup: no gravity, no spin from collisions, and continuous detection so steps
        // do not pass through thin colliders.
        rb.gravityScale = 0f;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        rb.collisionDetectionMode = CollisionDetectionMode2D.Continuous;

        if (waypoints.Length > 0)
        {
            // This moves the index from 0 to 1. With three waypoints the NPC walks to
            // waypoints[1], then 2, 0, 1, and so on. With one waypoint the index stays 0.
            StartNextMove();
        }
    }

    void Update()
    {
        // Задача Update — только переключать флаги
        if (waypoints.Length == 0 || isWaiting || isTalking || !isRunning) return;

        
        // The flag makes the animator bool be written only on the change from standing to moving.
        if (!isMoving)
        {
            isMoving = true;
            UpdateAnimation(true);
        }

        HandleSpriteFlip();
    }

    void FixedUpdate()
    {
        // Вся работа с физикой и перемещением — здесь
        if (waypoints.Length == 0 || isWaiting || isTalking || !isRunning)
        {
            // Zeroing velocity on every idle step keeps the body still while waiting, talking or
            // not running.
            rb.velocity = Vector2.zero;
            return;
        }

        // Checked before moving, so it measures the distance covered by the previous MovePosition.
        CheckIfStuck();

        MoveNPCPhysics();
    }

    void UpdateAnimation(bool moving)
    {
        if (animator != null)
        {
            animator.SetBool("isMoving", moving);
        }
    }

    void MoveNPCPhysics()
    {
        Transform targetTransform = waypoints[currentPointIndex];
        Vector2 currentPosition = rb.position;
        Vector2 targetPosition = targetTransform.position;

        Vector2 newPosition = new Vector2(1, 1);

        if (isAvoiding)
        {
            avoidanceTimer += Time.fixedDeltaTime;

            // After 3.5 s the sidestep is cleared, but this step still moves along
            // avoidanceDirection. The next step heads for the waypoint again.
            if (avoidanceTimer > maxAvoidanceDuration)
            {
                StopAvoidance();
            }
            // The target is always one full avoidanceDirection ahead, so each step covers speed ×
            // dt. With speed 2 and a 0.02 s step that is 0.04 units, even for the backward
            // direction scaled by 0.5.
            newPosition = Vector2.MoveTowards(currentPosition, currentPosition + avoidanceDirection, speed * Time.fixedDeltaTime);

        }
        else
        {
            newPosition = Vector2.MoveTowards(currentPosition, targetPosition, speed * Time.fixedDeltaTime);
        }

        if (rb != null)
        {
            rb.MovePosition(newPosition);
        }

        // Arrival uses the position before this step's move, within 0.2 units, and is skipped
        // while sidestepping. WaitAtPoint sets isWaiting before its first yield, so the next
        // FixedUpdate returns early and no second coroutine starts.
        if (!isAvoiding && Vector2.Distance(currentPosition, targetPosition) < 0.2f)
        {
            Debug.Log("Wait at Home point");
            waitCoroutine = StartCoroutine(WaitAtPoint());
        }
    }

    public void CheckIfStuck()
    {
        if (isWaiting || isTalking) return;

        // Distance since the last physics step. The stored position is then updated for the next
        // check.
        float distanceMoved = Vector2.Distance(rb.position, lastPosition);
        lastPosition = rb.position; 

        // A step counts as blocked when progress is under 80% of the full step. For example, speed
        // 2 and dt 0.02 give 0.04, so anything under 0.032 units is blocked.
        float expectedStep = speed * Time.fixedDeltaTime;

        // After a dead end, a wall still straight ahead calls TryAvoidObstacle again while the
        // shared stuckTimer stays within stuckCheckTime. After that, dead-end mode is dropped and
        // the timer is reset.
        if (isBack)
        {
            Vector2 directionToTarget = ((Vector2)waypoints[currentPointIndex].position - rb.position).normalized;
            RaycastHit2D frontHit = Physics2D.Raycast(rb.position, directionToTarget, AvoidanceRayDistance, obstacleLayers);

            if (frontHit.collider != null)
            {
                stuckTimer += Time.fixedDeltaTime;

                if (stuckTimer <= stuckCheckTime)
                {
                    TryAvoidObstacle();
                }
                else
                {
                    stuckTimer = 0f;
                    isBack = false;
                }
            }
        }


        // Short steps count only while not sidestepping. With stuckCheckTime 0.5 and 0.02 s steps,
        // about 25 short steps trigger an avoidance.
        if (distanceMoved < expectedStep * 0.8f && !isAvoiding)
        {
            Debug.Log("Speed stop - try Avoid");
            stuckTimer += Time.fixedDeltaTime;

            if (stuckTimer >= stuckCheckTime)
            {
                TryAvoidObstacle();
                stuckTimer = 0f;
            }
        }
        else
        {

            if (!isAvoiding) stuckTimer = 0f;

            // A sidestep ends early once the straight line to the waypoint is clear and the
            // sidestep has lasted over 0.8 s.
            if (isAvoiding)
            {
                Vector2 directionToTarget = ((Vector2)waypoints[currentPointIndex].position - rb.position).normalized;
                RaycastHit2D frontHit = Physics2D.Raycast(rb.position, directionToTarget, AvoidanceRayDistance, obstacleLayers);
                
                if (frontHit.collider == null && avoidanceTimer > 0.8f)
                {
                    StopAvoidance();
                }
            }
        }
    }

    void TryAvoidObstacle()
    {
        // These are the two perpendiculars to the target direction: (y, -x) turns it clockwise and
        // (-y, x) counter-clockwise. A target straight up, (0,1), gives right (1,0) and left
        // (-1,0).
        Vector2 targetDirection = ((Vector2)waypoints[currentPointIndex].position - rb.position).normalized;
        Vector2 rightAvoidDirection = new Vector2(targetDirection.y, -targetDirection.x);
        Vector2 leftAvoidDirection = new Vector2(-targetDirection.y, targetDirection.x);

        // The probes sit 60° off the target direction, between straight ahead and the 90° sidestep
        // they guard.
        float angleRad = 60f * Mathf.Deg2Rad;
        float cos = Mathf.Cos(angleRad);
        float sin = Mathf.Sin(angleRad);

         // Вращаем targetDirection вправо на 60 градусов
        rightProbeDirection = new Vector2(
            targetDirection.x * cos + targetDirection.y * sin,
            -targetDirection.x * sin + targetDirection.y * cos
        ).normalized;

        // Вращаем targetDirection влево на 60 градусов
        leftProbeDirection = new Vector2(
            targetDirection.x * cos - targetDirection.y * sin,
            targetDirection.x * sin + targetDirection.y * cos
        ).normalized;

        // The right side is probed first, so when both sides are open the NPC sidesteps right.
        RaycastHit2D rightHit = Physics2D.Raycast(rb.position, rightProbeDirection, AvoidanceRayDistance, obstacleLayers);
        
        if (rightHit.collider == null)
        {
            StartAvoidance(rightAvoidDirection);
            isBack = false;
            Debug.Log("NPC обходит объект справа");
        }
        else
        {

        
            RaycastHit2D leftHit = Physics2D.Raycast(rb.position, leftProbeDirection, AvoidanceRayDistance, obstacleLayers);
            if (leftHit.collider == null)
            {
                StartAvoidance(leftAvoidDirection);
                isBack = false;
                Debug.Log("NPC обходит объект слева");
            }
            else
            {
                Debug.Log("NPC попал в тупик");
                isBack = true;
                // Random.Range above 0.3 happens about 70% of the time, and then the NPC backs
                // away from the target. Otherwise it sidesteps right anyway.
                if (UnityEngine.Random.Range(0f, 1f) > 0.3f) StartAvoidance(-targetDirection*0.5f);
                else StartAvoidance(rightAvoidDirection);
            }
        }
    }

    /// <summary>
    /// Each new direction restarts the sidestep clock.
    /// </summary>
    void StartAvoidance(Vector2 direction)
    {
        isAvoiding = true;
        avoidanceDirection = direction;
        avoidanceTimer = 0f;
    }

    /// <summary>
    /// Clearing stuckTimer makes the next blocked count start from zero.
    /// </summary>
    void StopAvoidance()
    {
        isAvoiding = false;
        stuckTimer = 0f;
    }

    void HandleSpriteFlip()
    {
        if (spriteRenderer == null) return;

        // The sprite faces the point actually being headed for: one avoidanceDirection ahead while
        // sidestepping, otherwise the waypoint. An exactly equal x leaves flipX as it was.
        float checkX = isAvoiding ? (rb.position + avoidanceDirection).x : waypoints[currentPointIndex].position.x;

        if (checkX > transform.position.x)
        {
            spriteRenderer.flipX = false;
        }
        else if (checkX < transform.position.x)
        {
            spriteRenderer.flipX = true;
        }


        // maxAvoidanceDuration - 3.2 is 0.3 s. StopAvoidance does not reset avoidanceTimer, so
        // once any avoidance lasted past 0.3 s this facing block keeps running when there is an
        // Animator.
        if (animator != null && avoidanceTimer > maxAvoidanceDuration - 3.2f)
        {
            float checkY = isAvoiding ? (rb.position + avoidanceDirection).y : waypoints[currentPointIndex].position.y;

            
            float gap = Math.Abs(checkY - transform.position.y);

            // A mostly vertical heading, meaning equal x or a horizontal gap under 90% of the
            // vertical one, clears the walk bool and sets Vertical to 2 going up or 1 going down.
            // For example, dx 0.5 and dy 1 count as vertical. Update sets the bool true before
            // calling here, so in such frames it ends false.
            if (checkX == transform.position.x)
            {
                Debug.Log("NPC upper");
                
                if (isMoving)
                {
                    UpdateAnimation(false);
                }
                isMoving = false;

                if (checkY > transform.position.y)
                {
                    animator.SetInteger("Vertical", 2);
                }
                else if (checkY < transform.position.y)
                {
                    animator.SetInteger("Vertical", 1);
                }
            }
            else if (Math.Abs(checkX - transform.position.x) < gap * 0.9)
            {
                Debug.Log("NPC upper 2");

                if (isMoving)
                {
                    UpdateAnimation(false);
                }
                isMoving = false;

                if (checkY > transform.position.y)
                {
                    animator.SetInteger("Vertical", 2);
                }
                else if (checkY < transform.position.y)
                {
                    animator.SetInteger("Vertical", 1);
                }
            }
            
            else
            {
                // Any other heading sets Vertical to 0 and leaves isMoving and the walk bool as
                // they were.
                animator.SetInteger("Vertical", 0);
            }
        }
        
    }

    private IEnumerator WaitAtPoint()
    {
        isWaiting = true;
        // Ends any sidestep, so the next leg heads straight for the new waypoint.
        StopAvoidance(); 
        isMoving = false;
        UpdateAnimation(false);
        rb.velocity = Vector2.zero;

        // Random.Range with floats includes both ends, so by default the pause lasts between 1 and
        // 4 seconds.
        float waitDuration = UnityEngine.Random.Range(minWaitTime, maxWaitTime);
        yield return new WaitForSeconds(waitDuration);

        // The next target is chosen before isWaiting clears, so the next physics step already
        // heads for the new point.
        StartNextMove();
        isWaiting = false;
    }

    private void StartNextMove()
    {
        if (waypoints == null || waypoints.Length == 0) return;
        // The index wraps with modulo: with 4 waypoints, index 3 goes to 0.
        currentPointIndex = (currentPointIndex + 1) % waypoints.Length;
    }

    /// <summary>
    /// Draws, in the editor, the forward obstacle ray toward the current target at
    /// AvoidanceRayDistance length.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (waypoints == null || waypoints.Length == 0 || currentPointIndex >= waypoints.Length) return;
        
        Vector2 origin = transform.position;
        // Once Start has cached rb, the rigidbody position is used, as the ray checks do.
        if (rb != null) origin = rb.position;

        Vector2 dir = ((Vector2)waypoints[currentPointIndex].position - origin).normalized;
        Gizmos.color = Color.red;
        Gizmos.DrawRay(origin, dir * AvoidanceRayDistance);
    }

    #region Внешние методы для Dialogue Manager

    /// <summary>
    /// Stopping the wait coroutine keeps it from advancing the waypoint mid-talk. EndDialogue
    /// clears isWaiting and moves on after a wait, so a talk skips the rest of a wait; a talk on
    /// the way keeps the waypoint being walked to.
    /// </summary>
    public void StartDialogue()
    {
        Debug.Log("Dialogue start");
        // isTalking makes Update and FixedUpdate return early, and FixedUpdate keeps velocity at
        // zero until EndDialogue.
        isTalking = true;
        isMoving = false;
        UpdateAnimation(false);
        StopAvoidance();
        rb.velocity = Vector2.zero;
        if (waitCoroutine != null) StopCoroutine(waitCoroutine);
    }

    public void EndDialogue()
    {
        Debug.Log("Dialogue end");
        isTalking = false;
        if (isWaiting) StartNextMove();
        isWaiting = false;
    }

    #endregion
}
