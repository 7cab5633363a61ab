/*
 * Column visibility choice: Default is 0, HideAlways is 1.
 */
namespace Ixrerio.Data.ProjDoc
{
    public enum PTColumnViewType
    {
        Default,
        HideAlways
    }
}
