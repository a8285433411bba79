/// <summary>
/// The state of one hunting trap: Empty (no trap placed), Waiting (placed, nothing caught yet), and
/// what the player finds when collecting it: Food, Stolen, Reusable or Destroyed.
/// </summary>
public enum E_HuntingTrapState
{
    Empty,
    Waiting,
    Food,
    Stolen,
    Reusable,
    Destroyed
}
