/*
 * Grouping order choices; Alphabetical is zero and so is the default.
 */
namespace Jalterel.Core.Project
{
    public enum GroupBy
    {
        Alphabetical,
        Trade,
        Division,
        Cat,
    }
}
