/*
 * One shop row. init spawns a preview of the ship and the matching price tag, UpdateForShow makes
 * the preview look owned or locked, and OnClick either starts the no-ads purchase for ship5 or
 * selects an owned ship. init needs the Ship and Price children that Awake finds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class ShipShopItemContainer : MonoBehaviour
{
    public ShipShopPriceTagLevel priceTagLevel;
    public ShipShopPriceTagNoAds priceTageNoAds;

    Transform shipContainer;
    Transform priceContainer;

    ShipController ship;
    ShipId shipId;

    void Awake()
    {
        shipContainer = transform.FindChild("Ship");
        priceContainer = transform.FindChild("Price");
    }

    public void init (ShipShopInfo ssi)
    {
        shipId = ssi.id;

        ship = Instantiate(ssi.ship, shipContainer, false);

        // ship5 is bought through no-ads, so it gets the no-ads tag instead of a level price.
        if (ssi.id != ShipId.ship5)
        {
            var priceTag = Instantiate(priceTagLevel, priceContainer, false);
            priceTag.SetPrice(ShipManager.Instance.PriceIntFromShipId(ssi.id));
        }
        else
        {
            Instantiate(priceTageNoAds, priceContainer, false);
        }
    }

    public void UpdateForShow ()
    {
        bool bought = ShipManager.Instance.IsShipBought(shipId);

        var renderers = ship.GetComponentsInChildren<SpriteRenderer>();
        foreach (var i in renderers)
        {
            if (i.name.Contains("Window"))
            {
                i.enabled = bought;
            }
        }

        var particles = ship.GetComponentsInChildren<ParticleSystem>();
        foreach (var i in particles)
        {
            // Locked ships pause their glow and particle systems, including children. Owned ones
            // resume only if not already playing, so a running effect is not restarted.
            if (i.name.Contains("Glow") || i.name.Contains("Particle"))
            {
                if (!bought)
                {
                    i.Pause(true);
                }
                else if(!i.isPlaying)
                {
                    i.Play(true);
                }
            }
        }

        ship.UpdateColor();

        // The price tag shows only while the ship is locked.
        priceContainer.gameObject.SetActive(!bought);
    }

    public void OnClick()
    {
        bool bought = ShipManager.Instance.IsShipBought(shipId);

        // Clicking a locked ship other than ship5 does nothing.
        if (!bought &&  shipId == ShipId.ship5)
        {
            InappManager.Instance.BuyNoAds();
        }
        else if(bought)
        {
            GameManager.Instance.SetCurrentShipId(shipId);
            Analytics.CustomEvent("ship_pick", new Dictionary<string, object>
            {
                { "id", shipId.ToString() }
            });
        }
    }
}
