/*
 * Holds a paper orientation and which orientations to load, defaulting to loading all.
 */
using System;


namespace Jalterel.Core.Project.Report {
    public class OrientationData {
        public PaperOrientation Orientation { get; set; }

        public OrientationToLoad OrientationToLoad { get; set; } = OrientationToLoad.All;

        public const Char SEPARATOR = '|';
    }
}
