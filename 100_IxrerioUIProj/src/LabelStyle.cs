/*
 * Three label casing modes; default(LabelStyle) is AllCaps, since AllCaps is 0.
 */
namespace Ixrerio.UI.Proj
{
    public enum LabelStyle
    {
        AllCaps = 0,
        AllLowercase = 1,
        None = 2,
    }
}
