/*
 * Builds the game's objects in code and drives them from text commands. Each root is made inactive
 * and filled in. Then the camera, GM, segment holder and UI roots are activated in that order, so
 * their behaviours get Awake and OnEnable in that order. The bird and the pursuer stay inactive as
 * prefabs. Host turns commands into frames or direct calls, and Status reads the result back as
 * one line.
 */
using FlappyColors.Runtime.Components;
using FlappyColors.Runtime.Components.DebugComponents;
using FlappyColors.Runtime.Components.ElementComponents;
using FlappyColors.Runtime.Components.UIComponents;
using UnityEngine;
using UnityEngine.UI;

// What Unity's scene and prefabs would hold; roots wake last, as in a loaded scene.
public static class Scene
{
    public static void Build()
    {
        // Clears the objects, prefabs, coroutines and wake records of any earlier build and sets
        // timeScale back to 1, so tests can rebuild.
        Engine.Clear();
        GM gm = Add<GM>(null);
        gm.BirdStartNode = Make("BirdStartNode", gm.transform).transform;
        SegmentHolder holder = Add<SegmentHolder>(null, 2f);
        GameObject pursuer = Add<Persue>(null).gameObject;
        // Each segment spans local x 0 to 10, so laid end to end from the holder at x 2 they cover
        // 2–12, 12–22 and 22–32.
        for (int i = 1; i <= 3; i++)
        {
            AddSegment(Make("Segment " + i, holder.transform).AddComponent<Segment>(), pursuer);
        }
        StartEndless ui = Add<StartEndless>(null);
        ui.gameObject.AddComponent<ScoreHolder>();
        Add<Toggle>(ui.transform).gameObject.AddComponent<InvulnerableToggle>();
        // The playing bird is a copy of this prefab, named Bird(Clone).
        GameObject bird = Make("Bird", null);
        bird.AddComponent<Bird>();
        bird.AddComponent<SpriteRenderer>();
        bird.AddComponent<Rigidbody2D>();
        Engine.Prefabs["Players/Bird"] = bird;
        foreach (Component root in new Component[] { Add<CameraHolder>(null), gm, holder, ui })
        {
            root.gameObject.SetActive(true);
        }
    }

    static void AddSegment(Segment segment, GameObject pursuer)
    {
        Transform parent = segment.transform;
        segment.Start = Add<SpriteRenderer>(parent).transform;
        segment.End = Add<SpriteRenderer>(parent, 10f).transform;
        Mover mover = Add<Mover>(parent, 6f);
        mover.gameObject.AddComponent<Collider2D>();
        mover.MoveEndPos = new Vector3(0f, 2f);
        mover.MoveDuration = 1f;
        mover.EndRotation = new Vector3(0f, 0f, 90f);
        mover.Curve = new AnimationCurve(t => t * t);
        GameObject spinner = Add<SegmentElement>(parent, 3f).gameObject;
        spinner.AddComponent<Rigidbody2D>();
        spinner.AddComponent<Rotator>().RotationSpeed = 90f;
        Add<SpriteRenderer>(parent, 8f).gameObject.AddComponent<ColorElement>().ColorIndex = 1;
        Add<SpriteRenderer>(parent, 4f).gameObject.AddComponent<ColorSwitcher>();
        Add<TriggeredImpulse>(parent, 5f);
        Add<Persue>(parent, 7f).gameObject.SetActive(false);
        Add<Spawner>(parent, 9f).Prefab = pursuer;
    }

    static T Add<T>(Transform parent, float x = 0f) where T : Component, new() => Make(typeof(T).Name, parent, x).AddComponent<T>();

    static GameObject Make(string name, Transform parent, float x = 0f)
    {
        GameObject go = new GameObject(name);
        // A root starts inactive, so its components wake only when Build activates it; children
        // stay active and wake with it.
        if (parent == null) { go.SetActive(false); }
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, 0f);
        return go;
    }
}

// Delivers frames, taps, answers, collisions and focus, as Unity would.
public static class Host
{
    static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static void Do(string command)
    {
        // An empty line runs one frame and "frames N" runs N; unrecognised words do nothing.
        string[] words = command.Trim().Split(' ');
        switch (words[0])
        {
            case "" or "frames":
                for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) { Engine.Frame(); }
                break;
            case "tap": Find<StartEndless>().Tap(); break;
            case "yes" or "no": Find<OfferPanel>()?.Answer(words[0] == "yes"); break;
            // Each behaviour on the bird gets OnTriggerEnter2D with the first active collider,
            // which in this scene is a mover's.
            case "hit": Bird.Instance?.gameObject.SendMessage("OnTriggerEnter2D", Find<Collider2D>()); break;
            case "away" or "back": GM.Instance.OnApplicationPause(words[0] == "away"); break;
            case "immortal": Find<Toggle>().isOn ^= true; break;
        }
    }

    public static string Status()
    {
        // Checked in this order: game over, open offer, shown start view, then the lowercased GM
        // state.
        string state = GM.Instance.isGameOver ? "game over" : Find<OfferPanel>() != null ? "offer open"
            : Find<StartEndless>().Shown ? "tap to play" : GM.Instance.State.ToString().ToLower();
        Bird bird = Bird.Instance;
        string flight = bird == null ? "no bird" : $"bird at {bird.transform.position} {(bird.Alive ? "alive" : "dead")} in {SegmentHolder.Instance.GetSegmentBirdIsIn()}";
        return $"[{state}] {flight}, score {ScoreHolder.Instance.Score}";
    }
}
