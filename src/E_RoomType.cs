/// <summary>
/// The kind of a map cell, read from the level file's room codes by LevelData. None and Error make
/// no room; Camp and the values before it are never given entities by the distribution; Random is
/// replaced by a concrete type when an entity lands in it. The numeric value indexes LevelData's
/// rooms lookup, so every value is a small positive index.
/// </summary>
public enum E_RoomType
{
    None,
    Error,
    Camp,
    Beach,
    Meadow,
    Forest,
    Lake,
    Volcano,
    Random,
    Unreachable,
}
