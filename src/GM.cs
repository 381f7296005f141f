/*
 * Drives one endless run. Awake sets the static Instance, creates the GameOver event, runs common
 * data setup and pauses time. Start subscribes to GameOver and runs InitializeLevel, which loads
 * the EndlessUI scene, spawns the bird from the current skin, and resets the score, camera and
 * segments. While State is Running, FixedUpdate records the bird's furthest whole x and updates
 * the segments. When GameOver is raised, the game pauses, the bird is killed, and the revive
 * service's answer leads to either Revive or EndRun.
 */
using FlappyColors.Logging;
using FlappyColors.Runtime.Enums;
using FlappyColors.Runtime.Components;
using System.Collections;
using UnityEngine;
using FlappyColors.Runtime.Processes;
using FlappyColors.Runtime.Utilities.DataUtilities;
using FlappyColors.Runtime.Components.UIComponents;
using FlappyColors.Runtime.Components.DebugComponents;
using UnityEngine.SceneManagement;
using FlappyColors.Runtime.Data;
using FlappyColors.Runtime.Utilities;
using HyperCasual.Core.Data;
using HyperCasual.Core.Extensions.EntityExtensions;
using Event = HyperCasual.Core.Data.Event;

// ReSharper disable once CheckNamespace
public class GM : MonoBehaviour
{
    /// <summary>
    /// Created in Awake with this GM as sender. Start subscribes HandleGameOver to it.
    /// </summary>
    public Event GameOver;
    public Transform BirdStartNode;
    public GameObject ShieldSegmentPrefab;
    public bool isGameOver = false;

    /// <summary>
    /// This is the largest floored bird x seen this run. It is reset to 0 at the start of
    /// InitializeLevel.
    /// </summary>
    private int MaxX;

    public static GM Instance { get; private set; }
    public static bool Exists => Instance != null;
    public ServiceState State { get; private set; }

    public GM Resume()
    {
        State = ServiceState.Running;
        // Pause and Resume always change State and Time.timeScale together. At scale 0 Unity stops
        // running FixedUpdate.
        Time.timeScale = 1f;
        return this;
    }

    public GM Pause()
    {
        State = ServiceState.Paused;
        Time.timeScale = 0f;
        return this;
    }

    void Awake()
    {
        Instance = this;
        GameOver = new Event(this);
        FlappyColors.Runtime.Utilities.GameUtilities.InitializeCommonData.Perform();
        // The level begins paused, so FixedUpdate does nothing until Resume sets State to Running.
        Pause();
    }

    public void Start()
    {
        GameOver.Subscribe(HandleGameOver);
        StartCoroutine(InitializeLevel());
    }

    void HandleGameOver(object sender, System.EventArgs args)
    {
        Pause();
        StartCoroutine(InitializeEndGame());
    }

    IEnumerator InitializeEndGame()
    {
        CameraHolder.Instance.ToggleFollow(false);
        // The bird's Kill coroutine finishes before the mission-failed event is sent and the
        // revive choice is offered.
        yield return Bird.Instance.Kill();
        SendDeltaEvent.MissionFailed();
        // The Done callback gets a bool: true respawns the bird through Revive, and false ends the
        // run.
        ReviveService.Perform().Done(revive => 
        {
            if (revive)
            {
                Revive();
            }
            else
            {
                EndRun();
            }
        });
    }
    
    void EndRun()
    {
        // The revive panel may not exist, so it is hidden only when present.
        if (ReviveService.RevivePanel != null)
        {
            ReviveService.RevivePanel.Activate(false);
        }

        ScoreHolder.Instance.SaveScore();
        HyperCasual.StatisticsService.CountStat("death_count", 1);
        HyperCasual.StatisticsService.CountStat("points_in_endless", ScoreManager.GetLastScore());
        HyperCasual.StatisticsService.EndRun();
        SkinsState.RefreshUnlockConditions();
        PostEndRun.Perform(this);
    }

