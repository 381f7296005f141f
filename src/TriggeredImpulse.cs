/*
 * Holds only an activated flag, for other code to read and set.
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components.ElementComponents;

public class TriggeredImpulse : MonoBehaviour
{
    public bool activated;
}
