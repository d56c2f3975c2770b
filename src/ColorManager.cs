/*
 * Chooses button, title and ship colours from a serialized list of schemes, picking the scheme
 * from GameManager's current level. A single ColorManager instance is kept across scene loads, and
 * later duplicates are destroyed in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ColorScheme
{
    public Color buttonBackground;
    public Color title;
    public Color ship;
}

public class ColorManager : MonoBehaviour
{
    public static ColorManager Instance { get; private set; }

    [SerializeField] List<ColorScheme> schemes;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each level takes the next scheme, starting over after the last.
    /// </summary>
    ColorScheme Current()
    {
        // Level 1 takes index 0, and with three schemes level 4 gives (4 - 1) % 3 = 0 again. The
        // list must not be empty, and the level must be at least 1 for the index to be valid.
        return schemes[(GameManager.Instance.GetCurrentLevel() - 1) % schemes.Count];
    }

    public Color GetButtonBackgroundColor()
    {
        return Current().buttonBackground;
    }

    public Color GetTitleColor()
    {
        return Current().title;
    }

    public Color GetShipColor()
    {
        return Current().ship;
    }
}
