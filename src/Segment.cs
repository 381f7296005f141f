/*
 * A level chunk. Awake caches its child elements and tags its Start and End transforms as owned
 * markers. Reset prepares the chunk for reuse: it hides both marker sprites, draws a shuffled
 * colour list, resets the cached elements and spawners, activates colour switchers, and clears the
 * activation flags on impulses and pursuers.
 */
using FlappyColors.Runtime.Components.ElementComponents;
using FlappyColors.Runtime.Data;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Segment : MonoBehaviour
{
    public Transform Start;
    public Transform End;

    /// <summary>
    /// These lists are filled in Awake from children active at that moment, since
    /// GetComponentsInChildren skips inactive objects by default.
    /// </summary>
    List<SegmentElement> elementList = new List<SegmentElement>();
    List<ColorElement> colorElementList = new List<ColorElement>();
    List<Mover> moverList = new List<Mover>();
    List<Spawner> spawnerList = new List<Spawner>();

    public List<Color> colorList = new List<Color>();
    public int difficulty;
    public int SegmentIndex;

    void Awake()
    {
        elementList = GetComponentsInChildren<SegmentElement>().ToList();
        colorElementList = GetComponentsInChildren<ColorElement>().ToList();
        moverList = GetComponentsInChildren<Mover>().ToList();
        spawnerList = GetComponentsInChildren<Spawner>().ToList();
        End.gameObject.AddComponent<SegmentEnd>().Owner = this;
        Start.gameObject.AddComponent<SegmentStart>().Owner = this;
    }

    public void Reset()
    {
        Start.gameObject.GetComponentInChildren<SpriteRenderer>().color = Color.clear;
        End.gameObject.GetComponentInChildren<SpriteRenderer>().color = Color.clear;

        // Each reset gets a new shuffled colour order.
        colorList = ColorMap.Instance.GetShuffledColors();

        // Movers are SegmentElements, so this loop also runs their overridden Reset. The mover
        // list is not reset separately.
        foreach (var s in elementList)
        {
            s.Reset();
        }

        foreach (var c in colorElementList)
        {
            c.Reset();
        }

        foreach (var s in spawnerList)
        {
            s.Reset();
        }

        ColorSwitcher[] colorSwitchers = GetComponentsInChildren<ColorSwitcher>();
        foreach (ColorSwitcher c in colorSwitchers)
        {
            c.Activate();
        }

        // Passing true includes inactive children, unlike the lists cached in Awake.
        TriggeredImpulse[] triggeredImpulses = GetComponentsInChildren<TriggeredImpulse>(true);
        foreach (TriggeredImpulse impulse in triggeredImpulses)
        {
            impulse.activated = false;
        }

        Persue[] persues = GetComponentsInChildren<Persue>(true);
        foreach (Persue p in persues)
        {
            p.activated = false;
        }
    }

    public override string ToString()
    {
        // Removes clone and copy suffixes. Example: "Loop (Clone)" becomes "Loop".
        return name.Replace("(1)", string.Empty).Replace("(Clone)", string.Empty).Replace("( 1 )", string.Empty).Trim();
    }
}
