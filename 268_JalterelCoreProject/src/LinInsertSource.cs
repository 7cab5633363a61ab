/*
 * How a line item insert was sourced; Standard is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum LinInsertSource
    {
        Standard,
        Reprice,
        Modify,
        Copy,
        Replace
    }
}
