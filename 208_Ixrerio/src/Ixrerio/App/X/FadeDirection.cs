/*
 * Two opacity animation directions used when dimming or undimming a window border.
 */
namespace Ixrerio.App.X
{
    public enum FadeDirection
    {
        FadeIn = 0,
        FadeOut = 1,
    }
}
