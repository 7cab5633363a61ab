/*
 * Keeps a user's last-used settings in one USER_LAST_USED element. Most properties map one
 * attribute to a string, int, bool, double or country value through the base class's typed Read
 * and Write helpers. Two child documents, document merge lists and annotation settings, are
 * created lazily with this document as parent and cached until DestroySubElements clears them. A
 * few members add logic of their own. PLCountry falls back across attributes, and ShowFolderTree
 * reads as true when unset. Assigning annotation settings also sets a flag recording that they
 * were set.
 */
using System;
using Core.Sys;
using Core.Data.Res;

namespace Core.Data
{
    /// <summary>Stores global information about last used resources.</summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class UserLastUsedDoc : XactDoc
    {
        /// <summary>Constructs an empty document instance.</summary>
        public UserLastUsedDoc()
            : base(TAG_ID)
        { }
        /// <summary>Creates an instance that is a clone of <paramref name="peer"/>.</summary>
        /// <param name="peer">Source.</param>
        public UserLastUsedDoc([NotNull] UserLastUsedDoc peer)
            : base(peer)
        { }
        /// <summary>Creates an instance that is an element of <paramref name="parent"/>.</summary>
        /// <param name="parent">Parent doc.</param>
        public UserLastUsedDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        { }

        /// <summary>
        /// Declared below the constructors that pass it to the base class; static initialisers run
        /// before any instance is built, so base(TAG_ID) still receives the tag.
        /// </summary>
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("USER_LAST_USED");

        /// <summary>
        /// Each name below backs one property of this class. ATTR_ANNOTATIONS_SET backs the
        /// HasAnnotationSettings flag, not the annotation child document.
        /// </summary>
        private static readonly XMLTag ATTR_SPEECH_AUDIO = XMLTagStrings.GetTag("EnableSpeechAudio");
        private static readonly XMLTag ATTR_PROJECT_PROFILE = XMLTagStrings.GetTag("ProjectProfile");
        private static readonly XMLTag ATTR_PROJECT = XMLTagStrings.GetTag("Project");
        private static readonly XMLTag ATTR_XV_INT = XMLTagStrings.GetTag("XVInt");
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("Country");
        private static readonly XMLTag ATTR_PLCOUNTRY = XMLTagStrings.GetTag("plCountry");
        private static readonly XMLTag ATTR_PLSTATE = XMLTagStrings.GetTag("plState");
        private static readonly XMLTag ATTR_PLZIP = XMLTagStrings.GetTag("plZip");
        private static readonly XMLTag ATTR_DATA_TRANSFER_PATH = XMLTagStrings.GetTag("DataXferPath");
        private static readonly XMLTag ATTR_DASHBOARD_WINDOW_POSITION_TOP_LEFT_PANEL_WIDTH = XMLTagStrings.GetTag("DashboardWindowPositionTopLeftPanelWidth");
        private static readonly XMLTag ATTR_DASHBOARD_WINDOW_POSITION_TOP_PANEL_HEIGHT = XMLTagStrings.GetTag("DashboardWindowPositionTopPanelHeight");
        private static readonly XMLTag ATTR_SCHEDULE_PHASE = XMLTagStrings.GetTag("SchedulePhase");
        private static readonly XMLTag ATTR_DATA_XFR_BACKUP_PATH = XMLTagStrings.GetTag("dataXfrBackupPath");
        private static readonly XMLTag ATTR_REMOTE_PROJECT_FILTER = XMLTagStrings.GetTag("RemoteProjectFilter");
        private static readonly XMLTag ATTR_PROJECT_FILTER = XMLTagStrings.GetTag("ProjectFilter");
        private static readonly XMLTag ATTR_XA_INBOX_FILTER = XMLTagStrings.GetTag("XAInboxFilter");
        private static readonly XMLTag ATTR_XA_OUTBOX_FILTER = XMLTagStrings.GetTag("XAOutboxFilter");
        private static readonly XMLTag ATTR_XA_SENT_FILTER = XMLTagStrings.GetTag("XASentFilter");
        private static readonly XMLTag ATTR_XA_MESSAGES_FILTER = XMLTagStrings.GetTag("XAMessagesFilter");
        private static readonly XMLTag ATTR_DONT_ATTACH_VAL_PDF = XMLTagStrings.GetTag("DontAttachValPdf");
        private static readonly XMLTag ATTR_ANNOTATIONS_SET = XMLTagStrings.GetTag("AnnotationsSet");
        private static readonly XMLTag ATTR_LOSS_RECAP_IS_PINNED = XMLTagStrings.GetTag("LossRecapPinned");
        private static readonly XMLTag ATTR_LOSS_RECAP_HEIGHT = Core.Sys.XMLTagStrings.GetTag("LossRecapHeight");
        private static readonly XMLTag ATTR_EXPORT_WITH_ANNOTATIONS = XMLTagStrings.GetTag("ExportWithAnnotations");
        private static readonly XMLTag ATTR_SHOW_FOLDER_TREE = XMLTagStrings.GetTag("ShowFolderTree");
        // Named by 103 (Ixrerio.MP.ControlCenter: the project list's name column and the librarian search), which no
        // version of the document held; attributes as their neighbours.
        private static readonly XMLTag ATTR_PROJECT_LIST_NAME_COLUMN = XMLTagStrings.GetTag("ProjectListNameColumn");
        private static readonly XMLTag ATTR_LIBRARIED_XA_SEARCH_IS_COLLABORATION = XMLTagStrings.GetTag("LibrariedXaSearchIsCollaboration");
        private static readonly XMLTag ATTR_LIBRARIED_XA_SEARCH_PROFILE = XMLTagStrings.GetTag("LibrariedXaSearchProfile");
        private static readonly XMLTag ATTR_DEFAULT_TAKEN_BY = XMLTagStrings.GetTag("DefaultTakenBy");

        /// <summary>Last used project profile, only from the project area</summary>
        public string ProjectProfile
        {
            get { return ReadString(ATTR_PROJECT_PROFILE); }
            set { Write(ATTR_PROJECT_PROFILE, value); }
        }
        
        /// <summary>
        /// Stored and returned exactly as given; this class does not check it against any project
        /// list.
        /// </summary>
        public string Project
        {
            get { return ReadString(ATTR_PROJECT); }
            set { Write(ATTR_PROJECT, value); }
        }

        /// <summary>
        /// Read through ReadInt, so an unset attribute yields whatever ReadInt returns for a
        /// missing value; this class applies no default or range of its own.
        /// </summary>
        public int DashboardWindowPositionTopLeftPanelWidth
        {
            get { return ReadInt(ATTR_DASHBOARD_WINDOW_POSITION_TOP_LEFT_PANEL_WIDTH); }
            set { Write(ATTR_DASHBOARD_WINDOW_POSITION_TOP_LEFT_PANEL_WIDTH, value); }
        }

        /// <summary>
        /// Paired with the width above; both are plain integer attributes with no validation here.
        /// </summary>
        public int DashboardWindowPositionTopPanelHeight
        {
            get { return ReadInt(ATTR_DASHBOARD_WINDOW_POSITION_TOP_PANEL_HEIGHT); }
            set { Write(ATTR_DASHBOARD_WINDOW_POSITION_TOP_PANEL_HEIGHT, value); }
        }

        /// <summary>Which name column the dashboard's project list shows (0, the default, is the one combined column)</summary>
        public int ProjectListNameColumn
        {
            get { return ReadInt(ATTR_PROJECT_LIST_NAME_COLUMN); }
            set { Write(ATTR_PROJECT_LIST_NAME_COLUMN, value); }
        }

        /// <summary>Whether the last librarian assignment search was for a collaboration</summary>
        public bool LibrariedXaSearchIsCollaboration
        {
            // Stored beside LibrariedXaSearchProfile; this class does not tie the two together, so
            // each is written on its own.
            get { return ReadBool(ATTR_LIBRARIED_XA_SEARCH_IS_COLLABORATION); }
            set { Write(ATTR_LIBRARIED_XA_SEARCH_IS_COLLABORATION, value); }
        }

        /// <summary>The profile the last librarian assignment search used</summary>
        public string LibrariedXaSearchProfile
        {
            get { return ReadString(ATTR_LIBRARIED_XA_SEARCH_PROFILE); }
            set { Write(ATTR_LIBRARIED_XA_SEARCH_PROFILE, value); }
        }

        /// <summary>The default Jalterel interviewer</summary>
        public string XVInterviewer
        {
            get { return ReadString(ATTR_XV_INT); }
            set { Write(ATTR_XV_INT, value); }
        }

        /// <summary>
        /// The default country
        /// </summary>
        /// <value>The country.</value>
        public CountryType Country
        {
            // Also the second step of PLCountry's fallback. Changing it changes what PLCountry
            // returns while the plCountry attribute is unset.
            get { return ReadCountry(ATTR_COUNTRY); }
            set { Write(ATTR_COUNTRY, value); }
        }

        public CountryType PLCountry
        {
            get
            {
                // Falls back first to the general default country and then to the resource
                // default, so this getter never returns CountryType.UNKNOWN unless that resource code
                // maps to None.
                var country = ReadCountry(ATTR_PLCOUNTRY);
                // First fallback: the general Country attribute.
                if (country == CountryType.UNKNOWN)
                    country = ReadCountry(ATTR_COUNTRY);
                // Last fallback: the resource code RS.DEFAULT_PL_COUNTRY, turned into a
                // CountryType by CountryCode.GetFromCode.
                if (country == CountryType.UNKNOWN)
                    country = CountryCode.GetFromCode(RS.DEFAULT_PL_COUNTRY);
                return country;
            }
            // Writes only plCountry, so a value read before the first write may have come from
            // Country or the resource default.
            set { Write(ATTR_PLCOUNTRY, value); }
        }

        public string PLState
        {
            // Unlike PLCountry, PLState and PLZip have no fallback and return the stored attribute
            // as it is.
            get { return ReadString(ATTR_PLSTATE); }
            set { Write(ATTR_PLSTATE, value); }
        }

        public string PLZip
        {
            get { return ReadString(ATTR_PLZIP); }
            set { Write(ATTR_PLZIP, value); }
        }

        public bool EnableSpeechAudio
        {
            // A plain bool attribute, read through ReadBool like the other flags here.
            get { return ReadBool(ATTR_SPEECH_AUDIO); }
            set { Write(ATTR_SPEECH_AUDIO, value); }
        }

        /// <summary>
        /// The Data Transfer Path set in the Post-Export dialog
        /// </summary>
        public string DataTransferPath
        {
            get { return ReadString(ATTR_DATA_TRANSFER_PATH); }
            set { Write(ATTR_DATA_TRANSFER_PATH, value); }
        }

        /// <summary>
        /// The last used Phase ID
        /// </summary>
        public string SchedulePhase
        {
            get { return ReadString(ATTR_SCHEDULE_PHASE); }
            set { Write(ATTR_SCHEDULE_PHASE, value); }
        }

        public string DataXferBackupPath
        {
            // Kept in its own attribute, separate from DataTransferPath; neither path is checked
            // or created by this class.
            get { return ReadString(ATTR_DATA_XFR_BACKUP_PATH); }
            set { Write(ATTR_DATA_XFR_BACKUP_PATH, value); }
        }

        public string RemoteProjectFilter
        {
            // The filter properties store their text as given; this class neither parses nor
            // validates it.
            get { return ReadString(ATTR_REMOTE_PROJECT_FILTER); }
            set { Write(ATTR_REMOTE_PROJECT_FILTER, value); }
        }

        public string ProjectFilter
        {
            get { return ReadString(ATTR_PROJECT_FILTER); }
            set { Write(ATTR_PROJECT_FILTER, value); }
        }

        public string XAInboxFilter
        {
            // One attribute for each mailbox view (inbox, outbox, sent, messages), so each view
            // keeps its own filter.
            get { return ReadString(ATTR_XA_INBOX_FILTER); }
            set { Write(ATTR_XA_INBOX_FILTER, value); }
        }

        public string XAOutboxFilter
        {
            get { return ReadString(ATTR_XA_OUTBOX_FILTER); }
            set { Write(ATTR_XA_OUTBOX_FILTER, value); }
        }

        public string XASentFilter
        {
            get { return ReadString(ATTR_XA_SENT_FILTER); }
            set { Write(ATTR_XA_SENT_FILTER, value); }
        }

        public string XAMessagesFilter
        {
            get { return ReadString(ATTR_XA_MESSAGES_FILTER); }
            set { Write(ATTR_XA_MESSAGES_FILTER, value); }
        }

        /// <summary>
        /// Boolean is the same type as bool, so this reads and writes like the other flags.
        /// </summary>
        public Boolean DontAttachValuationPdf
        {
            get { return ReadBool(ATTR_DONT_ATTACH_VAL_PDF); }
            set { Write(ATTR_DONT_ATTACH_VAL_PDF, value); }
        }

        public Boolean LossRecapIsPinned
        {
            get { return ReadBool(ATTR_LOSS_RECAP_IS_PINNED); }
            set { Write(ATTR_LOSS_RECAP_IS_PINNED, value); }
        }

        public Double LossRecapHeight
        {
            // The only double attribute here, read through ReadDouble.
            get { return ReadDouble(ATTR_LOSS_RECAP_HEIGHT); }
            set { Write(ATTR_LOSS_RECAP_HEIGHT, value); }
        }

        /// <summary>
        /// Cached child; null until first read and reset by DestroySubElements.
        /// </summary>
        private DocumentMergeListsDoc _docMergeLists;
        [NotNull]
        public DocumentMergeListsDoc DocumentMergeLists
        {
            // Created on first read with this document as parent, so the merge lists sit inside
            // this element.
            get { return _docMergeLists ?? (_docMergeLists = new DocumentMergeListsDoc(this)); }
            // Copies the given lists into the existing child through Assign instead of storing the
            // passed object.
            set { DocumentMergeLists.Assign(value); }
        }

        private AnnotationDoc _annotationSettings;
        [NotNull]
        public AnnotationDoc AnnotationSettings
        {
            // Creating the child on a read does not set HasAnnotationSettings, so a lazily made
            // empty child stays apart from settings that were actually assigned.
            get { return _annotationSettings ?? (_annotationSettings = new AnnotationDoc(this)); }
            set
            {
                AnnotationSettings.Assign(value);
                // Assigning settings raises the flag that the getter's lazy creation leaves alone.
                HasAnnotationSettings = true;
            }
        }
        
        public bool HasAnnotationSettings
        {
            // Only the AnnotationSettings setter in this class sets this flag to true; it can also
            // be written directly.
            get { return ReadBool(ATTR_ANNOTATIONS_SET); }
            set { Write(ATTR_ANNOTATIONS_SET, value); }
        }

        public bool ExportWithAnnotations
        {
            get { return ReadBool(ATTR_EXPORT_WITH_ANNOTATIONS); }
            set { Write(ATTR_EXPORT_WITH_ANNOTATIONS, value); }
        }

        /// <summary>Whether the user wants the "old" three pane view (show the folder tree)</summary>
        public bool ShowFolderTree
        {
            get
            {
                // An absent attribute counts as true, so a user who never chose a setting gets the
                // folder tree; once the attribute exists, ReadBool decides.
                if (!AttributeExists(ATTR_SHOW_FOLDER_TREE))
                {
                    return true;
                }
                return ReadBool(ATTR_SHOW_FOLDER_TREE);
            }

            // Uses WriteEmptyIsSig, unlike the other setters in this class, which use Write.
            set { WriteEmptyIsSig(ATTR_SHOW_FOLDER_TREE, value); }
        }

        public string DefaultTakenBy
        {
            get { return ReadString(ATTR_DEFAULT_TAKEN_BY); }
            set { Write(ATTR_DEFAULT_TAKEN_BY, value); }
        }

        public void Assign([NotNull] UserLastUsedDoc peer)
        {
            // Narrows the base Assign to a UserLastUsedDoc peer and adds no steps of its own.
            base.Assign(peer);
        }

        protected override void DestroySubElements()
        {
            // Drops both cached child wrappers, so the next read of either property creates it
            // again with this document as parent.
            _docMergeLists = null;
            _annotationSettings = null;
        }
    }
}
