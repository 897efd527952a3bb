// Stand-in for DOTween (DG.Tweening): the eases the game sets.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InCubic,
        OutCubic,
        OutQuint,
        InExpo,
        OutExpo,
        InCirc,
        InBack,
        OutBack,
        InOutBounce,
    }
}
