/*
 * RandomMod gives a random float between -mod and mod.
 */
using UnityEngine;

public static class Utils
{
    public static float RandomMod(float mod) => Random.Range(-mod, mod);
}
