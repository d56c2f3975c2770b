/*
 * Level counter shown during a level-up animation. StartLevelUpAnimation activates it with the
 * previous level and tints its parts with the title colour, one animation event then swaps in the
 * current level, and another hides it at the end.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ScoreTarget : MonoBehaviour
{
    public float countDelay;
    public float countTime;

    TextMesh text;
    int score;
    List<SpriteRenderer> colorParts;

    void Awake()
    {
        text = GetComponentInChildren<TextMesh>();

        // All renderers go on the Score sorting layer, matching the floating score labels.
        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in list)
        {
            r.sortingLayerName = "Score";
        }

        // TargetHighlight is left out of colorParts so it keeps its own colour when UpdateColor
        // tints the rest.
        colorParts = new List<SpriteRenderer>();
        SpriteRenderer[] parts = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in parts)
        {
            if (sr.name != "TargetHighlight")
            {
                colorParts.Add(sr);
            }
        }
    }

    public void StartLevelUpAnimation ()
    {
        gameObject.SetActive(true);

        // For example, on reaching level 4 the counter shows 3 until OnLevelTextChange sets it to
        // 4.
        SetScore(GameManager.Instance.GetCurrentLevel() - 1);

        UpdateColor();
    }

    public int GetScore ()
    {
        return score;
    }

    public void SetScore(int newScore)
    {
        score = newScore;
        SetText(score);
    }

    void SetText (int target)
    {
        text.text = "" + target;
    }

    void UpdateColor ()
    {
        foreach (var e in colorParts)
        {
            e.color = ColorManager.Instance.GetTitleColor();
        }
    }

    /// <summary>
    /// Called by an animation event when the level-up animation ends.
    /// </summary>
    void OnLevelUpAnimationEnd ()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by an animation event that swaps in the new level partway through the animation.
    /// </summary>
    void OnLevelTextChange()
    {
        SetScore(GameManager.Instance.GetCurrentLevel());
    }
}
