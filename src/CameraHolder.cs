/*
 * Keeps the camera on Target's x each Update while following is on, holding the y and z it woke
 * with; Reset() restores that start. For example, start (0, 0, -10) and target (5, 3, 0) give (5,
 * 0, -10).
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components;

public class CameraHolder : MonoBehaviour
{
    public Transform Target;

    Vector3 startPosition;
    bool follow = true;

    public static CameraHolder Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        startPosition = transform.position;
    }

    public void ToggleFollow(bool follow) => this.follow = follow;

    public void Reset()
    {
        // The editor sends Reset before Awake.
        if (Instance == this) { transform.position = startPosition; }
    }

    public void Reset(Vector3 position) => transform.position = new Vector3(position.x, startPosition.y, startPosition.z);

    void Update()
    {
        if (follow && Target != null) { Reset(Target.position); }
    }
}
