/*
 * While running, Update adds deltaTime and fires TimerComplete on reaching duration. When
 * repeating it keeps the overshoot, so duration 1 at 0.99 plus 0.02 restarts at 0.01; otherwise
 * time holds at duration and the timer stops. Ratio is capped at 1.
 */
using UnityEngine;

public class Timer : MonoBehaviour
{
    public event System.Action TimerComplete;

    float duration, time;
    bool repeat, running;

    public void Reset(float duration, float time, bool repeat)
    {
        (this.duration, this.time, this.repeat, running) = (duration, time, repeat, true);
    }

    void Update()
    {
        if (!running) { return; }
        time += Time.deltaTime;
        if (time >= duration)
        {
            time = repeat ? time - duration : duration;
            running = repeat;
            TimerComplete?.Invoke();
        }
    }

    public float Ratio() => System.Math.Min(time / duration, 1f);
}
