using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.XV {
    //// this enum requires a certain order as the values relate to the UI controls
    public enum ADDITIONAL_MOLDINGS {
        NONE,
        LESS_THAN_TWENTY_PERCENT,
        TWENTY_TO_FIFTY_PERCENT,
        MORE_THAN_FIFTY_PERCENT,
        AM_COUNT // gives the count of enum type
    }

    public enum AVERAGE_WALL_HEIGHTS {
        /// <summary>
        /// Values run 0 to 2 in this order.
        /// </summary>
        AVERAGE_WALL_HEIGHT_8,
        AVERAGE_WALL_HEIGHT_9,
        AVERAGE_WALL_HEIGHT_10_OR_MORE
    }
}
