namespace Ixrerio.Busi {
    /// <summary>
    /// NewProject is 0 and is the default value.
    /// </summary>
    public enum ProjectResult {
        NewProject,
        ExistingProject,
        PartialNameFilterSL,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Undefined,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        QUIET,
    }
}
