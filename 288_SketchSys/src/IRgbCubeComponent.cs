/*
 * Contract for one component of a color cube split into octants. Colors are added with a running
 * total down to a stop depth. They are read back as colors, octant counts, indexed children,
 * concentrations over a threshold, axis bounds, or the octant holding a Lab color.
 */
using System.Collections.Generic;

namespace Sketch.Sys
{
    public interface IRgbCubeComponent
    {
        void AddColor(ref float cc1, ref float cc2, ref float cc3, ref int totalCount, int stopDepth);
        HashSet<FloatColor> GetColors();
        List<IRgbCubeComponent> GetConcentrations(int concentrationCountThreshold);
        List<double> GetOctantCounts();
        IRgbCubeComponent GetComponentAt(int index);
        IRgbCubeComponent LookupOctantContainingColor(ref float labL, ref float labA, ref float labB);

        string OctantId { get; }
        double XMin { get; }
        double XMax { get; }
        double YMin { get; }
        double YMax { get; }
        double ZMin { get; }
        double ZMax { get; }
    }
}
