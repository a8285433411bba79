// Stand-in for DOTween's TweenCallback: the delegate of tween callbacks (OnComplete,
// InsertCallback, AppendCallback).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
