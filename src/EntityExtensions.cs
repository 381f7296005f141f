/*
 * Activate sets the active state of the whole GameObject, not just the component.
 */
using UnityEngine;

namespace HyperCasual.Core.Extensions.EntityExtensions;

public static class ComponentExtensions
{
    public static void Activate(this Component component, bool active) => component.gameObject.SetActive(active);
}
