/*
 * Moves, rotates and scales a segment obstacle from a start state to an end state once the bird
 * comes within a set x distance of it. Reset picks a randomized start position and activation
 * distance and places the obstacle at ratio 0. Update starts the Timer when the bird is close
 * enough, then feeds the Timer's ratio to SetPosition. A non-repeating mover snaps to ratio 1 when
 * the timer completes and stays complete until the next Reset.
 */
using UnityEngine;
using UnityEngine.UI;
public class Mover : SegmentElement
{
    public Vector3 StartPosMod = Vector3.zero;
    public Vector3 MoveStartPos, MoveEndPos;
    public Vector3 StartSize = Vector3.one;
    public Vector3 EndSize = Vector3.one;
    public Vector3 StartRotation;
    public Vector3 EndRotation;

    /// <summary>
    /// StartPos is captured in Awake. CurrentStartPos is StartPos plus a fresh RandomMod offset per
    /// axis on each Reset.
    /// </summary>
    Vector3 StartPos;
    Vector3 CurrentStartPos;

    public float ActivationDistMod;
    public float ActivationDistance = 6f;

    public bool UseAsObstacleRoot = true;
    public float MoveDuration;
    public float MoveDurationMod;
    public bool Repeat;
    public bool Rotate = true;
    public AnimationCurve Curve;
    public bool ReverseCurveX;
    public bool ReverseCurveY;

    bool active;
    bool complete;
    Vector3 baseSize;
    Timer timer;

    /// <summary>
    /// ActivationDistance plus a RandomMod of ActivationDistMod, re-rolled on each Reset.
    /// </summary>
    float CurrentActivationDistance;
    void Awake()
    {
        // The Timer is added here, so a null timer tells Reset that Awake has not run.
        timer = gameObject.AddComponent<Timer>();
        timer.TimerComplete += Timer_TimerComplete;
        StartPos = transform.localPosition;
        baseSize = transform.localScale;

        // When both rotations are equal, SetPosition leaves localRotation untouched.
        if (StartRotation == EndRotation)
        {
            Rotate = false;
        }
    }

    public override void Reset()
    {
        // The editor sends Reset before Awake.
        if (timer == null) { return; }
        CurrentStartPos = StartPos + new Vector3(Utils.RandomMod(StartPosMod.x), Utils.RandomMod(StartPosMod.y), Utils.RandomMod(StartPosMod.z));
        SetPosition(0f);
        CurrentActivationDistance = ActivationDistance + Utils.RandomMod(ActivationDistMod);

        active = false;
        complete = false;
    }

    void Timer_TimerComplete()
    {
        // For a repeating mover, active stays true so the motion keeps looping.
        if (active)
        {
            if (!Repeat)
            {
                complete = true;
                active = false;
                SetPosition(1f);
            }
        }
    }

    public void Activate()
    {
        active = true;
        // The duration is randomized within ±MoveDurationMod. Example: 2 with a mod of 0.5 gives a
        // value from 1.5 to 2.5.
        timer.Reset(MoveDuration + Random.Range(-MoveDurationMod, MoveDurationMod), 0f, Repeat);
    }

    void Update()
    {
        if (!Bird.Exists) { return; }
        if (active)
        {
            SetPosition(timer.Ratio());
        }
        else if (!complete)
        {
            // Uses world x. Example: mover at 10, bird at 5 and distance 6 gives 5 < 6, so it
            // activates. An obstacle already behind the bird also activates.
            if (transform.position.x - Bird.Instance.transform.position.x < CurrentActivationDistance)
            {
                Activate();
            }
        }
    }

    void SetPosition(float ratio)
    {
        // ReverseCurveX flips the input before the curve. ReverseCurveY flips the curve's output
        // and applies only when a curve is set.
        if (ReverseCurveX)
        {
            ratio = 1f - ratio;
        }
        if (Curve != null)
        {
            ratio = Curve.Evaluate(ratio);
            if (ReverseCurveY)
            {
                ratio = 1f - ratio;
            }
        }
        // Move positions are offsets added to CurrentStartPos. Vector3.Lerp clamps the ratio to
        // 0..1.
        transform.localPosition = CurrentStartPos + Vector3.Lerp(MoveStartPos, MoveEndPos, ratio);
        if (Rotate)
        {
            transform.localRotation = Quaternion.Lerp(Quaternion.Euler(StartRotation), Quaternion.Euler(EndRotation), ratio);
        }

        // Scales the Awake scale per axis. Example: base 2 with s 0.5 gives 1.
        Vector3 s = Vector3.Lerp(StartSize, EndSize, ratio);
        transform.localScale = new Vector3(baseSize.x * s.x, baseSize.y * s.y, baseSize.z * s.z);
    }
}
