using Core.Sys;
using Ixrerio.Busi.Collaboration;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.MP.EWD.Model.XactContents.Collaboration
{
    /// <summary>
    /// Data model for the collaboration <see cref="CollabDocument"/> import dialog.
    /// </summary>
    public class CollaborationImportModel : ICollaborationImportModel, IModel
    {
        #region Members

        /// <summary>
        /// New line string.
        /// </summary>
        private const string NEW_LINE = "\r\n";
        /// <summary>
        /// The estimate data for the dialog.
        /// </summary>
        private EstData _ed;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new collaboration import data model instance.
        /// </summary>
        /// <param name="importType">The type of collaboration import being presented.</param>
        /// <param name="ed">The collaboration estimate data.</param>
        public CollaborationImportModel(CollaborationImportType importType, [NotNull]EstData ed)
        {
            // ImportType must be set before InitData, because ImportInfo is derived from it.
            ImportType = importType;
            InitData(ed);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the items and import data.
        /// </summary>
        private void InitData([NotNull]EstData ed)
        {
            _ed = ed;

            // This assumes GetImportData returns a non-null ImportData. Its DocData may be null.
            ImportData = CollabUtils.GetImportData(ImportInfo, ed);
            // Null documents and a null DocData both become an empty sequence, so Items is never
            // null. A null Items value inside a document is not filtered out.
            Items = ImportData.DocData != null ? ImportData.DocData.SelectMany(x => x != null ? x.Items : new List<CollabItem>()) : new CollabItem[] { };
        }

        #endregion

        #region Interface Implementation

        /// <summary>
        /// The items from the import data.
        /// </summary>
        public IEnumerable<CollabItem> Items { get; private set; }

        /// <summary>
        /// The type of collaboration import being presented.
        /// </summary>
        public CollaborationImportType ImportType { get; private set; }

        /// <summary>
        /// The import data.
        /// </summary>
        public ImportData ImportData { get; private set; }

        /// <summary>
        /// The EWD state to which to import the items.
        /// </summary>
        public IXm8State Xm8State { get { return _ed.Xm8State; } }

        /// <summary>
        /// The collaboration import info for the data that would be loaded via the import type.
        /// </summary>
        public CollabImportInfo ImportInfo
        {
            // Derived on each read, so it always follows ImportType. Any other type maps to None.
            get { return ImportTypeToImportInfo(ImportType); }
        }

        /// <summary>
        /// The title for the dialog.
        /// </summary>
        public string DialogTitle { get { return ImportType == CollaborationImportType.AdditionalInfo ? Data.Res.RS.COLLAB_ADDITIONAL_INFO_TITLE : Data.Res.RS.COLLAB_RECEIPTS_TITLE; } }

        /// <summary>
        /// The title for the "Information" section of the dialog.
        /// </summary>
        public string InformationTitle { get { return ImportType == CollaborationImportType.AdditionalInfo ? Data.Res.RS.COLLAB_ADDITIONAL_INFO_INFORMATION_TITLE : Data.Res.RS.COLLAB_RECEIPTS_INFORMATION_TITLE; } }

        /// <summary>
        /// The error string to be displayed when the import fails.
        /// </summary>
        public string ImportErrorString { get { return ImportType == CollaborationImportType.AdditionalInfo ? Data.Res.RS.COLLAB_ADD_INFO_IMPORT_ERROR_STR : Data.Res.RS.COLLAB_RECEIPTS_IMPORT_ERROR_STR; } }

        /// <summary>
        /// The string used to report the results of an import.
        /// </summary>
        public string ImportReportString
        {
            get
            {   
                // Layout: the title, a blank line, the insured details, a blank line, and then one
                // item per line using each item's ToString.
                string reportString = string.Format("{0}\r\n\r\n", DialogTitle);
                reportString += string.Format("{0}\r\n\r\n", GetInsuredInfo());

                return Items != null ? Items.Aggregate(reportString, (current, item) => current + string.Format("{0}{1}", item, NEW_LINE)) : reportString;
            }
        }

        /// <summary>
        /// Gets a Boolean value indicating whether or not there are items in the import models that have not been imported.
        /// </summary>
        public bool HasItemsNotImported 
        {
            get
            {
                // Skips null documents, null item lists and null items. With no DocData it returns
                // false.
                return ImportData.DocData != null ? ImportData.DocData.Any(docData => docData != null && docData.Items != null && docData.Items.Any(item => item != null && item.NotImported)) : false;
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Retrieves a human readable string summarizing insured information about the document under import.
        /// </summary>
        private string GetInsuredInfo()
        {
            // This follows the Contacts, Info and Adm chains without null checks, so each of them
            // must be present.
            string insuredInfo = string.Format("{0} : {1}", Data.Res.RS.GLOBAL_INSURED_NAME, _ed.Contacts.Client.Name);
                insuredInfo += string.Format("\r\n{0} : {1}", Data.Res.RS.GLOBAL_PROJ_NAME, _ed.Info.ProjCode);
                insuredInfo += string.Format("\r\n{0} : {1}",Data.Res.RS.AUDIT_POLICY_NUMBER, _ed.Adm.CoverageLossInfo.Policy);
                insuredInfo += string.Format("\r\n{0} : {1}", Data.Res.RS.GLOBAL_CLAIM_NUMBER, _ed.Adm.CoverageLossInfo.Claim);
            return insuredInfo;
        }

        /// <summary>
        /// Converts a collaboration import type to the import info type.
        /// </summary>
        /// <param name="importType">The import type.</param>
        /// <returns>The corresponding import info.</returns>
        private static CollabImportInfo ImportTypeToImportInfo(CollaborationImportType importType)
        {
            CollabImportInfo info = CollabImportInfo.None;
            switch (importType)
            {
                case CollaborationImportType.AdditionalInfo:
                    info = CollabImportInfo.DocInfo;
                    break;
                case CollaborationImportType.Receipts:
                    info = CollabImportInfo.EstInfo;
                    break;
            }

            return info;
        }

        #endregion
    }
}
