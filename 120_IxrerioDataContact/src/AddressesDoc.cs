/*
 * Holds a contact's ordered ADDRESS children, keyed by upper-cased type. Add replaces the first
 * existing address of the same type, and Add, Remove and GetPrimary together maintain the primary
 * flag. CheckPrimary marks a lone address primary, and GetPrimary promotes the Property address,
 * or else the first address, when none is flagged. Copy rebuilds a detached collection through
 * Add, and RemoveEmptyAddresses drops entries that AddressDoc.IsAddressEmpty reports as empty.
 */
#region Imports

using System;
using System.Collections.Generic;
using Core.Sys;

#endregion

namespace Ixrerio.Data.Contact
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class AddressesDoc : XactDocContainer<AddressDoc>, Jalterel.Core.Project.Contact.IAddressesDoc
	{
		/// <summary>
		/// The interface view wraps this container in an XactDocList. CreateItem returns a new
		/// detached AddressDoc that is not added to the container.
		/// </summary>
		System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IAddressDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IAddressDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.Contact.IAddressDoc, AddressDoc>(this); } }
		Jalterel.Core.Project.Contact.IAddressDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IAddressDoc>.CreateItem() { return new AddressDoc(); }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ADDRESSES");

		public AddressesDoc() : base(TAG_NAME)
		{
		}

		public AddressesDoc(AddressesDoc peer) : base(peer)
		{
		}

		public AddressesDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Add(AddressDoc addressDoc)
		{
			// address is a scratch document used as the cursor for GetFirstChild and GetNextChild;
			// it is not the document being added.
			AddressDoc address = new AddressDoc();
            string addressTypeUpper = addressDoc.Type.ToUpper();
            bool isPrimary = addressDoc.Primary;
            bool isSameThanPrimaryType = false;

			if (GetFirstChild(address))
			{
				// Records whether the new address has the same type as the current first child, so
				// that a replacement for the first address goes back to the front.
				isSameThanPrimaryType = string.Compare(address.Type, addressTypeUpper, StringComparison.CurrentCultureIgnoreCase) == 0;
				// Only the first child has its Primary cleared; other children keep their flags.
				if (isPrimary)
				{
					if (address.Primary)
					{
						address.Primary = false;
					}
				}
				// Removes the first child whose upper-cased type matches, then stops, so only one
				// existing match is replaced.
				do
				{
                    string addressType = address.Type.ToUpper();

                    if (addressType == addressTypeUpper)
					{
						RemoveChild(address);
						break;
					}
				} while (GetNextChild(address, address));
			}

			// For example, with children [Home (primary), Billing], adding a primary Billing
			// clears Home's flag, removes the old Billing and inserts the new one before Home.
			if (addressDoc.Primary || isSameThanPrimaryType)
			{
				if (GetFirstChild(address))
				{
					AddChildBefore(address, addressDoc);
				}
				else
				{
					AppendChild(addressDoc);
				}
			}
			else
			{
				AppendChild(addressDoc);
			}
            CheckPrimary();
		}

		public void Assign(AddressesDoc peer)
		{
			base.Assign(peer);
		}

		public void Remove(AddressDoc doc)
		{
			base.Remove(doc);				
			CheckPrimary();
		}

		/// <summary>
		/// This method can change the data. When no address is flagged, it sets Primary on the
		/// Property address, or failing that on the first address, and returns that address. It
		/// returns false only when neither lookup succeeds.
		/// </summary>
		public bool GetPrimary(out AddressDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
                    if (doc.Primary)
                    {
                        return true;
                    }

				} while(GetNext(ref doc));
			}

			if ( Get( "Property", out doc ) )
			{
				if ( doc.Primary == false )
				{
					doc.Primary = true;
					return true;
				}
			}

			if ( GetFirst( out doc ) )
			{
				if ( doc.Primary == false )
				{
					doc.Primary = true;
					return true;
				}
			}

			return false;
		}

		public bool Get(string key, out AddressDoc doc)
		{
			// Upper-cases the key to match AddressDoc.GetKey, so "Property" finds the Property
			// address in any case.
			return base.Get(key.ToUpper(), out doc);
		}

		/// <summary>
		/// Checks and sets the primary flag if there are no primary addresses
		/// Then sets flag for the top address if there is one
		/// </summary>
		public void CheckPrimary()
		{
			AddressDoc address;

			// Acts only when exactly one address exists; two or more unflagged addresses are left
			// unflagged.
			if (Count == 1)
			{
               GetFirst(out address);
               if (!address.Primary)
               {
                   address.Primary = true;
               }
			}
		}

		/// <summary>
		/// Copies go through Add, and AddressDoc.Copy does not carry Primary. When the first copy
		/// is added it is the only entry, so CheckPrimary marks it primary.
		/// </summary>
		public AddressesDoc Copy()
		{
			AddressesDoc addressesDoc = new AddressesDoc(); 
			AddressDoc addressDoc;
			GetFirst(out addressDoc);
			
			while (addressDoc != null)
			{
				addressesDoc.Add(addressDoc.Copy());
				GetNext(ref addressDoc);
			}

			return addressesDoc;
		}

		public bool IsCanada()
		{
			AddressDoc addressDoc;
			// GetPrimary may set a Primary flag as a side effect of this query.
			if (GetPrimary(out addressDoc))
			{
				return addressDoc.Country == CountryType.CANADA;
			}
			if (Get(Ixrerio.Data.Contact.AddressDoc.PropertyType, out addressDoc))
			{
				return addressDoc.Country == CountryType.CANADA;
			}
			if (GetFirst(out addressDoc))
			{
				return addressDoc.Country == CountryType.CANADA;
			}
			return false;
		}

		public void RemoveEmptyAddresses()
		{
			RemoveEmptyAddresses(null);
		}

		public void RemoveEmptyAddresses([CanBeNull] List<string> exceptions)
		{
			AddressDoc addressDoc;

            if (GetFirst(out addressDoc))
            {
                // Takes a snapshot first so that removals happen outside the GetNext walk. Each
                // Remove also runs CheckPrimary.
                List<AddressDoc> copy = new List<AddressDoc>();
                //Copy first
                do
                {
                    copy.Add(addressDoc);
                } while (GetNext(ref addressDoc));

                //Now loop the copy list 
                foreach (AddressDoc doc in copy)
                {
                    if (doc.IsAddressEmpty())
					{
						// A null exceptions list means every empty address is removed. Otherwise
						// addresses whose Type is in the list are kept, matched exactly, including
						// case.
						if (exceptions == null || !exceptions.Contains(doc.Type))
						{
							Remove(doc);
						}
					}
                }
            }
        }
	}
}
