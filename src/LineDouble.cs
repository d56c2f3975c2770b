/*
 * Returns every SpriteRenderer on the object and its children as debris.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineDouble : MonoBehaviour
{
    public List<SpriteRenderer> GetDebris ()
    {
        return new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>());
    }
}
