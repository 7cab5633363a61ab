/*
 * Holds per-user settings as attributes of an XC_USER_DATA_DOC element. The constructor calls
 * SetDefaults, so a new document already carries a value for every attribute that SetDefaults
 * writes. Apart from AerialSketchLicenseAccepted, the properties are set-only: each setter writes
 * one attribute straight to the element, and none of them can be read back through this class.
 */
using System;

using Jalterel.Core.Project;

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Core.Data
{
	public class XCUserDataDoc : XactDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XC_USER_DATA_DOC");

		private static readonly XMLTag ATTR_CCINITIALIZED = XMLTagStrings.GetTag("ccinitialized");
		private static readonly XMLTag ATTR_SHOWRTT = XMLTagStrings.GetTag("showrtt");
		private static readonly XMLTag ATTR_USESOUND = XMLTagStrings.GetTag("usesound");
		private static readonly XMLTag ATTR_SHOWSTATUSBAR = XMLTagStrings.GetTag("showstatusbar");
		private static readonly XMLTag ATTR_CCINFO = XMLTagStrings.GetTag("ccinfo");
		private static readonly XMLTag ATTR_TITLE = XMLTagStrings.GetTag("title");
		private static readonly XMLTag ATTR_ADMINFORMFLAGS = XMLTagStrings.GetTag("adminformflags");
		private static readonly XMLTag ATTR_FLOODFORMFLAGS = XMLTagStrings.GetTag("floodformflags");
		private static readonly XMLTag ATTR_PRM_FLAGS = XMLTagStrings.GetTag("prmFlags");
		private static readonly XMLTag ATTR_GALTAVEXFORMFLAGS = XMLTagStrings.GetTag("galtavexformflags");
		private static readonly XMLTag ATTR_GALTAVEXREPORTFLAGS = XMLTagStrings.GetTag("galtavexreportflags");
		private static readonly XMLTag ATTR_DISKETTE = XMLTagStrings.GetTag("diskette");
		private static readonly XMLTag ATTR_AUTOSAVEINTERVAL = XMLTagStrings.GetTag("autosaveinterval");
		private static readonly XMLTag ATTR_TAXID = XMLTagStrings.GetTag("taxid");
		private static readonly XMLTag ATTR_CLAIMREP = XMLTagStrings.GetTag("claimrep");
		private static readonly XMLTag ATTR_TREEWIDTH = XMLTagStrings.GetTag("treewidth");
		private static readonly XMLTag ATTR_LAST_PROFILE = XMLTagStrings.GetTag("lastProfile");
		private static readonly XMLTag ATTR_LAST_COMPANY = XMLTagStrings.GetTag("lastCompany");
		private static readonly XMLTag ATTR_DONT_ASK = XMLTagStrings.GetTag("DontAsk");

		private static readonly XMLTag ATTR_AERIAL_SKETCH_LICENSE_ACCEPTED = XMLTagStrings.GetTag("aerialSketchLicense2Accepted");

		public XCUserDataDoc()
			: base(TAG_ID)
		{
			SetDefaults();
		}


		/// <summary>
		/// Writes every default in one pass. Calling it again on a populated document overwrites
		/// all of these attributes, but it leaves AerialSketchLicenseAccepted untouched.
		/// </summary>
		public void SetDefaults()
		{
			this.CcInitialized = false;
			this.ShowRTT = false;
			this.UseSound = false;
			this.ShowStatusBar = true;
			// A freshly constructed WindowInfo supplies the default window state, which the CcInfo
			// setter serializes into one attribute.
			this.CcInfo = new WindowInfo();
			this.Title = "";
			// Int32.MaxValue is 0x7FFFFFFF, so each flag set starts with all 31 non-sign bits on;
			// for example, testing bit 4 (value 16) against it gives true.
			this.AdminFormFlags = Int32.MaxValue;
			this.FloodFormFlags = Int32.MaxValue;
			this.GaltavexFormFlags = Int32.MaxValue;
			this.GaltavexReportFlags = Int32.MaxValue;
			this.Diskette = "";
			this.AutosaveInterval = 5;
			this.ClaimRep = "";
			this.TreeWidth = 200;
			this.LastProfile = "";
			this.LastCompany = "";
		}

		#region Reading And Writing
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
		#endregion

		public bool CcInitialized
		{
			set { Write(ATTR_CCINITIALIZED, value); }
		}

		public bool ShowRTT
		{
			set { Write(ATTR_SHOWRTT, value); }
		}

		public bool UseSound
		{
			set { Write(ATTR_USESOUND, value); }
		}

		public bool ShowStatusBar
		{
			set { Write(ATTR_SHOWSTATUSBAR, value); }
		}

		/// <summary>
		/// Stores the window info as a single attribute string produced by ToXMLString; a null
		/// value throws NullReferenceException before anything is written.
		/// </summary>
		public WindowInfo CcInfo
		{
			set { Write(ATTR_CCINFO, value.ToXMLString()); }
		}

		public string Title
		{
			set { Write(ATTR_TITLE, value); }
		}

		public int AdminFormFlags
		{
			set { Write(ATTR_ADMINFORMFLAGS, value); }
		}

		public int FloodFormFlags
		{
			set { Write(ATTR_FLOODFORMFLAGS, value); }
		}

		public int GaltavexFormFlags
		{
			set { Write(ATTR_GALTAVEXFORMFLAGS, value); }
		}

		public int GaltavexReportFlags
		{
			set { Write(ATTR_GALTAVEXREPORTFLAGS, value); }
		}

		public string Diskette
		{
			set { Write(ATTR_DISKETTE, value); }
		}

		public int AutosaveInterval
		{
			set { Write(ATTR_AUTOSAVEINTERVAL, value); }
		}

		public string ClaimRep
		{
			set { Write(ATTR_CLAIMREP, value); }
		}

		public int TreeWidth
		{
			set { Write(ATTR_TREEWIDTH, value); }
		}

		public string LastProfile
		{
			set { Write(ATTR_LAST_PROFILE, value); }
		}

		public string LastCompany
		{
			set { Write(ATTR_LAST_COMPANY, value); }
		}

		/// <summary>
		/// The only property here with a getter, so it is the only setting this class can read
		/// back. SetDefaults does not write it, so a new document gets no value for it from this
		/// class until it is set.
		/// </summary>
		public bool AerialSketchLicenseAccepted
		{
			get { return ReadBool(ATTR_AERIAL_SKETCH_LICENSE_ACCEPTED); }
			set { Write(ATTR_AERIAL_SKETCH_LICENSE_ACCEPTED, value); }
		}
	}
}
