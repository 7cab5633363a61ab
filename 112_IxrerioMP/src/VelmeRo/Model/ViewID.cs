/*
 * Selects all, the from side or the to side; All, being 0, is the default.
 */
namespace Ixrerio.MP.VelmeRo.Model
{
    public enum ViewID
    {
        All,
        From,
        To
    }
}
