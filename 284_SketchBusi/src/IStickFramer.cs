/*
 * Stick-built roof framer. Each rafter kind, the collar ties and the subfascia are requested per
 * level into a caller-supplied collection, and generated items can be removed per level. Execute
 * runs with a created version.
 */
using System.Collections.Generic;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
    public interface IStickFramer : IFramer, IAlgorithm
    {
        void GetCommonRafterFramingItems(Level level, FramingItems framingItems);
        void GetJackRafterFramingItems(Level level, FramingItems framingItems);
        void GetRidgeRafterFramingItems(Level level, FramingItems framingItems);
        void GetHipValleyRafterFramingItems(Level level, FramingItems framingItems);
        void GetCollarTieFramingItems(Level level, FramingItems framingItems);
        void GetSubfasciaFramingItems(Level level, FramingItems framingItems);
        void RemovedGeneratedItems(Level level);
        /// <summary>
        /// The two Execute overloads differ only in their roof source: a roof collection here, and
        /// a list of wire frames in the next one.
        /// </summary>
        void Execute(Level level, int createdVersion, bool generateItems, Roof2s roofs);
        void Execute(Level level, int createdVersion, bool generateItems, List<RoofWireFrame2> rwFrameList);
    }
}
