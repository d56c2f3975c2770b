/// <summary>
/// Five ship ids; Build makes one ship per id, in this order.
/// </summary>
public enum ShipId
{
    ship1, ship2, ship3, ship4, ship5,
}
