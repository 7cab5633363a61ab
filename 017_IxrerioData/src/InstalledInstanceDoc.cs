/*
 * One INSTALLED_INSTANCE element pairing a name attribute with a numeric ID kept through the base
 * class's ID attribute helpers; InstalledInstancesDoc looks entries up by that ID.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data
{
    public class InstalledInstanceDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSTALLED_INSTANCE");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        public InstalledInstanceDoc()
            : base(TAG_NAME)
        {
        }

        public InstalledInstanceDoc([Core.Sys.NoRes.NotNull] InstalledInstanceDoc peer)
            : base(peer)
        {
        }

        public string InstanceName
        {
            get => ReadString(ATTR_NAME);
            set => Write(ATTR_NAME, value);
        }

        /// <summary>
        /// Stored through ReadIDAttribute and WriteIDAttribute with an empty string argument, not
        /// through a tag field like InstanceName.
        /// </summary>
        public int InstanceID
        {
            get => ReadIDAttribute(String.Empty);
            set => WriteIDAttribute(String.Empty, value);
        }
    }
}
