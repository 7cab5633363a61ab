/*
 * Three editions plus Unknown, which at zero is the default value.
 */
namespace Jalterel.Core.Project
{
    public enum EditionEnum
    {
        Unknown = 0,
        Edition79 = 1,
        Edition82 = 2,
        Edition83 = 3
    }
}
