/// <summary>
/// The family of a DataTrait; CharacterTraitsManager keeps one list of traits per family. None
/// means "no family" for callers that look for one.
/// </summary>
public enum E_TraitType
{
    None,
    Special,
    Skills,
    Fight,
    XP,
    States,
    Diseases,
    Wounds,
    Historic,
    Dehydration,
}
