namespace Core.Data
{
    /// <summary>
    /// Add is the default zero value.
    /// </summary>
    public enum ItemActivationType
    {
        Add,
        Replace,
        AddNoCheck,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        CurrentAction,
    }
}
