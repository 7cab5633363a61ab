/*
 * Objects that can be flagged for replacement: a permission flag, separate marked and user-marked
 * flags, an ID, and inspection draw caches per display.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public interface ICanMarkReplace
    {
        SktID ID { get; }
        bool AllowMarkReplace { get; }
        bool MarkedReplace { get; set; }
        bool UserMarkedReplace { get; set; }
        List<IRenderImageInspectionCache> GetInspectionDrawInfoCache(DisplayParams dp);
    }
}
