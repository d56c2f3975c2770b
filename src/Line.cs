/*
 * Caches the first SpriteRenderer on this object or its children in Awake.
 */
using UnityEngine;

public class Line : MonoBehaviour
{
    public SpriteRenderer Sprite { get; private set; }

    void Awake()
    {
        Sprite = GetComponentInChildren<SpriteRenderer>();
    }
}
