/*
 * Holds contact methods with the email address stored as an attribute instead of as a child
 * element.
 */
#region Using Directives
using Core.Sys;
using Ixrerio.Data.Contact;

#endregion

namespace Ixrerio.Rpt.ProjAB
{
    public class JVContactMethodsDoc : ContactMethodsDoc
    {
        private static readonly XMLTag ATTR_EMAIL = XMLTagStrings.GetTag("email");

        public JVContactMethodsDoc([NotNull] XactDoc parent) : base(parent)
        {
        }

        public string EMailAttribute
        {
            get
            {
                return ReadString(ATTR_EMAIL);
            }
            set
            {
                Write(ATTR_EMAIL, value);
            }
        }

        public void RemoveEmailElement()
        {
            RemoveChildrenCheckTag(Email.DocTag);
        }

        /// <summary>
        /// Copies every contact method, then moves the email address into the attribute. The
        /// removal must come after base.Assign, or the copied email element would stay next to the
        /// attribute.
        /// </summary>
        public void Assign([NotNull] ContactMethodsDoc contDoc)
        {
            base.Assign(contDoc);
            EMailAttribute = contDoc.Email.Address;
            RemoveEmailElement();
        }
    }
}
