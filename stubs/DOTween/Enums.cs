// Stand-ins for DOTween's enums Ease, LoopType and PathType, with the values the game names. Ease
// also has Unset, the value of an Ease field left blank, which means DOTween's default ease
// (OutQuad). The curves themselves are in EaseCurves.
namespace DG.Tweening
{
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InSine = 2,
        InOutSine = 3,
        OutQuad = 4,
        InOutQuad = 5,
        OutQuint = 6,
        InCirc = 7,
        OutBack = 8
    }

    /// <summary>How a tween with several loops plays them.</summary>
    public enum LoopType
    {
        /// <summary>Every other loop plays backward, from the end value to the start value.</summary>
        Yoyo
    }

    /// <summary>The kind of curve a path tween follows through its waypoints.</summary>
    public enum PathType
    {
        /// <summary>A smooth curve that passes through every waypoint.</summary>
        CatmullRom
    }
}
