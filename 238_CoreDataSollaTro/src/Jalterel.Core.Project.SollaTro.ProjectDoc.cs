using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using System;
using Jalterel.Core.Project.SollaTro;

namespace Core.Data.SollaTro
{
    /// <summary>
    /// The class for the document stored for a project that was created through XactContents
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement(RecursiveDefinition = true)]
    public class ProjectDoc : XactDoc, IProjectDoc
    {
        #region Tag Definitions

        /// <summary>
        /// The tag for the element header
        /// </summary>
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COLLAB_PROJECT");

        private static readonly XMLTag ATTR_LAST_REPORT_SMART_OBJ_NAME = XMLTagStrings.GetTag("lastReportSOName");
        private static readonly XMLTag ATTR_LAST_RECEIPT_SMART_OBJ_NAME = XMLTagStrings.GetTag("lastReceiptSOName");
        private static readonly XMLTag ATTR_WAS_MANUALLY_SENT = XMLTagStrings.GetTag("wasManuallySent");
        internal static readonly XMLTag ATTR_DOC_VERSION = XMLTagStrings.GetTag("docVersion");

        #endregion

        #region Internal Data Members

        private ProjectInfoDoc _infoDoc;
        private InventoryHistoryDoc _inventoryHistory;
        private AdditionalInfoHistoryDoc _additionalInfoHistory;
        private ReportsHistoryDoc _reportsHistory;
        private ReceiptsHistoryDoc _receiptsHistory;

        #endregion

        /// <summary>
        /// Constructor for Empty.
        /// </summary>
        public ProjectDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Internal constructor for new documents. Passing true stamps version 4 right away, so a
        /// fresh document is never treated as an old one during conversion.
        /// </summary>
        internal ProjectDoc([NotNull] XactDoc parent, bool setVersion)
            : base(parent, TAG_NAME)
        {
            if (setVersion)
            {
                // Keep this number equal to the highest version that UpdateToCurrentVersion
                // handles. Otherwise a new document would be upgraded again the next time it
                // loads.
                Write(ATTR_DOC_VERSION, 4);
            }
        }

        #region XactDoc Override

        /// <inheritdoc />
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Schema access to the DocVersion
        /// </summary>
        public int DocVersion
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required, RequiresReview = true)]
            get { return ReadInt(ATTR_DOC_VERSION); }
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets the project info child doc
        /// </summary>
        [NotNull]
        public ProjectInfoDoc ProjectInfo
        {
            [SchemaMethod(SchemaType = SchemaType.ChildElement, Recurrance = Recurrance.ExactlyOne, RequiresReview = true)]
            get
            {
                // The wrapper is created once and cached. DestroySubElements clears the cache so
                // the wrapper is rebuilt against the current XML.
                if (_infoDoc == null)
                {
                    // Only a brand-new child element gets the version stamp. An existing element
                    // keeps whatever version it was saved with, so its own conversion can still
                    // detect that it is old.
                    if (ReadXMLElement(ProjectInfoDoc.TAG_NAME) == null)
                    {
                        _infoDoc = new ProjectInfoDoc(this, true);
                    }
                    else
                    {
                        _infoDoc = new ProjectInfoDoc(this);
                    }
                }
                return _infoDoc;
            }
        }

        #endregion

        #region XactDoc Overrides

        /// <inheritdoc />
        protected override void DestroySubElements()
        {
            // Drop every cached child wrapper. The next property access then builds a new wrapper
            // over the current XML instead of using one bound to discarded elements.
            _inventoryHistory = null;
            _additionalInfoHistory = null;
            _reportsHistory = null;
            _receiptsHistory = null;
            _infoDoc = null;
        }

        #endregion

        /// <summary>
        /// Assign the important information from a peer project doc so that no information is lost or corrupted.
        /// </summary>
        /// <param name="peer">The doc to copy the stale but important information from.</param>
        public void Assign([NotNull] ProjectDoc peer)
        {
            // The cast selects the base XactDoc overload. Without it, this call would resolve back
            // to this method and recurse without end.
            Assign((XactDoc)peer);
        }

        #region CheckConvert Override

        /// <inheritdoc />
        protected override bool CheckConvert()
        {
            // Conversion on load is handed to the same routine that callers can run explicitly.
            return UpdateToCurrentVersion();
        }
        #endregion

        #region IProjectDoc Members

        /// <inheritdoc />
        public bool UpdateToCurrentVersion()
        {
            int currentVersion = DocVersion;
            // Versions 0 to 3 of this element differ only in the version number. Any other value
            // is left untouched here.
            switch (currentVersion)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    // Just needed the updated version number.
                    Write(ATTR_DOC_VERSION, 4);
                    break;
            }

            // The result always comes from the info doc. Reading ProjectInfo creates that child if
            // it is missing.
            return ProjectInfo.UpdateToCurrentVersion();
        }
        #endregion
    }
}
