/*
 * Restore button that switches its own object off whenever it is enabled; a click calls
 * InappManager's Restore.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayRestore : MonoBehaviour
{
    Image background;

    void Awake()
    {
        background = GetComponent<Image>();
    }

    void OnEnable()
    {
        gameObject.SetActive(false);
    }

    public void OnClick()
    {
        InappManager.Instance.Restore();
    }
}
