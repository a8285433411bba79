/// <summary>
/// How a display element appears or disappears (TweenHelper.GetTweenForType): not animated, faded
/// or scaled. Error marks an element whose animation could not be set.
/// </summary>
public enum TweenType
{
    None,
    Fade,
    Scale,
    Error
}
