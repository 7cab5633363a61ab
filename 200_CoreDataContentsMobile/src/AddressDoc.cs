/*
 * Wraps one ADDRESS element as typed properties: each getter and setter reads or writes one named
 * attribute through the inherited Read and Write helpers, and the XMLTag keys are built once as
 * static fields. Country feeds Format, so Format reports UK for countries with the UK layout
 * whatever format value is stored. Setting IsPrimary to true also moves this entry to the front of
 * its containing list. The copy constructor and Assign both take another AddressDoc as the source.
 */
using System;
using Core.Sys;

namespace Core.Data.ContentsMobile
{
	[ClassCertified (NoMonetaryCalculations=true)]
    public class AddressDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME      = XMLTagStrings.GetTag("ADDRESS");

        private static readonly XMLTag ATTR_STREET1   = XMLTagStrings.GetTag("street1");
        private static readonly XMLTag ATTR_STREET2   = XMLTagStrings.GetTag("street2");
        private static readonly XMLTag ATTR_STREET3   = XMLTagStrings.GetTag("street3");
        private static readonly XMLTag ATTR_CITY      = XMLTagStrings.GetTag("city");
        private static readonly XMLTag ATTR_STATE     = XMLTagStrings.GetTag("state");
        private static readonly XMLTag ATTR_ZIP       = XMLTagStrings.GetTag("zip");
        private static readonly XMLTag ATTR_COUNTRY   = XMLTagStrings.GetTag("country");
        private static readonly XMLTag ATTR_COUNTY    = XMLTagStrings.GetTag("county");
        private static readonly XMLTag ATTR_FORMAT    = XMLTagStrings.GetTag("format");
        private static readonly XMLTag ATTR_IS_PRIMARY= XMLTagStrings.GetTag("isPrimary");
        private static readonly XMLTag ATTR_TYPE      = XMLTagStrings.GetTag("type");

        public AddressDoc()
            : base(TAG_NAME)
        {
        }

        public AddressDoc([NotNull] AddressDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public string Street1
        {
            get { return ReadString(ATTR_STREET1); }
            set { Write(ATTR_STREET1, value);      }
        }

        public string Street2
        {
            get { return ReadString(ATTR_STREET2); }
            set { Write(ATTR_STREET2, value);      }
        }

        public string Street3
        {
            get { return ReadString(ATTR_STREET3); }
            set { Write(ATTR_STREET3, value);      }
        }

        public string City
        {
            get { return ReadString(ATTR_CITY); }
            set { Write(ATTR_CITY, value);      }
        }

        public string State
        {
            get { return ReadString(ATTR_STATE); }
            set { Write(ATTR_STATE, value);      }
        }

        public string Zip
        {
            get { return ReadString(ATTR_ZIP); }
            set { Write(ATTR_ZIP, value);      }
        }

        /// <summary>
        /// Read with the country reader rather than ReadString, and consulted by Format's getter,
        /// so changing Country can change what Format returns.
        /// </summary>
        public CountryType Country
        {
            get { return ReadCountry(ATTR_COUNTRY); }
            set { Write(ATTR_COUNTRY, value); }
        }

        public string County
        {
            get { return ReadString(ATTR_COUNTY); }
            set { Write(ATTR_COUNTY, value);      }
        }

        /// <summary>
        /// For countries that use the UK layout, UK is always returned and the stored format
        /// attribute is ignored. Otherwise the stored int is cast, so a number with no
        /// AddressFormats member comes back unchanged.
        /// </summary>
        public AddressFormats Format
        {
            get
            {
                return CountryCode.IsUkFormat(Country) ? AddressFormats.UK : (AddressFormats)ReadInt(ATTR_FORMAT);
            }
            // The int is stored even when Country uses the UK layout. For example, writing a
            // non-UK format for a UK-format country sets the attribute, but the getter still
            // returns UK until Country changes.
            set { Write(ATTR_FORMAT, (int) value); }
        }

        public string Type
        {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value);      }
        }

        /// <summary>
        /// Indicates if this is the company's primary address.
        /// </summary>
        public bool IsPrimary
        {
            get { return ReadBool(ATTR_IS_PRIMARY); }
            set
            {
                // Acts only on a change, so setting true on an address already marked primary
                // writes nothing and does not move it again.
                if (IsPrimary != value)
                {
                    Write(ATTR_IS_PRIMARY, value);

                    // Clearing the flag writes false but leaves the entry where it is in the list.
                    if (value)
                        //Changed to primary - move to the front of the list.
                        MoveToFront();
                }
            }
        }

        /// <summary>
        /// Typed overload, so only another AddressDoc can be passed; the base Assign does the work.
        /// </summary>
        public void Assign([NotNull] AddressDoc peer)
        {
            base.Assign(peer);
        }
    }
}
