/*
 * Page IDs numbered 0 to 7, matching XVDestinationAgr member for member.
 */
namespace XV.UI {
    public enum XVDestinationCmc {
        PGID_CMC_PROPERTY,
        PGID_CMC_USE,
        PGID_CMC_STRUCTURE,
        PGID_CMC_STRUCTURAL_OPTIONS,
        PGID_CMC_COMMON_FIXTURES,
        PGID_CMC_ERRORS,
        PGID_CMC_RESULTS,
        PGID_CMC_PARAMS,
    }

}
