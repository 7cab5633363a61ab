namespace Ixrerio.Interface.ITables
{
    /// <summary>
    /// Interface for implementations that need to perform operations when adding, updating, or deleting a PriceListFilter 
    /// from a user or profile database. For example checking for new updates after a PLFilter has been added
    /// from a template database.
    /// </summary>
    public interface IPriceListFilterExtensions
    {
        void OnAfterAdd(string plFilterCode);
        /// <summary>
        /// Both codes are passed so a renamed filter can be traced.
        /// </summary>
        void OnAfterUpdate(string newCode, string oldCode);
        void OnAfterDelete(string plFilterCode);
        void AddExclusion(string plFilterCode);
        void RemoveExclusion(string plFilterCode);
    }
}
