using Core.Sys;

namespace Core.Data
{
    /// <summary>
    /// Interface for IAddressItems that are mergable. For example, Contact addresses and ordering templates.
    /// </summary>
    public interface IMultiAddressItem : IAddressItem
    {
        /// <summary>
        /// These members are read-only, and each merged address carries a type.
        /// </summary>
        string AddressType { get; }

        string DisplayAddressType { get; }

        string SameAsAddressType { get; }

        /// <summary>
        /// Only used in ordering templates, will be null for other classes
        /// </summary>
        string AddressDisplayText { get; }

        /// <summary>
        /// Marks the primary address among the merged addresses.
        /// </summary>
        bool IsPrimary { get; }
    }
}
