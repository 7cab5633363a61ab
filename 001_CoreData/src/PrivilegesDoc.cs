/*
 * XML container of PrivilegeDoc elements in which a privilege counts as granted when an element
 * with its name is present. The enum overloads first convert the privilege to a name through a
 * fresh Privileges instance.
 */
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    public class PrivilegesDoc : XactDocContainer<PrivilegeDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Privileges");
        protected override XMLTag EleTag => TAG_ID;

        public PrivilegesDoc() : base(TAG_ID) { }

        /// <summary>
        /// Adds an element only when turning on a name that is missing, and removes one only when
        /// turning off a name that exists. Repeated calls therefore never create duplicates, and
        /// turning off an absent name does nothing.
        /// </summary>
        public void SetPrivilege(string name, bool on)
        {
            if (Get(name, out PrivilegeDoc doc))
            {
                if (!on)
                    Remove(doc);
            }
            else if (on)
            {
                Add(new PrivilegeDoc {Name = name});
            }
        }

        public void SetPrivilege(PrivilegeEnum privilege, bool on)
        {
            SetPrivilege(new Privileges().PrivilegeToName(privilege), on);
        }

        public bool HasPrivilege(string name)
        {
            return Get(name, out PrivilegeDoc _);
        }

        public bool HasPrivilege(PrivilegeEnum privilege)
        {
            return HasPrivilege(new Privileges().PrivilegeToName(privilege));
        }
    }
}
