/*
 * The current version number of the project defaults document format.
 */
namespace Jalterel.Core.Project.Extensions.ProjectDefaultsDoc
{
    public static class ProjectDefaultsDocConstants
    {
        public const int CURRENT_VERSION = 2;
    }
}
