/*
 * Wraps a sketch's levels and, on construction, flattens every level's room thumbnails into one
 * array in level order.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Sketch
{
    using System.Linq;

    public class LevelsWithSketchGroupings
    {
        private SketchLevel[] Levels;

        public LevelsWithSketchGroupings(SketchLevel[] levels)
        {
            this.Levels = levels;
            this.GroupingThumbnails = this.Levels.SelectMany(level => level.SketchGroupingThumbnails).ToArray();
        }

        public SketchGroupingThumbnail[] GroupingThumbnails { get; }

        public SketchLevel[] AsArray => this.Levels;
    }
}
