/*
 * Keeps the child segments as an endless chain. Reset lays them end to end from the holder. Each
 * PerformUpdate call moves the front segment ahead of the last once the bird passes its End,
 * scoring a point. With the holder at x 2 and segments 10 long, they span 2 to 32, and crossing x
 * 12 moves the first to 32–42.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FlappyColors.Runtime.Components;

public class SegmentHolder : MonoBehaviour
{
    public List<Segment> SegmentList;

    public static SegmentHolder Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        SegmentList = GetComponentsInChildren<Segment>().ToList();
    }

    public void Reset()
    {
        Vector3 start = transform.position;
        foreach (Segment segment in SegmentList)
        {
            Place(segment, start);
            start = segment.End.position;
        }
    }

    public void PerformUpdate()
    {
        Segment passed = SegmentList[0];
        if (Bird.Instance.transform.position.x > passed.End.position.x)
        {
            SegmentList.Remove(passed);
            Place(passed, SegmentList.Last().End.position);
            SegmentList.Add(passed);
            ScoreHolder.Instance.Score++;
        }
    }

    public Segment GetSegmentBirdIsIn() => SegmentList.First(s => s.End.position.x > Bird.Instance.transform.position.x);

    void Place(Segment segment, Vector3 start)
    {
        segment.transform.position += start - segment.Start.position;
        segment.Reset();
    }
}
