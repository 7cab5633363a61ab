/*
 * Application kinds; an unassigned value defaults to Generic.
 */
namespace Jalterel.Core.Project
{
    public enum ApplicationType
    {
        Generic,
        Remodeler
    }
}
