/*
 * Grouping orders for lists: alphabetical, by trade, by division or by Cat.
 */
namespace Jalterel.Core.Project
{
    public enum GroupBy
    {
        Alphabetical,
        Trade,
        Division,
        Cat
    }
}
