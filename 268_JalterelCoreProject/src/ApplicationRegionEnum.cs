/*
 * Regions; Unknown is -1, so an unassigned value means NorthAmerica.
 */
namespace Jalterel.Core.Project
{
    public enum ApplicationRegionEnum
    {
        Unknown = -1,
        NorthAmerica = 0,
        Europe = 1,
        Australia = 2
    }
}
