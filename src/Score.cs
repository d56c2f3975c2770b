/*
 * Floating score label. StartAnimation places it at the ship with a direction-mirrored offset and
 * runs a DOTween sequence that reveals, moves and scales it, and Update destroys it once the text
 * drops out of view.
 */
using UnityEngine;
using DG.Tweening;

[System.Serializable]
public class ScoreDef
{
    public float   endScale;
    public float   duration;
    public Vector3 startOffset;
    public Vector3 movement;
    public float   delay;
}

public class Score : MonoBehaviour
{
    public enum ScoreType
    {
        single, doubleFirst, doubleSecond,
    }

    public ScoreDef singleDef;
    public ScoreDef double1Def;
    public ScoreDef double2Def;

    Sequence animSeq;
    TextMesh text;
    
    /// <summary>
    /// Puts every renderer, including the text, on the Score sorting layer.
    /// </summary>
    public void Awake()
    {
        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in list)
        {
            r.sortingLayerName = "Score";
        }
    }

    public void StartAnimation(int score, Vector3 shipPos, Game.Direction dir, ScoreType type)
    {
        gameObject.SetActive(false);

        var def = DefForScoreType(type);

        text = GetComponentInChildren<TextMesh>();
        text.text = "" + score;

        // Definitions are authored for Left; any other direction negates the x of both the offset
        // and the movement.
        var offset = dir == Game.Direction.Left ? def.startOffset : FlipX(def.startOffset);
        var move = dir == Game.Direction.Left ? def.movement : FlipX(def.movement);

        transform.position = shipPos + offset;
        animSeq = DOTween.Sequence();

        // Show fires at the delay, so the label stays inactive until then, and the scaling is
        // inserted at that same delay.
        animSeq.InsertCallback(def.delay, Show);
        animSeq.Append(transform.DOBlendableMoveBy(move, def.duration).SetEase(Ease.InSine));
        animSeq.Insert(def.delay, transform.DOBlendableScaleBy(new Vector3(def.endScale, def.endScale, def.endScale), def.duration).SetEase(Ease.OutSine));
    }

    public void Update()
    {
        // Text is set only in StartAnimation, which must run before the first Update. A viewport y
        // below 0 means the top of the text is under the camera's bottom edge.
        if (Camera.main.WorldToViewportPoint(text.GetComponent<Renderer>().bounds.max).y < 0f)
        {
            if (animSeq != null && animSeq.IsPlaying())
            {
                animSeq.Kill();
            }
            Destroy(gameObject);
        }
    }

    ScoreDef DefForScoreType (ScoreType t)
    {
        switch (t)
        {
            case ScoreType.doubleFirst: return double1Def;
            case ScoreType.doubleSecond: return double2Def;
            default: return singleDef;
        }
    }

    Vector3 FlipX (Vector3 v)
    {
        return new Vector3(-v.x, v.y, v.z);
    }

    void Show ()
    {
        gameObject.SetActive(true);
    }
}
