namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Contractor is the zero value and the default.
    /// </summary>
    public enum WorkPerformType
    {
        /// <summary>
        /// contractor performed work
        /// </summary>
        Contractor,

        /// <summary>
        /// subcontractor performed work
        /// </summary>
        SubContractor,

        /// <summary>
        /// homeowner performed work
        /// </summary>
        Homeowner
    }
}
