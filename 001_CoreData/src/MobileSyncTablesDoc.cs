using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
    /// <summary>
    /// MobileSyncTables XML element for storing multiple MobileSyncTableDoc's.
    /// </summary>
    public class MobileSyncTablesDoc : XactDocContainer<MobileSyncTableDoc>
    {
        #region XML Element and Attribute Names

        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MOBILE_SYNC_TABLES");

        #endregion

        /// <summary>
        /// Constructs an empty MobileSyncTablesDoc.
        /// </summary>
        /// <param name="parent">XactDoc that the MobileSyncTables element belongs to</param>
        public MobileSyncTablesDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        #region XactDoc Overrides

        /// <summary>
        /// finds XML element tag relating to this doc
        /// </summary>
        protected override XMLTag EleTag
        {
            get { return TAG_ID; }
        }

        #endregion

        /// <summary>
        /// Tables missing here are copied in whole; tables with the same name are merged. The
        /// result of the table-level Merge is ignored, so a failed table merge does not stop the
        /// loop.
        /// </summary>
        public void Merge(MobileSyncTablesDoc doc)
        {
            foreach (MobileSyncTableDoc d in doc)
            {
                // check if received doc specified table's name exists in this doc
                MobileSyncTableDoc tDoc;
                if (!Get(d.Name, out tDoc))
                {
                    // we didn't have the table, add the whole item to our list
                    tDoc = new MobileSyncTableDoc(d);
                    Add(tDoc);
                }
                else
                {
                    // we have a table with this name, so merge into it
                    tDoc.Merge(d);
                }
            }
        }
    }
}
