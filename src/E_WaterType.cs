/// <summary>
/// The kinds of water the camp stores. PotableWater and NonPotableWater index WaterSupplies'
/// supplies array (and the saved water quantities), in that order. Clean names the water a
/// character can drink: the potable water. Error is what an unknown water id parses to.
/// </summary>
public enum E_WaterType
{
    PotableWater = 0,
    NonPotableWater = 1,
    Clean = PotableWater,
    Error = -1
}
