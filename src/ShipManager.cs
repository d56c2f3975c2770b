/*
 * Persistent singleton holding the shop's ship list and deciding ownership. ship5 counts as owned
 * once no-ads is bought, and every other ship once the current level reaches its price.
 */
using System.Collections.Generic;
using UnityEngine;
using Vectrosity;

public class ShipManager : MonoBehaviour
{
    public static ShipManager Instance { get; private set; }

    [Header("Ships")]
    [SerializeField] List<ShipShopInfo> ships;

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

    public List<ShipShopInfo> GetShips()
    {
        return ships;
    }

    public bool IsShipBought (ShipId id)
    {
        bool bought = false;

        int currentLevel = GameManager.Instance.GetCurrentLevel();
        int price = PriceIntFromShipId(id);

        if(id == ShipId.ship5)
        {
            bought = GameManager.Instance.BoughtNoAds();
        }
        else
        {
            // For example, at level 30 ship1 (5) and ship2 (25) are owned but ship3 (50) is not.
            bought = currentLevel >= price;
        }

        return bought;
    }

    public int PriceIntFromShipId (ShipId id)
    {
        return ShipIdsAndPrices.PriceIntFromShipId(id);
    }

    public ShipController GetShipFromId (ShipId id)
    {
        var ssi = ships.Find(x => x.id == id);
        // An unknown id falls back to the first listed ship, so the list must be non-empty.
        return ssi != null ? ssi.ship : ships[0].ship;
    }
}
