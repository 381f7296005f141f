/*
 * Keeps only the last saved score, in memory; each save overwrites it.
 */
namespace FlappyColors.Runtime.Utilities.DataUtilities;

public static class ScoreManager
{
    static int lastScore;

    public static void SaveScore(int score) => lastScore = score;

    public static int GetLastScore() => lastScore;
}
