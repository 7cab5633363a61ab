namespace Ixrerio.Busi {
    /// <summary>
    /// NewProject is 0 and is the default value.
    /// </summary>
    public enum ProjectResult {
        NewProject,
        ExistingProject,
        PartialNameFilterSL
    }
}
