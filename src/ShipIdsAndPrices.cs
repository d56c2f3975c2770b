/*
 * Static table of ship prices, which ShipManager compares against the player's level. ship5, and
 * any id missing from the table, get int.MaxValue.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipIdsAndPrices : MonoBehaviour
{
    static readonly Dictionary<ShipId, int> priceDic = new Dictionary<ShipId, int>
    {
        { ShipId.ship1, 5 },
        { ShipId.ship2, 25 },
        { ShipId.ship3, 50 },
        { ShipId.ship4, 75 },
        { ShipId.ship5, int.MaxValue },
    };

    public static int PriceIntFromShipId (ShipId id)
    {
        int price = int.MaxValue;

        if (priceDic.ContainsKey(id))
        {
            price = priceDic[id];
        }

        return price;
    }
}
