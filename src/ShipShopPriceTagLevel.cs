/*
 * Price label for level-locked ships; it moves its renderers to the UI sorting layer and shows the
 * given number as text.
 */
using UnityEngine;

public class ShipShopPriceTagLevel : MonoBehaviour
{
    TextMesh textMesh;

    void Awake()
    {
        textMesh = GetComponentInChildren<TextMesh>();

        Renderer[] list = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in list)
        {
            r.sortingLayerName = "UI";
        }
    }

    public void SetPrice (int price)
    {
        textMesh.text = "" + price;
    }
}
