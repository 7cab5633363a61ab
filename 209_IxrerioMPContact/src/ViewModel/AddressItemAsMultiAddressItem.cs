using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Core.Data;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.Contact.ViewModel
{
    /// <summary>
    /// Wraps an AddressDoc doc.
    /// </summary>
    public class AddressItemAsMultiAddressItem : AddressItem, IMultiAddressItem
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressItemAsMultiAddressItem"/> class.
        /// </summary>
        public AddressItemAsMultiAddressItem([NotNull] AddressDoc singleAddress,
            [NotNull] string displayAddressType,
            [NotNull] Dictionary<CountryType, string> countryToNameMap,
            [NotNull] Dictionary<CountryType, ObservableCollection<StateInfo>> countryToStatesMap, 
            bool requireCompleteAddress)
            :base (singleAddress, displayAddressType, countryToNameMap, countryToStatesMap, requireCompleteAddress)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressItemAsMultiAddressItem"/> class.
        /// </summary>
        public AddressItemAsMultiAddressItem([NotNull] AddressDoc singleAddress,
            [NotNull] string displayAddressType,
            [NotNull] Dictionary<CountryType, string> countryToNameMap,
            [NotNull] Dictionary<CountryType, ObservableCollection<StateInfo>> countryToStatesMap)
            : this(singleAddress, displayAddressType, countryToNameMap, countryToStatesMap, false)
        {
        }

        #endregion // Constructor

        #region IMultiAddressItem

        /// <summary>
        /// Represents the address that this address is the same as.
        /// </summary>
        public string SameAsAddressType
        {
            get { return _address.SameAsType; }
            // Only code in this assembly can link an address to another; bindings read the change
            // through both notices below.
            internal set
            {
                _address.SameAsType = value;
                OnChange("SameAsAddressType");
                
                // Changing the SameAsAddressType also refreshes the Use Same As option
                OnChange("UseSameAsAddress");
            }
        }

        /// <summary>
        /// Indicates if the address is a primary or secondary address for this type of address.
        /// </summary>
        public bool IsPrimary
        {
            get { return _address.Primary; }
            set
            {
                // Written and announced without an equality check, so every assignment raises
                // IsPrimary.
                _address.Primary = value;
                OnChange("IsPrimary");
            }
        }
        #endregion
    }
}
