/*
 * Run-level steps: unlocking skins from statistic totals, a revive offer once per run, a
 * free-shield offer waited out frame by frame, and marking the game over.
 */
using System.Collections;
using System.Linq;
using FlappyColors.Runtime.Components.UIComponents;
using FlappyColors.Runtime.Data;
using HyperCasual;
using HyperCasual.Core.Data;
using UnityEngine;

namespace FlappyColors.Runtime.Processes;

public static class SkinsState
{
    public static void RefreshUnlockConditions()
    {
        // Unlocked is tested first, so the first skin, already unlocked with no statistic, never
        // reaches GetStat with a null name.
        foreach (Skin skin in SkinsData.Instance.Skins.Where(s => !s.Unlocked && StatisticsService.GetStat(s.Statistic) >= s.Goal))
        {
            skin.Unlocked = true;
            Debug.LogFormat("Skins::Unlocked {0}", skin.ResourcePath);
        }
    }
}

public static class ReviveService
{
    static bool used;

    public static OfferPanel RevivePanel { get; private set; }

    public static void StartRun() => used = false;

    public static Promise<bool> Perform()
    {
        // Once the revive is used in a run, the answer is an already resolved no, so Done
        // callbacks run at once and no panel opens.
        if (used)
        {
            Promise<bool> refused = new();
            refused.Resolve(false);
            return refused;
        }
        used = true;
        // One panel is made on first need and reused by later offers.
        RevivePanel ??= new GameObject("RevivePanel").AddComponent<OfferPanel>();
        return RevivePanel.Show();
    }
}

public static class OfferFreeShieldExtension
{
    public static bool FreeShield;

    public static IEnumerator OfferFreeShield(this GM gm)
    {
        bool answered = false;
        new GameObject("FreeShieldPanel").AddComponent<OfferPanel>().Show().Done(yes => (FreeShield, answered) = (yes, true));
        while (!answered) { yield return null; }
    }
}

public static class PostEndRun
{
    public static void Perform(GM gm) => gm.isGameOver = true;
}
