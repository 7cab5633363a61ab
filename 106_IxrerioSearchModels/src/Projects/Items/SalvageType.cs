/*
 * Kinds of salvage for an item; None is 0 and so the default.
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public enum SalvageType
    {
        None,
        Insured,
        Salvor,
        Abandoned,
        Restored,
        NotRestored
    }
}
