/*
 * Page IDs numbered 0 to 3, in the same order as XVDestinationMH.
 */
namespace XV.UI {
    public enum XVDestinationCndAB {
        PGID_CND_AB_WORKSHEET,
        PGID_CND_AB_ERRORS,
        PGID_CND_AB_RESULTS,
        PGID_CND_AB_PARAMS,
    }
}
