/*
 * Two button kinds with fixed values: Default is 0, Toggle is 1.
 */
namespace Ixrerio.UI.Proj
{
    public enum ButtonType
    {
        Default = 0,
        Toggle = 1,
    }
}
