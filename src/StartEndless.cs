using UnityEngine;

namespace FlappyColors.Runtime.Components.UIComponents;

// GM finds it with FindObjectOfType, so it stays active and a flag shows it.
public class StartEndless : MonoBehaviour
{
    public bool Shown { get; private set; }

    public void Initialize() => ResetView();

    public void ResetView() => Shown = true;

    public void Tap()
    {
        if (!Shown) { return; }
        Shown = false;
        GM.Instance.Resume();
    }
}
