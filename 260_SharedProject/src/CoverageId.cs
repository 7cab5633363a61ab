// ReSharper disable InconsistentNaming

namespace Shared.Project
{
    /// <summary>
    /// Values are set explicitly and are not contiguous, so reordering members does not change
    /// them.
    /// </summary>
    public enum CoverageId
    {
        Building = 1,
        DetachedGarage = 4,
        PersonalProperty = 5,
        ICC = 7
    }
}
