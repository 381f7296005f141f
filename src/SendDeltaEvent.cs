using UnityEngine;

namespace FlappyColors.Logging;

// Only logged: no analytics service is reached.
public static class SendDeltaEvent
{
    public static void MissionStarted(string mission) => Debug.LogFormat("Analytics::Mission started {0}", mission);

    public static void MissionFailed() => Debug.Log("Analytics::Mission failed");
}
