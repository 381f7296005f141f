/*
 * Holds the run's score behind a static Instance set on Awake; Initialize zeroes it and SaveScore
 * passes it to ScoreManager.
 */
using FlappyColors.Runtime.Utilities.DataUtilities;
using UnityEngine;

namespace FlappyColors.Runtime.Components;

public class ScoreHolder : MonoBehaviour
{
    public static ScoreHolder Instance { get; private set; }

    public int Score { get; set; }

    void Awake() => Instance = this;

    public void Initialize() => Score = 0;

    public void SaveScore() => ScoreManager.SaveScore(Score);
}
