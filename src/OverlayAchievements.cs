/*
 * Overlay button that recolours its Image from ColorManager each time it is enabled and opens the
 * achievements view when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayAchievements : MonoBehaviour {

    Image background;

    void Awake()
    {
        background = GetComponent<Image>();
    }

    void OnEnable()
    {
        background.color = ColorManager.Instance.GetButtonBackgroundColor();
    }

    public void OnClick ()
    {
        AchievementsManager.Instance.ShowAchievements();
    }
}
