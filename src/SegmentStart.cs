/*
 * Carries a single Segment reference, Owner, and nothing more.
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components.ElementComponents;

public class SegmentStart : MonoBehaviour
{
    public Segment Owner;
}
