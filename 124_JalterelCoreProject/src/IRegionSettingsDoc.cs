/*
 * Region settings: name, description and notes, created and modified times, a country with a zip
 * range, a default-region flag and get-only sketch options.
 */
using System;
using Sketch.CoreEnumerations;
using Jalterel.Core.Project.Sketch;

namespace Jalterel.Core.Project
{
    public interface IRegionSettingsDoc
    {
        string Name { get; set; }
        string Description { get; set; }
        string Notes { get; set; }
        DateTime Created { get; set; }
        DateTime Modified { get; set; }
        string Country { get; set; }
        string ZipStart { get; set; }
        string ZipEnd { get; set; }
        bool IsDefaultRegion { get; set; }
        ISketchOptionsDoc SketchOptionsDoc { get; }
    }
}
