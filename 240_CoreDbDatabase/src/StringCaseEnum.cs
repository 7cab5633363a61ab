namespace Core.Db.Database
{
    /// <summary>
    /// Defines the case problem for the column. Necessary for comparisons.
    /// </summary>
    public enum StringCaseEnum
    {
        /// <summary>
        /// Unknown means the stored case has not been determined, so comparisons cannot rely on it.
        /// </summary>
        Unknown, Fixed, Upper
    }
}
