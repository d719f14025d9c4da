/// <summary>
/// Tile kinds; none is 0 and is therefore the default for an unset field.
/// </summary>
public enum TileType
{
    none,
    path,
    decoration,
    point,
    changespeedmark,
    Flag,
    Destination,
}
