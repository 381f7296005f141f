/*
 * Publishes the last woken toggle through a static; IsOn needs such an Awake to have run first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FlappyColors.Runtime.Components.DebugComponents;

public class InvulnerableToggle : MonoBehaviour
{
    static Toggle toggle;

    public static bool IsOn => toggle.isOn;

    void Awake() => toggle = GetComponent<Toggle>();
}
