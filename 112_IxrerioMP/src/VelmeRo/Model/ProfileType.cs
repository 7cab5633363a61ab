/*
 * Distinguishes Formatted profiles from all others; Formatted is 0, Other is 1.
 */
namespace Ixrerio.MP.VelmeRo.Model
{
    public enum ProfileType
    {
        Formatted,
        Other
    }
}
