using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Each member is a separate power of two, so any mix can be combined with bitwise OR; a new
    /// member needs the next free power, 16384.
    /// </summary>
    [Flags]
    public enum UpdateType
    {
        NONE = 0,
        GROUPING = 1,
        ALGORITHM = 2,
        SURFACES = 4,
        COALESCE_WALLS = 8,
        ALL_LEVELS_SURFACES = 16,
        FLOORING = 32,
        CLEANUP = 64,
        LEVEL_NAME = 128,
        EDIT_HNDL = 256,
        /// <summary>
        /// The values from here up must stay equal to the matching House values, because flags are
        /// passed between them by number.
        /// </summary>
        MEASUREMENTS = 512,  // match Activities.UpdateType in House
        CUSTOM_CEILING = 1024, // match Activities.UpdateType in House
        CUSTOM_ROOF = 2048, // match Activities.UpdateType in House
        WALL_OBJECTS = 4096, // match Activities.UpdateType in House
        UNKNOWN_ROOF_LINE_TYPES = 8192,
    }
}
