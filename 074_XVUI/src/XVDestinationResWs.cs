/*
 * Page IDs that continue after XVDestinationResInt, so the two ranges never overlap as ints.
 */
namespace XV.UI
{
    public enum XVDestinationResWs
    {
        /// <summary>
        /// Starts at 12, so ERRORS is 13 and PARAMS is 19.
        /// </summary>
        PGID_RES_WS_WORKSHEET = XVDestinationResInt.PGID_RES_INT_COUNT,
        PGID_RES_WS_ERRORS,
        PGID_RES_WS_RESULTS,
        PGID_RES_WS_EXTERIOR_FTR,
        PGID_RES_WS_INTERIOR_FTR,
        PGID_RES_WS_ADDITIONAL_FTR,
        PGID_RES_WS_ROOM_FINISHES,
		PGID_RES_WS_PARAMS,
    }
}
