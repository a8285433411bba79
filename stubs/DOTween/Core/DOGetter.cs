// Stand-ins for DOTween's DOGetter<T> and DOSetter<T>: the delegates through which DOTween.To reads
// the tweened value at the start and writes it on every step.
namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}
