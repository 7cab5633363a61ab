namespace Jalterel.Core.Pricelist
{
    /// <summary>
    /// Defines a juridiction.  Ex: The state of New York county of Onondaga.
    /// </summary>
    public interface IJurisdictionDoc
    {
        /// <summary>
        /// Gets the name of the jurisdiction.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Indicates if this is the primary jurisdiction.  This flagshould not be set 
        /// manually since the jurisdictions cannot be reordered in the UI.
        /// </summary>
        bool IsPrimary { get; }
    }
}
