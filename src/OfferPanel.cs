/*
 * Show opens the panel with a fresh promise; Answer closes it and resolves the latest promise with
 * the choice.
 */
using HyperCasual.Core.Data;
using UnityEngine;

namespace FlappyColors.Runtime.Components.UIComponents;

public class OfferPanel : MonoBehaviour
{
    Promise<bool> answer;

    public Promise<bool> Show()
    {
        gameObject.SetActive(true);
        return answer = new();
    }

    public void Answer(bool yes)
    {
        gameObject.SetActive(false);
        answer.Resolve(yes);
    }
}
