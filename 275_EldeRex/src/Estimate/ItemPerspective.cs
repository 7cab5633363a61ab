/*
 * Item perspectives, with NavigationNone first so that it is the default value.
 */
namespace EldeRex.Estimate
{
    public enum ItemPerspective
    {
        NavigationNone,
		Main,
		EditItem,
        EditBulkItems,
        Empty,
    }
}
