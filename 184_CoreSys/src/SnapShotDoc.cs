/*
 * Stores named entries as an XML document with an optional save date and user name, and compares
 * two snapshots. Compare matches each entry of this document to an entry in deleteDoc, built from
 * the older snapshot, by object ID and name, and reports values that differ. It removes each
 * matched entry from deleteDoc, so whatever remains there afterwards is exactly the old entries
 * with no match in the new snapshot.
 */
using System.Xml.Serialization;

namespace Core.Sys
{
    public class SnapShotDoc : XactDocContainer<SnapShotEntry>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SnapShot");
        private static readonly XMLTag ATTR_DATE_SAVED = XMLTagStrings.GetTag("dateSaved");
        private static readonly XMLTag ATTR_USER_NAME = XMLTagStrings.GetTag("userName");

        public SnapShotDoc() : base(TAG_ID)
        {
            // Only the parameterless constructor sets DateSaved here.
            DateSaved = new XWDateTime(true);
        }

        public SnapShotDoc(SnapShotDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        public XWDateTime DateSaved
        {
            [SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime)]
            get { return ReadDateTime(ATTR_DATE_SAVED); }
            set { Write(ATTR_DATE_SAVED, value); }
        }
        public string UserName
        {
            [SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_USER_NAME); }
            set { Write(ATTR_USER_NAME, value); }
        }

        /// <summary>
        /// The return value reflects only changed values of matched entries. Entries found on one
        /// side only set the out flags and add lines to results, but leave identical true. Example:
        /// new {A-x=1, B-y=2} against old {A-x=3, C-z=4} gives one value line, one
        /// not-found-in-older line and one not-found-in-newer line, returns false, and sets both
        /// flags.
        /// </summary>
        public bool Compare(SnapShotDoc oldDoc, out string results, out bool newAttributesNotFoundInOld, out bool oldAttributesNotFoundInNew)
        {
            bool identical = true;
            newAttributesNotFoundInOld = false;
            oldAttributesNotFoundInNew = false;
            results = "";
            // Matched entries are removed from deleteDoc, not from oldDoc. The inner loop breaks
            // right after Remove, so deleteDoc is not enumerated further once it has changed.
            SnapShotDoc deleteDoc = new SnapShotDoc(oldDoc);
            foreach (SnapShotEntry entry in this)
            {
                bool found = false;
                foreach (SnapShotEntry delEntry in deleteDoc)
                {
                    if (entry.EntryObjectID == delEntry.EntryObjectID && entry.EntryName == delEntry.EntryName)
                    {
                        found = true;
                        if (entry.EntryValue != delEntry.EntryValue)
                        {
                            results += string.Format("Entry: {0}-{1} : {2}!={3}\n", entry.EntryObjectID,
                                                     entry.EntryName, entry.EntryValue, delEntry.EntryValue);
                            identical = false;
                        }
                        deleteDoc.Remove(delEntry);
                        break;
                    }
                }
                if (!found)
                {
                    string dateStr = DateSaved == null ? "Null" : DateSaved.ToString();
                    results += string.Format("Entry: {0}-{1}={2} Not found in older snapshot({3}).\n", entry.EntryObjectID,
                                     entry.EntryName, entry.EntryValue, dateStr);
                    newAttributesNotFoundInOld = true;
                }
            }
            foreach (SnapShotEntry delEntry in deleteDoc)
            {
                string oldDateStr = deleteDoc.DateSaved == null ? "Null" : deleteDoc.DateSaved.ToString();
                results += string.Format("Entry: {0}-{1}={2} Not found in newer snapshot({3}).\n", delEntry.EntryObjectID,
                                         delEntry.EntryName, delEntry.EntryValue, oldDateStr);
                oldAttributesNotFoundInNew = true;
            }
            return identical;
        }
    }
}
