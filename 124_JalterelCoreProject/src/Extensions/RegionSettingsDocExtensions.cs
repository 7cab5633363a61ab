/*
 * Copies one region settings document onto another. The scalar fields are assigned one by one. The
 * nested sketch options document is then copied through its own CopyTo extension, so the
 * destination keeps its own nested object instead of taking the source's reference.
 */
using System;

using Jalterel.Core.Project.Extensions.Sketch;

namespace Jalterel.Core.Project.Extensions
{
    public static class RegionSettingsDocExtensions
    {
        /// <summary>
        /// Copies source data to the destination.
        /// </summary>
        public static void CopyTo(this IRegionSettingsDoc source, IRegionSettingsDoc dest)
        {
            dest.Name = source.Name;
            dest.Description = source.Description;
            dest.Notes = source.Notes;
            dest.Created = source.Created;
            dest.Modified = source.Modified;
            dest.Country = source.Country;
            dest.ZipStart = source.ZipStart;
            dest.ZipEnd = source.ZipEnd;
            dest.IsDefaultRegion = source.IsDefaultRegion;
            source.SketchOptionsDoc.CopyTo(dest.SketchOptionsDoc);
        }
    }
}
