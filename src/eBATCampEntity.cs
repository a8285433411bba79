/// <summary>
/// Camp entity ids, as Logic.GetCampEntity takes them.
/// </summary>
public static class eBATCampEntity
{
    public const string Pens = Constants.__ENTITY_CAMP_PENS;
}
