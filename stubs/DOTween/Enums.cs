// Replaces DOTween's Ease and RotateMode enums (the members the game uses) and its TweenCallback delegate.
namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InCubic,
        InQuint,
        OutQuint,
        InExpo,
        InBack,
        OutBack,
        InOutBack
    }

    public enum RotateMode
    {
        // Turns the shortest way to the end angles.
        Fast,
        // Turns through the full difference of the angles, even beyond 360.
        FastBeyond360
    }

    public delegate void TweenCallback();
}
