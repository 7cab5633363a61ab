namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using System.Linq;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Address Document Extensions
    /// </summary>
    public static class AddressesDocExtensions
    {
        /// <summary>
        /// Gets the primary address marked by the underlying <see cref="IAddressDoc.Primary"/> property.  If not
        /// set, the property address is marked primary and returned; otherwise the first address is marked primary
        /// and returned.
        /// </summary>
        /// <param name="doc">The Addresses.</param>
        /// <param name="primary">The primary address, if one is found.</param>
        /// <returns>true if an address is returned, otherwise false</returns>
        public static bool GetPrimary(this IAddressesDoc doc, out IAddressDoc primary)
        {
            // This method changes the document. When no address is primary, it sets the Primary
            // flag on the property address or, failing that, on the first address.
            primary = doc.Items.FirstOrDefault(a => a.Primary);
            if (primary == null)
            {
                doc.Get(AddressDocConstants.PropertyType, out primary);
                if (primary != null)
                {
                    primary.Primary = true;
                    return true;
                }

                // There is no property address, so the first item is made primary. The result is
                // false only when the collection is empty.
                doc.CheckPrimary();
                primary = doc.Items.FirstOrDefault(a => a.Primary);
            }

            return primary != null;
        }

        /// <summary>
        /// Gets the address marked as the type.
        /// </summary>
        /// <param name="doc">The Addresses.</param>
        /// <param name="type">The type of address to retrieve (Home, Property, Business, Catastrophe)</param>
        /// <param name="address">the address if found, otherwise null</param>
        /// <returns>true if an address is returned, otherwise false</returns>
        public static bool Get(this IAddressesDoc doc, string type, out IAddressDoc address)
        {
            // The type match ignores case. When more than one address has the type, the first one
            // wins.
            address = doc.Items.FirstOrDefault(a => String.CompareOrdinal(a.Type.ToUpper(), type.ToUpper()) == 0);
            return address != null;
        }

        /// <summary>
        /// Returns the first address in the document.  This method does not set the primary flag if it is not set.
        /// </summary>
        /// <param name="doc">The Addresses.</param>
        /// <param name="address">The first address, if one exists.</param>
        /// <returns>true if an address is returned, otherwise false</returns>
        public static bool GetFirst(this IAddressesDoc doc, out IAddressDoc address)
        {
            address = doc.Items.FirstOrDefault();
            return address != null;
        }

        /// <summary>
        /// Adds an IAddressDoc object to the document.  Removes any Address of the same AddressType.
        /// If the address passed in is marked as primary true, that address is inserted at position 0 and
        /// all other addresses are marked as primary false.  If not, the address is added to the Addresses
        /// collection 
        /// </summary>
        /// <param name="doc">The Addresses.</param>
        /// <param name="address">The address to add.</param>
        /// <returns>bool indicating if the address was added</returns>
        public static bool Add(this IAddressesDoc doc, IAddressDoc address)
        {
            // A new primary address clears the flag on every existing address first, so only one
            // primary address remains.
            if (address.Primary)
            {
                foreach (var addr in doc.Items)
                {
                    addr.Primary = false;
                }
            }

            // The list is copied with ToList so that items can be removed while the loop runs. All
            // addresses of the same type are replaced, whatever their case.
            foreach (var adr in doc.Items.Where(x => x.Type.ToUpper() == address.Type.ToUpper()).ToList())
            {
                doc.Items.Remove(adr);
            }

            if (address.Primary)
            {
                doc.Items.Insert(0, address);
            }
            else
            {
                doc.Items.Add(address);
            }

            // If the new address was not primary and no other address is primary either, the
            // first one is promoted. Only one primary address remains.
            if (!doc.Items.Any(a => a.Primary))
            {
                doc.CheckPrimary();
            }

            return true;
        }

        /// <summary>
        /// Makes sure the first address in the list is marked primary.
        /// </summary>
        /// <param name="doc">The Addresses.</param>
        public static void CheckPrimary(this IAddressesDoc doc)
        {
            var first = doc.Items.FirstOrDefault();
            if (first != null)
            {
                if (!first.Primary)
                {
                    first.Primary = true;
                }
            }
        }

        /// <summary>
        /// Copies the Source addresses to the Destination addresses.
        /// </summary>
        /// <param name="source">The source Addresses.</param>
        /// <param name="dest">The Destination Addresses.</param>
        public static void CopyTo(this IAddressesDoc source, IAddressesDoc dest)
        {
            // The destination is cleared first, so the result is an exact copy of the source list.
            // Each address is a new item from the destination's CreateItem, so no items are shared
            // between the two collections.
            dest.Items.Clear();
            foreach (IAddressDoc sourceAddress in source.Items)
            {
                IAddressDoc destAddress = dest.CreateItem();
                AddressDocExtensions.CopyTo(sourceAddress, destAddress);
                dest.Items.Add(destAddress);
            }
        }

        /// <summary>
        /// Remove empty addresses
        /// </summary>
        /// <param name="doc">The Addresses.</param>
        public static void RemoveEmptyAddresses(this IAddressesDoc doc)
        {
            var emailAddrs = doc.Items;
            for (int i = 0; i < emailAddrs.Count; i++)
            {
                if (emailAddrs[i].IsAddressEmpty())
                {
                    emailAddrs.RemoveAt(i);
                    // The index is stepped back after a removal so that the item moved into this
                    // position is checked on the next pass.
                    i--;
                }
            }
        }

        /// <summary>
        /// Retrieves the primary address by underlying primary flag.
        /// If not found, defaults to the property or first address.
        /// </summary>
        /// <param name="source">The Addresses</param>
        /// <returns>Whether the address is canada.</returns>
        public static bool IsCanada(this IAddressesDoc source)
        {
            IAddressDoc address;
            // GetPrimary always returns an address when the collection is not empty, and it may
            // mark that address primary. The property and first-address checks after it are
            // reached only for an empty collection.
            if (source.GetPrimary(out address))
            {
                return address.Country == CountryType.Canada;
            }

            if (source.Get(AddressDocConstants.PropertyType, out address))
            {
                return address.Country == CountryType.Canada;
            }

            return source.GetFirst(out address) && address.Country == CountryType.Canada;
        }
    }
}
