/*
 * Drives the example host through semicolon-separated command scripts and checks the status line,
 * live objects and static counters. Play builds a fresh scene unless told to continue the current
 * one. Ready runs a frame, declines the open offer and runs three more frames. Numbers follow from
 * the built scene: segments span 2–12, 12–22 and 22–32. A flying bird gains 0.1 in x a frame: its
 * Speed of 5 times the 0.02 s fixed step.
 */
using FlappyColors.Runtime.Components;
using FlappyColors.Runtime.Components.ElementComponents;
using FlappyColors.Runtime.Data;
using FlappyColors.Runtime.Processes;
using FlappyColors.Runtime.Utilities.DataUtilities;
using HyperCasual;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Game statics carry over, so counts are read as differences.
public class GameTests
{
    const string Ready = "frames; no; frames 3";

    static string Play(string commands, bool newScene = true)
    {
        if (newScene) { Scene.Build(); }
        foreach (string command in commands.Split(';')) { Host.Do(command); }
        return Host.Status();
    }

    /// <summary>
    /// SegmentList rotates as segments are passed, so an index names whichever segment holds that
    /// place now.
    /// </summary>
    static Segment At(int index) => SegmentHolder.Instance.SegmentList[index];

    [Fact]
    public void ARunOffersAShieldThenLoadsTheBirdAndChainAndWaitsForATap()
    {
        int runs = EndlessRunCounter.NewRunCount;
        // The bird waits at the origin, short of Segment 1's end at x 12; its name marks it as an
        // Instantiate copy.
        Assert.Equal("[tap to play] bird at (0.00, 0.00, 0.00) alive in Segment 1, score 0", Play("frames 5; no; frames 3"));
        Assert.Equal((0f, runs + 1, "Bird(Clone)"), (Time.timeScale, EndlessRunCounter.NewRunCount, Bird.Instance.name));
    }

    [Fact]
    public void ATapResumesOnlyWhileTheViewIsShown()
    {
        Assert.StartsWith("[running]", Play(Ready + "; tap"));
        GM.Instance.Pause();
        Assert.StartsWith("[paused]", Play("tap", false));
    }

    [Fact]
    public void TheBirdFliesWhileRunningAndAPassedSegmentMovesAheadForAPoint()
    {
        // Frames before the tap add no distance, and the 130 after it reach x 13. That is past x
        // 12, so Segment 1 moved behind Segment 3 for a point, starting at x 32, where Segment 3
        // ends.
        Assert.Equal("[running] bird at (13.00, 0.00, 0.00) alive in Segment 2, score 1", Play(Ready + "; frames 10; tap; frames 130"));
        Assert.Equal(("Segment 1", At(1).End.position), (At(2).name, At(2).Start.position));
    }

