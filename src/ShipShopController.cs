/*
 * Builds one shop row per ship from ShipManager on Start, stacking the rows vertically by offsetY.
 * Show activates the shop and refreshes each row's owned state, while Hide and IsOn use only the
 * object's active flag.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pairs a ship prefab with its id; ShipManager's serialized list is made of these.
/// </summary>
[System.Serializable]
public class ShipShopInfo
{
    public ShipController ship;
    public ShipId id;
}

public class ShipShopController : MonoBehaviour
{
    [SerializeField] float offsetY;
    [SerializeField] ShipShopItemContainer container;
    List<ShipShopItemContainer> items;

    void Start ()
    {
        items = new List<ShipShopItemContainer>();

        List<ShipShopInfo> shipInfo = ShipManager.Instance.GetShips();
        int count = shipInfo.Count;

        for (int i = 0; i < count; i++)
        {
            var itemContainer = Instantiate(container, transform);

            itemContainer.init(shipInfo[i]);

            // Stacks the items top to bottom, centred around half the count, e.g. with 5 ships the
            // rows sit at 2, 1, 0, -1 and -2 times offsetY (Mathf.Round takes 2.5 to 2).
            itemContainer.transform.localPosition =
                new Vector3(0, (Mathf.Round(count * 0.5f) - i) * offsetY, 0);

            items.Add(itemContainer);
        }
    }

    public void Show ()
    {
        gameObject.SetActive(true);

        // Rows are refreshed on every Show because ownership can change between openings, for
        // example after levelling up.
        foreach (var i in items)
        {
            i.UpdateForShow();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public bool IsOn()
    {
        return gameObject.activeSelf;
    }
}
