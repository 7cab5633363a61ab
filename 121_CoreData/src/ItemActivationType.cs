namespace Core.Data
{
    /// <summary>
    /// Add is the default zero value.
    /// </summary>
    public enum ItemActivationType
    {
        Add,
        Replace,
        AddNoCheck
    }
}
