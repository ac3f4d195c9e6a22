using DG.Tweening;
using SWS;
using UnityEngine;

// Demonstration for splineAnimator component
// Uses DOTween for movement and Unity Animations for animations.
// 1. Both components are enabled on start.
// 2. Use Left & Right arrows for path control

public class PathInputDemo : MonoBehaviour {
    public float progress;
    public float speedMultiplier = 10f;

    splineMove move;
    Animator animator;

    /// <summary>
    /// Starts the tween so its Duration can be read, then pauses it so position changes only
    /// through fullPosition.
    /// </summary>
    void Start() {
        animator = GetComponent<Animator>();
        move = GetComponent<splineMove>();

        move.StartMove();
        move.Pause(0f);
        progress = 0.0f;
    }

    void Update() {
        // With the default speedMultiplier of 10, progress grows by deltaTime × 10 × 0.1, which is
        // one second of path per real second, the same as normal playback.
        float speedModifier = speedMultiplier / 100f;

        float duration = move.tween.Duration();

        //Forward!
        if (Input.GetKey(KeyCode.RightArrow)) {
            //Uses deltaTime to make it happen nice and smooth frame rate controlled. Also uses the speedModifier above. We multiplay speedModifer by 10 to increase speed.
            progress += Time.deltaTime * 10.0f * speedModifier;

            //The cool part. Makes sure the progress always is clamped between 0 and the actual duration of the spline.
            progress = Mathf.Clamp(progress, 0.0f, duration);

            //Seeks to our progress which is 1:1 with the time
            move.tween.fullPosition = progress;
        }

        //Backward
        if (Input.GetKey(KeyCode.LeftArrow)) {
            progress -= Time.deltaTime * 10.0f * speedModifier;
            progress = Mathf.Clamp(
                progress,
                0.0f,
                duration //Makes sure it's clamped
            );

            //Moves back
            move.tween.fullPosition = progress;
        }

        //Animator code, just like normal animations
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.RightArrow)) {
            // The clamp sets progress exactly to 0 or to duration, so these equality checks do
            // detect the ends of the path.
            if (progress != 0 && progress != duration) //Only move if the character has to move. This way if you reach the end there is no endless walking inside a wall.
            {
                animator.SetFloat("Speed", move.speed); //Moving.
            } else {
                animator.SetFloat("Speed", 0); //Not moving.
            }
        } else {
            animator.SetFloat("Speed", 0); //Not moving.
        }
    }

    //LateUpdate, to make sure the rotations are propogated properly. Not necessary but nice if you do a lot of rotations and control the character from the actual animations.
    void LateUpdate() {
        //Flip back fix. For some reason the character rotated backwards when it went backwards. So this simply flips it forward.
        if (Input.GetKey(KeyCode.LeftArrow)) {
            // Runs after Update so the flip is applied on top of the rotation set by the tween
            // during that frame.
            Vector3 localEulerAngles = transform.localEulerAngles;
            localEulerAngles.y += 180;
            transform.localEulerAngles = localEulerAngles;
        }
    }
}
