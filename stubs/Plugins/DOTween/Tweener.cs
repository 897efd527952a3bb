// Stand-in for DOTween (DG.Tweening): a tween that moves one value.
namespace DG.Tweening
{
    public abstract class Tweener : Tween
    {
    }
}
