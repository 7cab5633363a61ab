/*
 * Finds the level floor elevation closest to a height, within a tolerance, and reports the signed
 * offset that would move the height onto it.
 */
namespace Sketch.Busi
{
    using Core = Sketch.Sys.SysCore;
    using Math = System.Math;
    using System.Linq;
    using System;

    using Sketch.Interface;
    using Sketch.Sys;
    using Sketch.Data.Res;

    /// <summary>
    /// An object that knows how to snap a height to a level.
    /// Look for the snapped value and return it.
    /// </summary>
    public class LevelHeightSnapping
    {
        public Levels AllLevels;

        public LevelHeightSnapping(Levels levels)
        {
            AllLevels = levels;
        }

        public bool SnapToLevelHeight(double currentZ, out double correctionZ, double snapEpsilon)
        {

            int count = AllLevels.Count();

            // minEps starts at the tolerance and shrinks to each closer difference, so the loop
            // keeps the nearest level. A zero tolerance or an empty level list never snaps.
            double minEps = snapEpsilon;
            double curZ = currentZ;

            bool found = false;
            for (int i = 0; i < count; i++)
            {
                double height = AllLevels[i].FloorElev;
                double diff = height - curZ;
                // Example: currentZ 10, snapEpsilon 0.5, floors 9 and 10.3. The diffs are -1 and
                // 0.3, so the correction is 0.3. The comparison is strict, so a floor exactly 0.5
                // away is not taken.
                if (Math.Abs(diff) < Math.Abs(minEps))
                {
                    minEps = diff;
                    found = true;
                }
            }
            if (found)
            {
                correctionZ = minEps;
                return true;
            }
            correctionZ = 0;
            return false;
        }
    }
}
