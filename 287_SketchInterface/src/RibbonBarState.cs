/*
 * Two ribbon bar display states, expanded or condensed, with fixed integer values.
 */
namespace Sketch.Interface
{
    public enum RibbonBarState
    {
        Expanded = 0,
        Condensed = 1,
    }
}
