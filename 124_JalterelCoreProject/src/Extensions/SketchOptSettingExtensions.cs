/*
 * Copies a sketch option setting's name and document index onto another setting.
 */
using Jalterel.Core.Project.Extensions.Sketch;

namespace Jalterel.Core.Project.Extensions
{
    public static class SketchOptSettingExtensions
    {
        public static void CopyTo(this ISketchOptSetting source, ISketchOptSetting dest)
        {
            dest.Name = source.Name;
            dest.DocIndex = source.DocIndex;
        }
    }
}
