using System;

namespace Sketch.Sys
{
    /// <summary>
    /// Each member is a separate power of two, so any mix can be combined with bitwise OR; a new
    /// member needs the next free power, 16384.
    /// </summary>
    [Flags]
    public enum UpdateType : long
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

        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        // Their values are assigned here: the tree holds them nowhere. Each set of names of one meaning
        // gets one bit of its own, from 1 << 14 on (the enum is long so that they all fit), apart from
        // every bit above; the callers' other names of the same meaning are named as these members.
        REDRAW = 1L << 14,
        CHANGED = 1L << 15,
        Geometry = 1L << 16,
        UpdateBoundingCube = 1L << 17,
        UpdateNow = 1L << 18,
        UpdatePlanView = 1L << 19,
        Update3D = 1L << 20,
        UT_EXTERIOR = 1L << 21,
        UpdatePropertyList = 1L << 22,
        UpdateMaterialTakeoff = 1L << 23,
        Structure = 1L << 24,
        Selected = 1L << 25,
        All = 1L << 26,
        Room = 1L << 27,
        UPDATE_FRAMING = 1L << 28,
        Visibility = 1L << 29,
        Image = 1L << 30,
        Snaps = 1L << 31,
        Area = 1L << 32,
        ELEMENTS = 1L << 33,
        FACE_SECTIONS = 1L << 34,
        SLOPE = 1L << 35,
        POSITION = 1L << 36,
        WALL = 1L << 37,
        MoveOpening = 1L << 38,
        DestroyedLiteItem = 1L << 39,
        Undo = 1L << 40,
        Init = 1L << 41,
        Locks = 1L << 42,
        Save = 1L << 43,
        Edit = 1L << 44,
        LENGTH_CHANGE = 1L << 45,
        REMOVE_FROM_SAME_LEVEL = 1L << 46,
        CONTENTS = 1L << 47,
        SENDER = 1L << 48,
        SUPD_OTHERS = 1L << 49,
        UPDATETYPE_CODE = 1L << 50,
        UPDATE_FAKE_IT = 1L << 51,
        UPDATE_SINGLE_OBJECT = 1L << 52,
        UPDATE_LABEL = 1L << 53,
        UpdateStencilOnlyIfNeeded = 1L << 54,
        UpdateView = 1L << 55,
        Object = 1L << 56,
        Dependents = 1L << 57,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // WorkspaceController.UpdateAfterPropertyChange drops the running edit op when it is set.
        UPDATE_ABORT_EDIT_OP = 1L << 58,
    }
}
