/*
 * Counts statistics per run and adds them to lifetime totals at EndRun. GetStat reads only the
 * totals, so a run's counts show only after EndRun. A StartRun before that drops them, and unknown
 * names read 0.
 */
using System.Collections.Generic;

namespace HyperCasual;

public static class StatisticsService
{
    static readonly Dictionary<string, int> run = new();
    static readonly Dictionary<string, int> totals = new();

    public static void StartRun() => run.Clear();

    public static void CountStat(string name, int value) => run[name] = run.GetValueOrDefault(name) + value;

    public static void EndRun()
    {
        foreach (var stat in run)
        {
            totals[stat.Key] = GetStat(stat.Key) + stat.Value;
        }
        run.Clear();
    }

    public static int GetStat(string name) => totals.GetValueOrDefault(name);
}
