/*
 * Contract for a region's settings: descriptive text, creation and change timestamps, a country
 * with a start and end zip code, a default-region flag, and read-only access to its sketch options
 * document.
 */
using System;
using Jalterel.Core.Project.Sketch;

namespace Ixrerio.Data
{
    public interface IRegionSettings {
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
