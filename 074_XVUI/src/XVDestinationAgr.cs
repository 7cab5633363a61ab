/*
 * Page IDs numbered 0 to 7, in the same order as XVDestinationCmc, so each page has the same
 * number in both.
 */
namespace XV.UI {
    public enum XVDestinationAgr {
        PGID_AGR_PROPERTY,
        PGID_AGR_USE,
        PGID_AGR_STRUCTURE,
        PGID_AGR_STRUCTURAL_OPTIONS,
        PGID_AGR_COMMON_FIXTURES,
        PGID_AGR_ERRORS,
        PGID_AGR_RESULTS,
        PGID_AGR_PARAMS,
    }
}
