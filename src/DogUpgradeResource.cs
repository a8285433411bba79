/// <summary>
/// Defines a cost that an upgrade can check and spend. MeetRequirement tests the current stock, and
/// TryConsume repeats that test and deducts only when it passes, returning false without spending
/// otherwise. Item costs read the Inventory singleton, and energy costs read DogManager.
/// </summary>
public abstract class ResourceRequirement
{
    public abstract bool MeetRequirement();

    public abstract bool TryConsume();
}

public class ResourceRequirement_Item : ResourceRequirement
{
    private string _itemID;

    private int _neededQuantity;

    public string _ItemId => _itemID;

    public int _NeededQuantity => _neededQuantity;

    public ResourceRequirement_Item(string itemID, int neededQuantity)
    {
        _itemID = itemID;
        _neededQuantity = neededQuantity;
    }

    public override bool MeetRequirement()
    {
        return TPSingleton<Inventory>.Get().GetItemQuantity(_itemID) >= _neededQuantity;
    }

    public override bool TryConsume()
    {
        if (!MeetRequirement())
        {
            return false;
        }
        // The deduction is a negative grant: needing 4 Bones passes -4 to GiveItem.
        CActionEffect.GiveItem(_itemID, -_neededQuantity);
        return true;
    }
}

public class ResourceRequirement_Energy : ResourceRequirement
{
    private float _neededValue;

    public float _NeededValue => _neededValue;

    public ResourceRequirement_Energy(float neededValue)
    {
        _neededValue = neededValue;
    }

    public override bool MeetRequirement()
    {
        return TPSingleton<DogManager>.Get().Energy >= _neededValue;
    }

    public override bool TryConsume()
    {
        if (!MeetRequirement())
        {
            return false;
        }
        // Energy is deducted the same way, so a cost of 20 adds -20.
        CActionEffect.AddToDogEnergy(0f - _neededValue);
        return true;
    }
}
