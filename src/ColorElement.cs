/*
 * On Reset, takes its sprite colour from the nearest Segment's colorList at ColorIndex, checking
 * its own object first.
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components.ElementComponents;

public class ColorElement : MonoBehaviour
{
    public int ColorIndex;

    public void Reset() => GetComponent<SpriteRenderer>().color = GetComponentInParent<Segment>().colorList[ColorIndex];
}
