/*
 * Keeps a set of interface settings as attributes on one XML element tagged JALTEREL_UI. Each
 * property reads or writes its own attribute through the inherited XactDoc helpers and has no
 * backing field, so the element is the only state and a set is seen by the next get. SetDefaults
 * fills a starting set of values in one pass. The three constructors decide whether the element
 * stands alone, copies a peer or sits under a parent document.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data {
	/// <summary>
	/// Used as a container for user interface settings.
	/// </summary>
	public class JalterelUIDoc : XactDoc {

		#region Tag/Attribute references

		/// <summary>
		/// Tags are resolved once per type from their string names and shared by every instance;
		/// changing one of these strings changes which attribute a property reads, so values stored
		/// under the old name are no longer found.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JALTEREL_UI");
		private static readonly XMLTag ATTR_INITIALIZED = XMLTagStrings.GetTag("initialized");
		private static readonly XMLTag ATTR_WIN_INFO = XMLTagStrings.GetTag("winInfo");
		private static readonly XMLTag ATTR_LAST_PAGE = XMLTagStrings.GetTag("lastPage");
		private static readonly XMLTag ATTR_PROJ_MAN_LAST_PAGE = XMLTagStrings.GetTag("projManLastPage");
		private static readonly XMLTag ATTR_HIDE_RTT = XMLTagStrings.GetTag("hideRTT");
		private static readonly XMLTag ATTR_RTT_WIDTH = XMLTagStrings.GetTag("RTTWidth");
		private static readonly XMLTag ATTR_STATUS_BAR = XMLTagStrings.GetTag("statusBar");
		private static readonly XMLTag ATTR_SHOW_XACTNET_ON_STARTUP = XMLTagStrings.GetTag("ShowXactNetOnStartup");
		private static readonly XMLTag ATTR_PROJECTS_DOCKING_STATE = XMLTagStrings.GetTag("ProjectsDockingState");
		private static readonly XMLTag ATTR_DASHBOARD_DOCKING_STATE = XMLTagStrings.GetTag("DashboardDockingState");
		private static readonly XMLTag ATTR_PROJECT_PREVIEW_TYPE = XMLTagStrings.GetTag("ProjectPreviewType");
        private static readonly XMLTag ATTR_DASHBOARD_PROJECT_PREVIEW_TYPE = XMLTagStrings.GetTag("DashboardProjectPreviewType");
		private static readonly XMLTag ATTR_DASHBOARD_LAYOUT = XMLTagStrings.GetTag("DashboardLayout");
		private static readonly XMLTag ATTR_DASHBOARD_PROJECT_PREVIEW_HIDDEN = XMLTagStrings.GetTag("IsDashboardProjectPreviewHidden");
		private static readonly XMLTag ATTR_PROJECT_CENTER_LAYOUT = XMLTagStrings.GetTag("ProjectCenterLayout");
		private static readonly XMLTag ATTR_PROJECT_PREVIEW_HIDDEN = XMLTagStrings.GetTag("IsProjectPreviewHidden");
        private static readonly XMLTag ATTR_PREFERENCES_LAST_PROFILE = XMLTagStrings.GetTag("LastPreferencesProfile");
	    private static readonly XMLTag ATTR_PREFERENCES_LAST_USERSET = XMLTagStrings.GetTag("LastPreferencesUserSet");
        private static readonly XMLTag ATTR_PREFERENCES_ENVIRONMENT_DEFAULT = XMLTagStrings.GetTag("IsEnvironmentDefault");

		#endregion
		#region Private data and Constructors

		/// <summary>
		/// Creates a standalone JALTEREL_UI element; the parent overload places the same tag under
		/// an existing document, and the peer overload hands the source to the base copy
		/// constructor.
		/// </summary>
		public JalterelUIDoc(): base(TAG_NAME) { }

		public JalterelUIDoc(JalterelUIDoc peer) : base(peer) { }

		public JalterelUIDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		#endregion

		#region Properties
		/// <summary>
		/// Writes the baseline values first, then any company-type values; Initialized,
		/// ProjManLastPage, RTTWidth, the docking states, layouts, hidden flags and preference
		/// fields are not touched and keep whatever they held.
		/// </summary>
		public void SetDefaults(CompanyTypeEnum companyType) {
			this.WinInfo = new WindowInfo();
			this.LastPage = 0;
			this.HideRTT = false;
			this.StatusBar = true;
			this.ShowXactNetOnStartup = true;

			// Only the Documents type has a case, so for any other type both preview types keep
			// their previously stored values.
			switch (companyType) {
				case CompanyTypeEnum.Documents:
					this.ProjectPreviewType = 1;
					// Reads back the value just written, so the dashboard also ends with 1; this
					// line must stay after the one above or it would copy the older stored value.
					this.DashboardProjectPreviewType = this.ProjectPreviewType;
					break;
			}
		}


		public bool Initialized {
			get { return (this.ReadBool(ATTR_INITIALIZED)); }
			set { this.Write(ATTR_INITIALIZED, value); }
		}


		public WindowInfo WinInfo {
			get { return (this.ReadWindowInfo(ATTR_WIN_INFO)); }
			set { this.Write(ATTR_WIN_INFO, value); }
		}


		public int LastPage {
			get { return (this.ReadInt(ATTR_LAST_PAGE)); }
			set { this.Write(ATTR_LAST_PAGE, value); }
		}


		public int ProjManLastPage {
			get { return (this.ReadInt(ATTR_PROJ_MAN_LAST_PAGE)); }
			set { this.Write(ATTR_PROJ_MAN_LAST_PAGE, value); }
		}


		public bool HideRTT {
			get { return (this.ReadBool(ATTR_HIDE_RTT)); }
			set { this.Write(ATTR_HIDE_RTT, value); }
		}


		public int RTTWidth {
			get { return (this.ReadInt(ATTR_RTT_WIDTH)); }
			set { this.Write(ATTR_RTT_WIDTH, value); }
		}


		public bool StatusBar {
			get { return (this.ReadBool(ATTR_STATUS_BAR)); }
			set { this.Write(ATTR_STATUS_BAR, value); }
		}

		public bool ShowXactNetOnStartup {
			get { return this.ReadBool(ATTR_SHOW_XACTNET_ON_STARTUP); }
			set { this.Write(ATTR_SHOW_XACTNET_ON_STARTUP, value); }
		}

	    /// <summary>
	    /// Binary docking state goes through the hex read and write helpers rather than plain
	    /// Write, so it can be kept as attribute text.
	    /// </summary>
	    public byte[] ProjectsDockingState {
	        get {
	            return this.ReadByteArrayFromHex(ATTR_PROJECTS_DOCKING_STATE);
	        }
	        set {
                this.WriteByteArrayToHex(ATTR_PROJECTS_DOCKING_STATE, value);
	        }
	    }

	    public byte[] DashboardDockingState {
	        get {
	            return this.ReadByteArrayFromHex(ATTR_DASHBOARD_DOCKING_STATE);
	        }
	        set {
                this.WriteByteArrayToHex(ATTR_DASHBOARD_DOCKING_STATE, value);
	        }
	    }

	    /// <summary>
	    /// The meaning of each number is not set here; SetDefaults uses 1 for Documents companies
	    /// and mirrors it into DashboardProjectPreviewType.
	    /// </summary>
	    public int ProjectPreviewType
	    {
	        get
	        {
	            return this.ReadInt(ATTR_PROJECT_PREVIEW_TYPE);
            }
	        set
	        {
                this.Write( ATTR_PROJECT_PREVIEW_TYPE, value );
	        }
	    }

	    public int DashboardProjectPreviewType
	    {
	        get
	        {
	            return this.ReadInt( ATTR_DASHBOARD_PROJECT_PREVIEW_TYPE );
	        }
	        set
	        {
	            this.Write( ATTR_DASHBOARD_PROJECT_PREVIEW_TYPE, value );
	        }
	    }

		/// <summary>
		/// The layout string is stored as given and not parsed here; its format is up to the code
		/// that produces and reads it.
		/// </summary>
		public string DashboardLayout {
			get { return ReadString(ATTR_DASHBOARD_LAYOUT);}
			set { Write(ATTR_DASHBOARD_LAYOUT, value); }
		}

		public bool IsDashboardProjectPreviewHidden {
			get { return ReadBool(ATTR_DASHBOARD_PROJECT_PREVIEW_HIDDEN);}
			set { Write(ATTR_DASHBOARD_PROJECT_PREVIEW_HIDDEN, value);}
		}

		public string ProjectCenterLayout {
			get { return ReadString(ATTR_PROJECT_CENTER_LAYOUT);}
			set { Write(ATTR_PROJECT_CENTER_LAYOUT, value);}
		}

		public bool IsProjectPreviewHidden {
			get { return ReadBool(ATTR_PROJECT_PREVIEW_HIDDEN);}
			set { Write(ATTR_PROJECT_PREVIEW_HIDDEN, value);}
		}

        /// <summary>
        /// The default flag, last profile code and last user set are written independently, so code
        /// restoring a preference selection must set or read all three itself.
        /// </summary>
        public bool IsPreferencesEnvironmentDefault {
            get { return this.ReadBool(ATTR_PREFERENCES_ENVIRONMENT_DEFAULT); }
            set { this.Write(ATTR_PREFERENCES_ENVIRONMENT_DEFAULT, value); }
        }

        public string PreferencesLastProfileCode {
            get { return this.ReadString(ATTR_PREFERENCES_LAST_PROFILE); }
            set { this.Write(ATTR_PREFERENCES_LAST_PROFILE, value); }
        }

        public int PreferencesLastUserSet {
            get { return this.ReadInt(ATTR_PREFERENCES_LAST_USERSET); }
            set { this.Write(ATTR_PREFERENCES_LAST_USERSET, value); }
        }
		#endregion
	}
}
