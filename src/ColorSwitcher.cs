/*
 * Activate turns the sprite on its own object white.
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components.ElementComponents;

public class ColorSwitcher : MonoBehaviour
{
    public void Activate() => GetComponent<SpriteRenderer>().color = Color.white;
}
