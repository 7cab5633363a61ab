/*
 * Builds a NEW_JOB element with name and id attributes and one lazily created address child. The
 * address setter copies contents into that child through Assign instead of replacing it.
 */
#region Using Directives
using Core.Sys;
using Ixrerio.Data.Contact;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVJobDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NEW_JOB");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

        private AddressDoc _addressDoc;

        public JVJobDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        public string Name
        {
            get
            {
                return ReadString(ATTR_NAME);
            }
            set
            {
                Write(ATTR_NAME, value);
            }
        }

        public string ID
        {
            get
            {
                return ReadString(ATTR_ID);
            }
            set
            {
                Write(ATTR_ID, value);
            }
        }

        /// <summary>
        /// Created on first read and cached. JobViewData assigns a customer's property or home
        /// address here when property information is transferred.
        /// </summary>
        public AddressDoc Address
        {
            get
            {
                if (_addressDoc == null)
                {
                    _addressDoc = new AddressDoc(this);
                }
                return _addressDoc;
            }
            set
            {
                Address.Assign(value);
            }
        }

        /// <summary>
        /// Clears the cached address wrapper so the next Address read builds a new one.
        /// </summary>
        protected override void DestroySubElements()
        {
            _addressDoc = null;
        }
    }
}
