/*
 * The player bird: each woken bird becomes Instance, and Reset revives it at Speed along x. A
 * trigger hit is ignored when dead or immortal. Otherwise it is spent on a shield taken once from
 * the free-shield offer, or else invokes GM's GameOver.
 */
using System.Collections;
using FlappyColors.Runtime.Processes;
using UnityEngine;

public class Bird : MonoBehaviour
{
    public Color StartColor = Color.white;
    public float Speed = 5f;
    public bool Immortal;

    bool shield;

    public static Bird Instance { get; private set; }
    public static bool Exists => Instance != null;
    public bool Alive { get; private set; }

    void Awake() => Instance = this;

    public void Reset()
    {
        Alive = true;
        GetComponent<Rigidbody2D>().velocity = new Vector2(Speed, 0f);
    }

    public void InitializeShield()
    {
        shield = OfferFreeShieldExtension.FreeShield;
        OfferFreeShieldExtension.FreeShield = false;
    }

    public void SetSegmentColor(Segment segment, Color color) => GetComponent<SpriteRenderer>().color = color;

    public IEnumerator Kill()
    {
        Alive = false;
        // Alive drops at once, but the object is hidden one frame later.
        yield return null;
        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!Alive || Immortal) { return; }
        if (shield) { shield = false; }
        else { GM.Instance.GameOver.Invoke(); }
    }
}
