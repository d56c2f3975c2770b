/*
 * Serializable float range. Random values come from Unity's Random.Range, and IsInside includes
 * both ends, so a range with min > max contains nothing.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MinMax
{
    public float min, max;

    public MinMax(float minimum, float maximum)
    {
        min = minimum;
        max = maximum;
    }

    public float GetRandomValue()
    {
        return Random.Range(min, max);
    }

    public bool IsInside(float value)
    {
        return value >= min && value <= max;
    }
}
