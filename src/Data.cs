/*
 * Static game data: three skins, where all but the first unlock once a named statistic reaches its
 * goal. It also holds the current skin index, four colours, a count of runs started and two run
 * counters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace FlappyColors.Runtime.Data;

public record Skin(string ResourcePath, string Statistic, int Goal)
{
    public bool Unlocked;
}

public class SkinsData
{
    public static SkinsData Instance { get; set; }

    public List<Skin> Skins = new()
    {
        new Skin("Bird", null, 0) { Unlocked = true },
        new Skin("GhostBird", "death_count", 1),
        new Skin("GoldBird", "points_in_endless", 2),
    };
    public int CurrentSkin;

    public string GetCurrentSkinResourcePath() => Skins[CurrentSkin].ResourcePath;
}

public class ColorMap
{
    public static ColorMap Instance { get; set; }

    public List<Color> Colors = new()
    {
        new Color(0.9f, 0.2f, 0.2f, 1f), new Color(0.2f, 0.8f, 0.3f, 1f), new Color(0.2f, 0.4f, 0.9f, 1f), new Color(0.9f, 0.8f, 0.1f, 1f)
    };

    /// <summary>
    /// Each colour gets one random key, so every call returns a new random order in a new list;
    /// Colors itself is untouched.
    /// </summary>
    public List<Color> GetShuffledColors() => Colors.OrderBy(c => Random.value).ToList();
}

public static class GameStats
{
    public static int GamesPlayed { get; private set; }

    public static void StartRun() => GamesPlayed++;
}

public static class EndlessRunCounter
{
    public static int RunCount, NewRunCount;
}
