/*
 * Page IDs numbered 0 to 3, in the same order as XVDestinationCndAB.
 */
namespace XV.UI {
    public enum XVDestinationMH {
        PGID_MH_WORKSHEET,
        PGID_MH_ERRORS,
        PGID_MH_RESULTS,
        PGID_MH_PARAMS,
    }
}
