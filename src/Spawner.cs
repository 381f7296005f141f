/*
 * Makes one copy of Prefab on the first Reset. Every Reset, the first included, moves that copy to
 * the spawner and reactivates it.
 */
using UnityEngine;

namespace FlappyColors.Runtime.Components.ElementComponents;

public class Spawner : MonoBehaviour
{
    public GameObject Prefab;

    GameObject spawned;

    public void Reset()
    {
        spawned ??= Instantiate(Prefab, transform.position, Quaternion.identity);
        spawned.transform.position = transform.position;
        spawned.SetActive(true);
    }
}
