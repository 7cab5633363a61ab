/*
 * Page IDs numbered from 0; the last member is a count, not a page.
 */
namespace XV.UI {
    public enum XVDestinationResInt {
        PGID_RES_INT_OWNER = 0,
        PGID_RES_INT_FOUNDATION,
        PGID_RES_INT_EXTERIOR,
        PGID_RES_INT_INTERIOR,
        PGID_RES_INT_SYSTEMS,
        PGID_RES_INT_ERRORS,
        PGID_RES_INT_RESULTS,
        PGID_RES_INT_EXTERIOR_FTR,
        PGID_RES_INT_INTERIOR_FTR,
        PGID_RES_INT_ADDITIONAL_FTR,
        PGID_RES_INT_ROOM_FINISHES,
        PGID_RES_INT_PARAMS,
        /// <summary>
        /// Equals 12, the number of members above it, and XVDestinationResWs starts its numbering
        /// here.
        /// </summary>
        PGID_RES_INT_COUNT,
    }

}