    [Theory]
    [InlineData("no", "dead", "dead")]
    [InlineData("yes", "alive", "dead")]
    [InlineData("immortal; frames; no", "alive", "alive")]
    public void AHitKillsTheBirdUnlessAShieldOrImmortalityTakesIt(string answer, string first, string second)
    {
        Assert.Contains(first, Play($"frames; {answer}; frames 3; tap; hit; frames"));
        // The second hit shows what the first left. After a declined shield the first hit kills, a
        // taken shield absorbs the first hit, and immortality takes both.
        Assert.Contains(second, Play("hit; frames", false));
        Assert.True(second == "alive" || ReviveService.RevivePanel.gameObject.activeSelf && !Bird.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void AReviveLoadsABirdAtTheNextSegmentAndWaitsForATap()
    {
        Play(Ready + "; tap; frames 50; hit; frames");
        int runs = EndlessRunCounter.RunCount, newRuns = EndlessRunCounter.NewRunCount;
        ReviveService.RevivePanel.Answer(true);
        // Fifty frames put the bird at x 5 in Segment 1; the revive is expected to place it at x
        // 12, the start of Segment 2, with the score still 0.
        Assert.Equal("[tap to play] bird at (12.00, 0.00, 0.00) alive in Segment 2, score 0", Host.Status());
        Assert.Equal((0f, runs + 1, newRuns), (Time.timeScale, EndlessRunCounter.RunCount, EndlessRunCounter.NewRunCount));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void ARunEndsWhenTheReviveIsDeclinedOrUsed(bool reviveFirst)
    {
        Play(Ready + "; tap; frames 130");
        int deaths = StatisticsService.GetStat("death_count"), points = StatisticsService.GetStat("points_in_endless");
        Play("hit; frames", false);
        ReviveService.RevivePanel.Answer(reviveFirst);
        // If declined, the run is already over; if revived, the second death finds the revive used
        // and ends the run.
        Assert.StartsWith("[game over]", Play("tap; hit; frames", false));
        // The one point from passing x 12 becomes the last score, and each statistic rises by one
        // in both cases.
        Assert.Equal((1, deaths + 1, points + 1), (ScoreManager.GetLastScore(), StatisticsService.GetStat("death_count"), StatisticsService.GetStat("points_in_endless")));
        Assert.All(SkinsData.Instance.Skins, s => Assert.True(s.Unlocked || StatisticsService.GetStat(s.Statistic) < s.Goal));
    }

    [Fact]
    public void LosingFocusMidFlightAsksForATapButNotOnceDead()
    {
        Assert.StartsWith("[tap to play]", Play(Ready + "; tap; frames 10; away; back"));
        Assert.DoesNotContain("tap to play", Play("tap; hit; frames; away", false));
    }

    [Fact]
    public void AMoverStartsWithinItsDistanceAndEndsAtItsEndPoseOrRepeats()
    {
        Play(Ready);
        // This mover sits in Segment 2 at x 18; the repeating one sits in Segment 3 at x 28.
        Transform once = At(1).GetComponentsInChildren<Mover>()[0].transform;
        Mover again = At(2).GetComponentsInChildren<Mover>()[0];
        again.Repeat = true;
        // The bird reaches only x 10, short of the mover, which has not moved.
        Play("tap; frames 100", false);
        Assert.Equal(0f, once.localPosition.y);
        // At x 18 the mover is expected at its end pose: y 2 and 90 degrees.
        Play("frames 80", false);
        Assert.Equal((2f, 90f), (once.localPosition.y, once.localRotation.eulerAngles.z));
        Play("frames 116", false);
        Assert.InRange(again.transform.localPosition.y, 0.1f, 1.9f);
    }

    [Fact]
    public void ARotatorTurnsOnlyWhileTimeRuns()
    {
        Play(Ready + "; frames 10; tap; frames 10");
        // Only the ten frames after the tap count: 10 × 0.02 s × 90 degrees a second gives 18;
        // before the tap, deltaTime is 0.
        Assert.Equal(18f, Object.FindObjectOfType<Rotator>().transform.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void ASegmentResetRearmsRecoloursAndRespawnsItsElements()
    {
        Play(Ready);
        Segment segment = At(0);
        GameObject spawned = Object.FindObjectOfType<Persue>().gameObject;
        spawned.SetActive(false);
        spawned.transform.position = Vector3.zero;
        Persue persue = segment.GetComponentsInChildren<Persue>(true)[0];
        persue.activated = true;
        SpriteRenderer switcher = segment.GetComponentsInChildren<ColorSwitcher>()[0].GetComponent<SpriteRenderer>();
        switcher.color = Color.clear;
        segment.Reset();
        // The copy is expected back at x 11, the segment's x 2 plus the spawner's local 9.
        Assert.Equal((true, new Vector3(11f, 0f), false, Color.white), (spawned.activeSelf, spawned.transform.position, persue.activated, switcher.color));
        Assert.Equal(segment.colorList[1], segment.GetComponentsInChildren<ColorElement>()[0].GetComponent<SpriteRenderer>().color);
        Assert.Equal(Color.clear, segment.End.GetComponent<SpriteRenderer>().color);
        segment.name = "Segment (1)(Clone)";
        Assert.Equal("Segment", segment.ToString());
    }

    [Fact]
    public void AnElementResetRestoresItsPoseAndStopsItsBody()
    {
        Play(Ready + "; tap; frames 10");
        SegmentElement spinner = Object.FindObjectOfType<Rotator>().GetComponent<SegmentElement>();
        Rigidbody2D body = spinner.GetComponent<Rigidbody2D>();
        body.velocity = new Vector2(4f, 0f);
        spinner.transform.localPosition = Vector3.zero;
        spinner.gameObject.SetActive(false);
        spinner.Reset();
        // Expected: active again, back at its scene x of 3, unrotated and still.
        Assert.Equal((true, new Vector3(3f, 0f), 0f, 0f), (spinner.gameObject.activeSelf, spinner.transform.localPosition, spinner.transform.rotation.eulerAngles.z, body.velocity.x));
    }
}
