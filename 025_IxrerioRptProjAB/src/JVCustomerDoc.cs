/*
 * Builds a NEW_CUSTOMER element with a name attribute and lazily created address and
 * contact-method children. Setters never replace a child object; they copy the given document's
 * contents into the existing child through Assign.
 */
#region Using Directives
using Core.Sys;
using Ixrerio.Data.Contact;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVCustomerDoc : XactDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("NEW_CUSTOMER");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        private AddressesDoc _addressesDoc;
        private JVContactMethodsDoc _contactMethodsDoc;

        public JVCustomerDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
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

        /// <summary>
        /// Built on first read and cached. The setter reads this getter first, so an assignment
        /// also creates the child when needed.
        /// </summary>
        public AddressesDoc Addresses
        {
            get
            {
                if (_addressesDoc == null)
                {
                    _addressesDoc = new AddressesDoc(this);
                }
                return _addressesDoc;
            }
            set
            {
                Addresses.Assign(value);
            }
        }

        public JVContactMethodsDoc ContactMethods
        {
            get
            {
                if (_contactMethodsDoc == null)
                {
                    _contactMethodsDoc = new JVContactMethodsDoc(this);
                }
                return _contactMethodsDoc;
            }
            // A null value is ignored here, whereas the Addresses setter passes its value straight
            // to Assign.
            set
            {
                if (value != null)
                {
                    ContactMethods.Assign(value);
                }
            }
        }

        /// <summary>
        /// Drops the cached child wrappers so the next getter call builds new ones for this
        /// element.
        /// </summary>
        protected override void DestroySubElements()
        {
            _addressesDoc = null;
            _contactMethodsDoc = null;
        }
    }
}
