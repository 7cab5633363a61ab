/*
 * Maps coverage kinds to fixed numeric ids that are explicit and not contiguous.
 */
namespace Shared.Project {
    public enum CoverageId {
        Building = 1,
        DetachedGarage = 4,
        PersonalProperty = 5,
        ICC = 7
    }
}
