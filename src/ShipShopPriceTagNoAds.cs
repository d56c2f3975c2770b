/*
 * Empty component that marks the price tag prefab for the no-ads ship.
 */
using UnityEngine;

public class ShipShopPriceTagNoAds : MonoBehaviour
{
    
}
