/*
 * Represents one snapshot entry as an XML element with object ID, name and value attributes.
 * Compare uses the pair of object ID and name to identify an entry, and reads the value as a
 * string.
 */
namespace Core.Sys
{
    public class SnapShotEntry : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("Entry");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_OBJ_ID = XMLTagStrings.GetTag("objectID");
        private static readonly XMLTag ATTR_ENTRY_VALUE = XMLTagStrings.GetTag("entryValue");

        public SnapShotEntry() : base(TAG_ID)
        {
        }

        public SnapShotEntry(SnapShotEntry peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Hides the base Assign with a typed version that forwards to it.
        /// </summary>
        public new void Assign(SnapShotEntry peer)
        {
            base.Assign(peer);
        }

        public string EntryObjectID
        {
            [SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_OBJ_ID); }
            set { Write(ATTR_OBJ_ID, value); }
        }

        public string EntryName
        {
            [SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        public string EntryValue
        {
            // The schema marks this value as integer data, but it is read and written as a string.
            // Compare therefore matches values by exact text, so "1" and "01" count as different.
            [SchemaMethod(Use=SchemaUsage.optional, RequiresReview=true, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer)]
            get { return ReadString(ATTR_ENTRY_VALUE); }
            set { Write(ATTR_ENTRY_VALUE, value); }
        }
    }
}
