/// <summary>
/// The pose of a character's visual; the value indexes CharacterEntity.PosesGOs. Error is never
/// applied.
/// </summary>
public enum E_CharacterPose
{
    Error = -1,
    Standing = 0,
}
