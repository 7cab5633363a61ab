/*
 * Location is either Residential, the zero default, or Commercial.
 */
namespace Jalterel.Core.Project
{
    public enum LANNERALocationType
    {
        Residential,
        Commercial,
    }
}
