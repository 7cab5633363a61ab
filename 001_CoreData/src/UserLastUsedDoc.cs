/*
 * Holds a user's last-used settings as attributes of a USER_LAST_USED element, read and written
 * through the base document's typed Read and Write calls. The static tags name the attributes. The
 * members here cover the country, the speech-audio flag and a lazily created document-merge-lists
 * child. DestroySubElements clears the cached child wrappers so that later access rebuilds them
 * from the current XML.
 */
using Core.Sys;
using Core.Sys.File;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.SpecOp;
using Core.Sys.XactDocs;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.SupportFunc.MiscLib;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class UserLastUsedDoc : XactDoc
    {
        #region static members
        /// <summary>
        /// Each tag is looked up once when the type loads. Its string is the attribute or element
        /// name used in the stored XML.
        /// </summary>
        private static readonly XMLTag TagId = XMLTagStrings.GetTag( "USER_LAST_USED" );
        private static readonly XMLTag AttrLibrariedXaSearchProfile = XMLTagStrings.GetTag("LibrariedXaSearchProfile");
        private static readonly XMLTag AttrLibrariedXaSearchIsCollaboration = XMLTagStrings.GetTag("LibrariedXaSearchIsCollaboration");
        private static readonly XMLTag AttrSpeechAudio = XMLTagStrings.GetTag("EnableSpeechAudio");
        private static readonly XMLTag AttrProjectProfile = XMLTagStrings.GetTag( "ProjectProfile" );
        private static readonly XMLTag AttrEstKey = XMLTagStrings.GetTag( "EstKey" );
        private static readonly XMLTag AttrXvInt = XMLTagStrings.GetTag( "XVInt" );
        private static readonly XMLTag AttrCountry = XMLTagStrings.GetTag("Country");
        private static readonly XMLTag AttrPlcountry = XMLTagStrings.GetTag("plCountry");
        private static readonly XMLTag AttrPlstate = XMLTagStrings.GetTag("plState");
        private static readonly XMLTag AttrPlcity = XMLTagStrings.GetTag("plCity");
        private static readonly XMLTag AttrPlzip = XMLTagStrings.GetTag("plZip");
        private static readonly XMLTag AttrDataTransferPath = XMLTagStrings.GetTag( "DataXferPath" );
        private static readonly XMLTag AttrDashboardWindowPositionTopLeftPanelWidth = XMLTagStrings.GetTag( "DashboardWindowPositionTopLeftPanelWidth" );
        private static readonly XMLTag AttrDashboardWindowPositionTopPanelHeight = XMLTagStrings.GetTag( "DashboardWindowPositionTopPanelHeight" );
        private static readonly XMLTag AttrSchedulePhase = XMLTagStrings.GetTag( "SchedulePhase" );
        private static readonly XMLTag AttrDataXfrBackupPath = XMLTagStrings.GetTag( "dataXfrBackupPath" );
        private static readonly XMLTag AttrRemoteProjectFilter = XMLTagStrings.GetTag( "RemoteProjectFilter" );
        private static readonly XMLTag AttrProjectFilter = XMLTagStrings.GetTag( "ProjectFilter" );
        private static readonly XMLTag AttrXaInboxFilter = XMLTagStrings.GetTag( "XAInboxFilter" );
        private static readonly XMLTag AttrXaOutboxFilter = XMLTagStrings.GetTag( "XAOutboxFilter" );
        private static readonly XMLTag AttrXaSentFilter = XMLTagStrings.GetTag( "XASentFilter" );
        private static readonly XMLTag AttrXaMessagesFilter = XMLTagStrings.GetTag( "XAMessagesFilter" );
        private static readonly XMLTag AttrDontAttachValPdf = XMLTagStrings.GetTag( "DontAttachValPdf" );
        private static readonly XMLTag AttrAnnotationsSet = XMLTagStrings.GetTag("AnnotationsSet");
        private static readonly XMLTag AttrLossRecapIsPinned = XMLTagStrings.GetTag("LossRecapPinned");
        private static readonly XMLTag AttrLossRecapHeight = XMLTagStrings.GetTag("LossRecapHeight");
        private static readonly XMLTag AttrExportWithAnnotations = XMLTagStrings.GetTag("ExportWithAnnotations");
        private static readonly XMLTag AttrShowFolderTree = XMLTagStrings.GetTag("ShowFolderTree");
        private static readonly XMLTag AttrDefaultTakenBy = XMLTagStrings.GetTag("DefaultTakenBy");

        /// <summary>
        /// DocumentMergeLists Document
        /// </summary>
        private DocumentMergeListsDoc _docMergeLists;
        /// <summary>
        /// Cached child wrapper, cleared together with _docMergeLists in DestroySubElements.
        /// </summary>
        private AnnotationDoc _annotationSettings;

        #endregion

        /// <summary>
        /// Creates an empty document under the USER_LAST_USED element without writing any defaults.
        /// </summary>
        public UserLastUsedDoc()
            : base( TagId )
        {
        }

        /// <summary>
        /// Write-only: the value is stored under the Country attribute, and there is no getter here
        /// to read it back.
        /// </summary>
        public CountryType Country
        {
            set
            {
                Write(AttrCountry, value);
            }
        }

        /// <summary>
        /// Stored as a boolean under EnableSpeechAudio. For a missing attribute the getter returns
        /// whatever ReadBool gives.
        /// </summary>
        public bool EnableSpeechAudio
        {
            get 
            {
                return ReadBool(AttrSpeechAudio); 
            }

            set 
            {
                Write(AttrSpeechAudio, value);
            }
        }

        [NotNull]
        public DocumentMergeListsDoc DocumentMergeLists
        {
            // Built on first access with this document as owner, then cached until
            // DestroySubElements runs.
            get { return _docMergeLists ?? (_docMergeLists = new DocumentMergeListsDoc( this )); }
        }

        /// <summary>
        /// Drops both cached child wrappers so they are recreated against the current XML on next
        /// use.
        /// </summary>
        protected override void DestroySubElements()
        {
            _docMergeLists = null;
            _annotationSettings = null;
        }
    }
}
