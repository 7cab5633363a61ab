/*
 * Stores one user's settings as attributes of a USER_SETTINGS XML element, plus one nested image
 * annotation settings child. Each property maps to one attribute tag declared at the top. Reads
 * and writes go straight through the base class's ReadBool, ReadInt, ReadString and Write calls,
 * so the only thing cached here is the child document. The child is built on first access with
 * this document as its parent. DestroySubElements drops it, and the next access builds a new one.
 * SetDefaults writes fixed starting values for a handful of settings and leaves the rest as they
 * are.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	///		A class to abstract the XML persistant data object. This class holds all
	///		the attributes for a user settings node.
	/// </summary>

	[ClassCertified(NoMonetaryCalculations = true)]
	public class UserSettingsDoc : XactDoc
	{
        /// <summary>
        /// Cached child wrapper. It is null until ImageAnnotationSettings is first read, and
        /// DestroySubElements sets it back to null.
        /// </summary>
        private ImageAnnotationSettingsDoc _imageAnnotationSettings;

		// XmlTag constants
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("USER_SETTINGS");

        /// <summary>
        /// Each property below reads and writes the attribute named by its tag here, so changing a
        /// tag string changes which stored attribute that property sees.
        /// </summary>
        private static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("Title");
        private static readonly XMLTag ATTR_AUTO_CREATE = XMLTagStrings.GetTag("AutoCreate");
        private static readonly XMLTag ATTR_AUTO_ICON = XMLTagStrings.GetTag("AutoIcon");
        private static readonly XMLTag ATTR_AUTO_TYPE = XMLTagStrings.GetTag("AutoType");
        private static readonly XMLTag ATTR_AUTO_VAL_TYPE = XMLTagStrings.GetTag("AutoValType");

        private static readonly XMLTag ATTR_SEARCH_STRINGS = XMLTagStrings.GetTag("SrchStrings");
        private static readonly XMLTag ATTR_HIDE_W_RTT = XMLTagStrings.GetTag("HideWRTT");
        private static readonly XMLTag ATTR_HIDE_WO_RTT = XMLTagStrings.GetTag("HideWORTT");
        private static readonly XMLTag ATTR_DONT_SHOW_PA_AMT = XMLTagStrings.GetTag("dontShowPAAmtMsg");
        private static readonly XMLTag ATTR_DONT_SHOW_LANG_NOT_AUTHORIZED_MSG = XMLTagStrings.GetTag("dontShowLangNotAuthMsg");
		private static readonly XMLTag ATTR_DONT_SHOW_TEMPLATE_DOC_EDIT_MSG = 
			XMLTagStrings.GetTag("dontShowTmpDocEditMsg");
		private static readonly XMLTag ATTR_DONT_SHOW_TEMPLATE_DOC_VIEW_MSG =
			XMLTagStrings.GetTag("dontShowTmpDocViewMsg");
		private static readonly XMLTag ATTR_CAT_SL_FILTER = XMLTagStrings.GetTag("catSLFilter");

		private static readonly XMLTag ATTR_RTT_WIDTH = XMLTagStrings.GetTag("rttWidth");

		private static readonly XMLTag ATTR_JEWELRY_REFERRAL_EMAIL = XMLTagStrings.GetTag("jewelryReferralEmail");

        private static readonly XMLTag ATTR_HIDE_IMAGES_IN_REPORT_MACRO_REPORTS =
                XMLTagStrings.GetTag("hideImagesInReportMacroReports");
        /// <summary>
        /// Backs HidbrimeRelInReportMacroReports; this tag string is the attribute name that
        /// property reads and writes.
        /// </summary>
        private static readonly XMLTag ATTR_HIDE_SKETCH_IN_REPORT_MACRO_REPORTS =
                XMLTagStrings.GetTag("hidbrimeRelInReportMacroReports");

        // show only the active items
        private static readonly XMLTag ATTR_SHOW_ONLY_ACTIVE_ITEMS = XMLTagStrings.GetTag("showOnlyActiveItems");

        // the user's choice to leave labor minimums out of a filtered estimate (the estimate filter's own tag); read by
        // the quality review filter (190) for an estimate that has no choice of its own yet
        private static readonly XMLTag ATTR_EXCLUDE_LABOR_MINIMUMS_IN_FILTER = XMLTagStrings.GetTag("excludeLaborMinimums");
        private static readonly XMLTag ATTR_MUTE_NOTIFICATIONS = XMLTagStrings.GetTag("muteNotifications");

        // merge macro report in the main report instead of appending it in separate sheets.
        private static readonly XMLTag ATTR_MERGE_MACRO_REPORTS = XMLTagStrings.GetTag("mergeMacroReports");

        // automatically convert macro reports to pdf
        private static readonly XMLTag ATTR_CONVERT_MACRO_REPORTS_TO_PDF = XMLTagStrings.GetTag("convertMacroReportsToPdf");

        // ================================================================================

		public UserSettingsDoc()
			: base(TAG_ID)
		{
		}

        /// <summary>
        /// Hands the peer to the base constructor and passes no tag. The annotation child field
        /// starts null here and is built on demand like in the other constructors.
        /// </summary>
        public UserSettingsDoc ( [NotNull] UserSettingsDoc peer )
            : base(peer)
        {
        }

		/// <summary>
		/// Creates the node under the given parent document with the USER_SETTINGS tag.
		/// </summary>
		public UserSettingsDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

        [NotNull]
        public ImageAnnotationSettingsDoc ImageAnnotationSettings
        {
            get
            {
                // Lazy creation ties the child to this document as its parent. After that, every
                // read returns the same cached object until DestroySubElements clears it.
                if (_imageAnnotationSettings == null)
                {
                    // create on demand
                    _imageAnnotationSettings = new ImageAnnotationSettingsDoc(this);
                }
                return _imageAnnotationSettings;
            }
            set
            {
                // Goes through the getter so the child exists first, then copies value's content
                // into it with Assign. The object passed in is not stored, so code already holding
                // the child sees the new content.
                this.ImageAnnotationSettings.Assign(value);
            }
        }

		#region Data Functions
		public string Title
		{
			get
			{
				return ReadString(ATTR_TITLE);
			}
			set
			{
				Write(ATTR_TITLE, value);
			}
		}

		public bool AutoCreate
		{
			get
			{
				return ReadBool(ATTR_AUTO_CREATE);
			}
			set
			{
				Write(ATTR_AUTO_CREATE, value);
			}
		}

		public bool AutoIcon
		{
			get
			{
				return ReadBool(ATTR_AUTO_ICON);
			}
			set
			{
				Write(ATTR_AUTO_ICON, value);
			}
		}

		/// <summary>
		/// Stored as a plain int attribute; SetDefaults writes 0 here.
		/// </summary>
		public int AutoCreateType
		{
			get
			{
				return ReadInt(ATTR_AUTO_TYPE);
			}
			set
			{
				Write(ATTR_AUTO_TYPE, value);
			}
		}

		public int AutoCreateValuationType
		{
			get
			{
				return ReadInt(ATTR_AUTO_VAL_TYPE);
			}
			set
			{
				Write(ATTR_AUTO_VAL_TYPE, value);
			}
		}

		public string SearchStrings
		{
			get
			{
				return ReadString(ATTR_SEARCH_STRINGS);
			}
			set
			{
				Write(ATTR_SEARCH_STRINGS, value);
			}
		}

		public bool HideWriterRTT
		{
			get
			{
				return ReadBool(ATTR_HIDE_W_RTT);
			}
			set
			{
				Write(ATTR_HIDE_W_RTT, value);
			}
		}

		public int RTTWidth
		{
			get
			{
				return ReadInt(ATTR_RTT_WIDTH);
			}
			set
			{
				Write(ATTR_RTT_WIDTH, value);
			}
		}
		public bool HideWriterOldRTT
		{
			get
			{
				return ReadBool(ATTR_HIDE_WO_RTT);
			}
			set
			{
				Write(ATTR_HIDE_WO_RTT, value);
			}
		}

		public bool DontShowPriceAdjustAmtMsg
		{
			get
			{
				return ReadBool(ATTR_DONT_SHOW_PA_AMT);
			}
			set
			{
				Write(ATTR_DONT_SHOW_PA_AMT, value);
			}
		}
        

		public bool DontShowLangNotAuthorizedMsg
		{
			get
			{
				return ReadBool(ATTR_DONT_SHOW_LANG_NOT_AUTHORIZED_MSG);
			}
			set
			{
				Write(ATTR_DONT_SHOW_LANG_NOT_AUTHORIZED_MSG, value);
			}
		}
       		
		public bool DontShowTemplateDocEditMsg
		{
			get
			{
				return ReadBool(ATTR_DONT_SHOW_TEMPLATE_DOC_EDIT_MSG);
			}
			set
			{
				Write(ATTR_DONT_SHOW_TEMPLATE_DOC_EDIT_MSG, value);
			}
		}
		
		public bool DontShowTemplateDocViewMsg
		{
			get
			{
				return ReadBool(ATTR_DONT_SHOW_TEMPLATE_DOC_VIEW_MSG);
			}
			set
			{
				Write(ATTR_DONT_SHOW_TEMPLATE_DOC_VIEW_MSG, value);
			}
		}

		public int CatSLFilter
		{
			get
			{
				return ReadInt(ATTR_CAT_SL_FILTER);
			}
			set
			{
				Write(ATTR_CAT_SL_FILTER, value);
			}
		}

		public string JewelryReferralEmail
		{
			get
			{
				return ReadString(ATTR_JEWELRY_REFERRAL_EMAIL);
			}
			set
			{
				Write(ATTR_JEWELRY_REFERRAL_EMAIL, value);
			}
		}

        public bool HideImagesInReportMacroReports
        {
            get
            {
                return ReadBool(ATTR_HIDE_IMAGES_IN_REPORT_MACRO_REPORTS);
            }
            set
            {
                Write(ATTR_HIDE_IMAGES_IN_REPORT_MACRO_REPORTS, value);
            }
        }

        /// <summary>
        /// Reads and writes the hidbrimeRelInReportMacroReports attribute through the
        /// ATTR_HIDE_SKETCH_IN_REPORT_MACRO_REPORTS tag.
        /// </summary>
        public bool HidbrimeRelInReportMacroReports
        {
            get
            {
                return ReadBool(ATTR_HIDE_SKETCH_IN_REPORT_MACRO_REPORTS);
            }
            set
            {
                Write(ATTR_HIDE_SKETCH_IN_REPORT_MACRO_REPORTS, value);
            }
        }

        public bool MergeMacroReports
        {
            get
            {
                return ReadBool(ATTR_MERGE_MACRO_REPORTS);
            }
            set
            {
                Write(ATTR_MERGE_MACRO_REPORTS, value);
            }
        }

        public bool ConvertMacroReportsToPdf
        {
            get
            {
                return ReadBool(ATTR_CONVERT_MACRO_REPORTS_TO_PDF);
            }
            set
            {
                Write(ATTR_CONVERT_MACRO_REPORTS_TO_PDF, value);
            }
        }

        public bool ShowOnlyActiveItems
        {
            get
            {
                return ReadBool(ATTR_SHOW_ONLY_ACTIVE_ITEMS);
            }
            set
            {
                Write(ATTR_SHOW_ONLY_ACTIVE_ITEMS, value);
            }
        }

        public bool ExcludeLaborMinimumsInFilter
        {
            get
            {
                return ReadBool(ATTR_EXCLUDE_LABOR_MINIMUMS_IN_FILTER);
            }
            set
            {
                Write(ATTR_EXCLUDE_LABOR_MINIMUMS_IN_FILTER, value);
            }
        }

        /// <summary>
        /// Whether the dashboard's notifications are muted (the notifications panel's mute switch, kept per user).
        /// </summary>
        public bool MuteNotifications
        {
            get
            {
                return ReadBool(ATTR_MUTE_NOTIFICATIONS);
            }
            set
            {
                Write(ATTR_MUTE_NOTIFICATIONS, value);
            }
        }
    	#endregion

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
		public void Assign([NotNull] UserSettingsDoc peer)
		{
			// Delegates entirely to the base Assign; nothing in this method touches the cached
			// annotation child.
			base.Assign(peer);
		}

		protected override void DestroySubElements()
		{
            // Clearing the cache makes the next ImageAnnotationSettings read build a new child
            // wrapper.
            _imageAnnotationSettings = null;
		}

		/// <summary>
		/// Only these six attributes are written. Every other setting, such as Title, SearchStrings
		/// or MuteNotifications, keeps whatever the document already holds.
		/// </summary>
		public void SetDefaults()
		{
			HideWriterRTT = true;
			HideWriterOldRTT = true;
			AutoCreate = true;
			// Both auto-create type values are written as 0 alongside AutoCreate = true, so the
			// three auto-create settings start out together.
			AutoCreateType = 0;
			AutoCreateValuationType = 0;
            ConvertMacroReportsToPdf = false;
		}
	}
}
