using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// XML element for storing table information for syncing.
    /// </summary>
    public class MobileSyncTableDoc : XactDocContained, IMobileSyncDoc
    {
        #region XML Element and Attribute Names

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_TABLE");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_LAST_MODIFIED_LONG = XMLTagStrings.GetTag("LastModifiedTicks");

        #endregion

        private DataTypesDoc _dataTypes;

        /// <summary>
        /// Construct an empty MobileSyncTableDoc.
        /// </summary>
        public MobileSyncTableDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// Copy constructor; the copy starts with no cached DataTypes wrapper, so it is rebuilt
        /// from the copied element on first access.
        /// </summary>
        public MobileSyncTableDoc([NotNull] MobileSyncTableDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        /// <summary>
        /// Table name.
        /// </summary>
        [NotNull]
        public string Name
        {
            get { return ReadString(ATTR_NAME); }
        }

        /// <summary>
        /// Latest LastModified tick value for the synced tables.
        /// </summary>
        public long LastModifiedTicks
        {
            get { return ReadLong(ATTR_LAST_MODIFIED_LONG); }
            set { Write(ATTR_LAST_MODIFIED_LONG, value); }
        }

        /// <summary>
        /// Date time data types collection.
        /// </summary>
        [NotNull]
        public DataTypesDoc DataTypes
        {
            get
            {
                // The wrapper is created lazily once and cached; DestroySubElements clears it so
                // it is not reused after the element is torn down.
                if (_dataTypes == null)
                {
                    _dataTypes = new DataTypesDoc(this);
                }
                return _dataTypes;
            }
        }

        #region XactDocContainer Overrides

        protected override void DestroySubElements()
        {
            _dataTypes = null;
        }

        /// <summary>
        /// The table name is the container key, so two tables with the same name in one container
        /// collide and are merged rather than both being kept.
        /// </summary>
        [NotNull]
        public override string GetKey()
        {
            return Name;
        }

        #endregion

        #region IMobileSyncDoc Members

        /// <summary>
        /// Returns false without changing anything when the names differ. If the data types merge
        /// fails, the timestamp is also left as it was.
        /// </summary>
        public bool Merge(MobileSyncTableDoc doc)
        {
            if (Name != doc.Name)
            {
                return false;
            }

            if (!DataTypes.Merge(doc.DataTypes))
            {
                return false;
            }

            // OK now that we've updated our data, do we also want to update our modified
            // time.  We want to set the time to the higher of our own time and the time of
            // the incoming document (if it has an earlier time than ours, then when we merge
            // those fields, this will preserve the higher (later) time).  Thus we will still
            // know when they were last merged.
            if (doc.LastModifiedTicks > LastModifiedTicks)
            {
                LastModifiedTicks = doc.LastModifiedTicks;
            }
            return true;
        }

        #endregion
    }
}
