// A stand-in for the Unity engine, not Unity: only the members the game calls.
namespace UnityEngine.UI;

public class Toggle : MonoBehaviour
{
    public bool isOn;
}
