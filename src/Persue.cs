/*
 * Holds only an activated flag, which a segment reset clears.
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components.ElementComponents;

public class Persue : MonoBehaviour
{
    public bool activated;
}
