/*
 * Names the application kinds; Generic is zero, the default value.
 */
namespace Jalterel.Core.Project
{
    public enum ApplicationType
    {
        Generic = 0,
        /// <summary>
        /// Remodeler has no explicit value, so it is 1.
        /// </summary>
        Remodeler
    }
}