    IEnumerator InitializeLevel()
    {
        // Reset before the free-shield offer, so a restarted level does not carry over the
        // previous best x.
        MaxX = 0;
        yield return OfferFreeShieldExtension.OfferFreeShield(this);
        SceneManager.LoadScene("EndlessUI", LoadSceneMode.Additive);
        GameStats.StartRun();
        // LoadScene completes on the next frame, so this yield lets EndlessUI load before the
        // player and camera are set up.
        yield return null;
        // This must run before the camera and segment lines below, because they read
        // Bird.Instance.
        LoadPlayer(BirdStartNode.position);
        ScoreHolder.Instance.Initialize();
        CameraHolder.Instance.Reset();
        CameraHolder.Instance.Target = Bird.Instance.transform;
        SegmentHolder.Instance.Reset();
        // The first segment is coloured with the bird's start colour.
        Bird.Instance.SetSegmentColor(SegmentHolder.Instance.SegmentList[0], Bird.Instance.StartColor);
        yield return null;
        // StartEndless is looked up only after a second frame has passed.
        FindObjectOfType<StartEndless>().Initialize();
        ReviveService.StartRun();
        HyperCasual.StatisticsService.StartRun();
        // RunCount also rises on each revive, but NewRunCount rises only here.
        EndlessRunCounter.RunCount++;
        EndlessRunCounter.NewRunCount++;
        SendDeltaEvent.MissionStarted(string.Empty);
    }

    void FixedUpdate()
    {
        if (State != ServiceState.Running) { return; }
        UpdateBirdPosition();
        SegmentHolder.Instance.PerformUpdate();
    }

    void UpdateBirdPosition()
    {
        // Example: the bird at x 12.7 floors to 12. MaxX moves only when that exceeds it, so it
        // never decreases.
        if (Mathf.FloorToInt(Bird.Instance.transform.position.x) > MaxX)
        {
            MaxX = Mathf.FloorToInt(Bird.Instance.transform.position.x);
        }
    }

    void LoadPlayer(Vector3 start_position)
    {
        // Builds the resource path "Players/" plus the current skin's path and loads that prefab.
        string file = string.Format("Players/{0}", SkinsData.Instance.GetCurrentSkinResourcePath());
        GameObject player_prefab = Resources.Load<GameObject>(file);
        GameObject bird_object = Instantiate(player_prefab, start_position, Quaternion.identity);
        bird_object.SetActive(true);
        Bird bird = bird_object.GetComponent<Bird>();
        bird.Reset();
        bird.InitializeShield();
        // Debug invulnerability is copied onto every newly spawned bird.
        bird.Immortal = InvulnerableToggle.IsOn;
    }

    public void Revive()
    {
        // Resets the segment the bird died in, then the one after it in SegmentList. Index + 1
        // assumes a following segment exists.
        Segment segment = SegmentHolder.Instance.GetSegmentBirdIsIn();
        segment.Reset();
        int segment_index = SegmentHolder.Instance.SegmentList.IndexOf(segment);
        Segment next_segment = SegmentHolder.Instance.SegmentList[segment_index + 1];
        Bird.Instance.SetSegmentColor(next_segment, Bird.Instance.StartColor);
        next_segment.Reset();
        // The bird respawns at the next segment's Start point, and the camera is reset to that
        // same point.
        Vector3 positionToRespawn = next_segment.Start.position;
        LoadPlayer(positionToRespawn);
        CameraHolder.Instance.Reset(positionToRespawn);
        CameraHolder.Instance.Target = Bird.Instance.transform;
        CameraHolder.Instance.ToggleFollow(true);
        // Leaves the game paused with the start view shown, instead of resuming at once.
        SetTapForContinue();
        EndlessRunCounter.RunCount++;
        // The segment's ToString gives its cleaned name as the mission label.
        SendDeltaEvent.MissionStarted(next_segment.ToString());
    }

    public void OnApplicationPause(bool paused)
    {
        // Applies only when the app is being paused while a living bird exists.
        if (paused && Bird.Exists && Bird.Instance.Alive)
        {
            SetTapForContinue();
        }
    }

    void SetTapForContinue()
    {
        Debug.Log("Endless Driver::Setting Tap For Continue");
        Pause();
        StartEndless startEndless = FindObjectOfType<StartEndless>();
        Debug.LogFormat("Endless Driver::Start Endless {0}", startEndless != null ? "Found" : "Missing");
        // StartEndless may be absent; the log line above records which case occurred.
        if (startEndless != null)
        {
            startEndless.ResetView();
        }
    }
}
