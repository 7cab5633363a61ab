/*
 * Wraps one PHONE element with number, extension, type and primary-flag attributes, read and
 * written through the inherited helpers. Marking a phone primary moves it to the front of its
 * containing list, the same rule AddressDoc follows.
 */
using System;
using Core.Sys;

namespace Core.Data.ContentsMobile
{
    [ClassCertified (NoMonetaryCalculations=true)]
    public class PhoneDoc : XactDocContained
    {
        public PhoneDoc()
            : base(TAG_NAME)
        {
        }

        public PhoneDoc([NotNull] PhoneDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Declared below the constructors, but as a static readonly field it is initialised before
        /// any instance is built, so the parameterless constructor never sees a null tag.
        /// </summary>
        private static readonly XMLTag TAG_NAME       = XMLTagStrings.GetTag("PHONE");

        private static readonly XMLTag ATTR_NUMBER    = XMLTagStrings.GetTag("number");
        private static readonly XMLTag ATTR_EXT       = XMLTagStrings.GetTag("ext");
        private static readonly XMLTag ATTR_IS_PRIMARY= XMLTagStrings.GetTag("isPrimary");
        private static readonly XMLTag ATTR_TYPE      = XMLTagStrings.GetTag("type");

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// The phone number in US(E.164) format.
        /// </summary>
        public string Number
        {
            get { return ReadString(ATTR_NUMBER); }
            set { Write(ATTR_NUMBER, value); }
        }

        public string Ext
        {
            get { return ReadString(ATTR_EXT); }
            set { Write(ATTR_EXT, value); }
        }

        public string Type
        {
            get { return ReadString(ATTR_TYPE); }
            set { Write(ATTR_TYPE, value); }
        }

        /// <summary>
        /// Indicates if this is the company's primary phone number.
        /// </summary>
        public bool IsPrimary
        {
            get { return ReadBool(ATTR_IS_PRIMARY); }
            set
            {
                // Does nothing when the value is unchanged, so repeating true neither rewrites nor
                // moves the entry. False is written without reordering.
                if (IsPrimary != value)
                {
                    Write(ATTR_IS_PRIMARY, value);

                    if (value)
                        //Changed to primary - move to the front of the list.
                        MoveToFront();
                }
            }
        }

        public void Assign([NotNull] PhoneDoc peer)
        {
            base.Assign(peer);
        }
    }
}
