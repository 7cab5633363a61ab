using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// Document describing a type of data that is stored in the mobile sync file
    /// Used during mobile processing, and to determine what data is synced
    /// This allows the app and mobile merge code to determine what they should do on a data type-by-type basis
    /// </summary>
    public class DataTypeDoc : XactDocContained, IMobileSyncDoc
    {
        /// <summary>
        /// Tag ID
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("DATA_TYPE");

        /// <summary>
        /// Our unique name attribute
        /// For something like purchase order, we might expect the documents to be PO#
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// Last modified times
        /// </summary>
        private static readonly XMLTag ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");

        /// <summary>
        /// Standard constructor
        /// </summary>
        public DataTypeDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public DataTypeDoc([NotNull] DataTypeDoc peer)
            : base(peer)
        {
        }

        /// <summary>
        /// Gets the tag ID
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Unique name of trackable type
        /// </summary>
        [NotNull]
        public string Name
        {
            // Name has no setter here; it comes from the stored element or from a copied peer.
            get { return ReadString(ATTR_NAME); }
        }

        /// <summary>
        /// Tracking key (Time of modification)
        /// </summary>
        public long LastModifiedTicks
        {
            get{return ReadLong(ATTR_LAST_MODIFIED_LONG);}
            set{Write(ATTR_LAST_MODIFIED_LONG, value);}
        }

        /// <summary>
        /// The name is the key, so Get in DataTypesDoc matches data types by name.
        /// </summary>
        [NotNull]
        public override string GetKey()
        {
            return Name;
        }

        /// <summary>
        /// Keeps the later of the two LastModifiedTicks; for 100 and 250 the result is 250. Returns
        /// false only when the names differ.
        /// </summary>
        public bool Merge(DataTypeDoc doc)
        {
            if (doc.Name != Name)
                return false;

            // Ticks never go backwards, so merging an older doc leaves this one unchanged.
            if (doc.LastModifiedTicks > LastModifiedTicks)
                LastModifiedTicks = doc.LastModifiedTicks;

            return true;
        }
    }
}
