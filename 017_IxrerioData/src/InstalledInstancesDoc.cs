/*
 * Collection of INSTALLED_INSTANCE entries keyed by numeric ID. AddNewInstance either renames an
 * existing entry or appends a new one, and reports whether anything changed. Get builds an empty
 * entry and has the base class fill it from the entry whose ID matches.
 */
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    public class InstalledInstancesDoc : XactDocContainer<InstalledInstanceDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSTALLED_INSTANCES");

        public InstalledInstancesDoc()
            : base(TAG_NAME)
        {
        }

        public InstalledInstancesDoc([Core.Sys.NoRes.NotNull] InstalledInstancesDoc peer)
            : base(peer)
        {
        }

        public InstalledInstancesDoc([Core.Sys.NoRes.NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Returns true when a new entry was appended or an existing name differed, and false when
        /// the ID already exists with the same name. Calling twice with (5, "A") gives true, then
        /// false.
        /// </summary>
        public bool AddNewInstance(int instanceID, string instanceName)
        {
            bool usedChanges = false;

            if (Get(instanceID, out InstalledInstanceDoc doc))
            {
                //Changed the instance name
                if (doc.InstanceName != instanceName)
                {
                    doc.InstanceName = instanceName;
                    usedChanges = true;
                }
            }
            else
            {
                //New instance
                AppendChild(new InstalledInstanceDoc
                {
                    InstanceName = instanceName,
                    InstanceID = instanceID
                });

                usedChanges = true;
            }

            return usedChanges;
        }

        /// <summary>
        /// doc is always a fresh object, even when the lookup fails, so callers must check the
        /// return value. The ID is formatted with the invariant culture, so the key text does not
        /// depend on the current locale.
        /// </summary>
        public bool Get(int instanceId, [Core.Sys.NoRes.NotNull] out InstalledInstanceDoc doc)
        {
            doc = new InstalledInstanceDoc();
            return GetDocFromID(instanceId.ToString(System.Globalization.CultureInfo.InvariantCulture), doc);
        }
    }
}
