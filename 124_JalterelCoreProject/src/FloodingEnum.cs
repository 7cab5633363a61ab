/*
 * A yes-or-no answer in which Unknown is the zero default.
 */
namespace Jalterel.Core.Project
{
    public enum FloodingEnum
    {
        Unknown,
        Yes,
        No,
    }
}
