namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Contact base/derived type. The derived type can only be Contact or
    /// Estimator. 
    /// </summary>
    public enum ContactBaseTypeEnum
    {
        /// <summary>
        /// Zero is the default for an unset value, so it never means a real contact.
        /// </summary>
        Unknown = 0,
        Contact,
        Estimator
    }
}
