/*
 * Stores per-user preference values as attributes of one XML element, using an XactDoc base whose
 * Read and Write helpers each property calls with its own static XMLTag. Only a new standalone
 * document gets its values from SetDefaults; the copy constructor and the constructor taking a
 * parent leave values as the base sets them. Each getter reads the attribute on every call, so no
 * value is cached in fields here.
 */
using System;

using Core.Sys;
namespace Core.Data
{
	/// <summary>
	/// holds user-specific data like user preferences, for instance the last fped, etc
	/// saved via ini files in the past
	/// </summary>
	public class XCUserDataDoc : XactDoc
	{
		/// <summary>
		/// This is the only constructor that applies SetDefaults, so a document built from a peer
		/// or under a parent does not get the defaults written below.
		/// </summary>
		public XCUserDataDoc() : base(TAG_ID)
		{
			SetDefaults();
		}
		public XCUserDataDoc(XCUserDataDoc peer) : base(peer)
		{
		}
		public XCUserDataDoc(XactDoc parent) : base(parent, TAG_ID) // create as new element under parent
		{
		}

		/// <summary>
		/// Delegates entirely to the base Assign; no property is copied here one by one.
		/// </summary>
		public void Assign(XCUserDataDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Overwrites the values named here through their setters; PRMFlags, DontAsk and
		/// AerialSketchLicenseAccepted are not touched, so calling this on an existing document
		/// leaves those three as they were.
		/// </summary>
		public void SetDefaults()
		{
			CcInitialized = false;
			ShowRTT = false;
			UseSound = false;
			ShowStatusBar = true;

			// A fresh WindowInfo is written, which replaces any stored window information.
			CcInfo = new WindowInfo();
			Title = "";
			// int.MaxValue is 2147483647, with every bit except the sign bit set, so each of these
			// four flag values starts with all 31 low bits on.
			AdminFormFlags = int.MaxValue;
			FloodFormFlags = int.MaxValue;
			GaltavexFormFlags = int.MaxValue;
			GaltavexReportFlags = int.MaxValue;
			Diskette = "";
			AutosaveInterval = 5;
			ClaimRep = "";
			TreeWidth = 200;
			LastProfile = "";
			LastCompany = "";
		}

		/// <summary>
		/// TAG_ID names the element; EleTag hands it to the base, and the default and parent
		/// constructors pass it as the element tag.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("XC_USER_DATA_DOC");
		protected override XMLTag EleTag { get { return TAG_ID; } }
		private static readonly XMLTag ATTR_CCINITIALIZED		= XMLTagStrings.GetTag("ccinitialized");
		public Boolean CcInitialized
		{
			get { return ReadBool(ATTR_CCINITIALIZED); }
			set { Write(ATTR_CCINITIALIZED, value); }
		}
		private static readonly XMLTag ATTR_SHOWRTT			= XMLTagStrings.GetTag("showrtt");
		public Boolean ShowRTT
		{
			get { return ReadBool(ATTR_SHOWRTT); }
			set { Write(ATTR_SHOWRTT, value); }
		}
		private static readonly XMLTag ATTR_USESOUND			= XMLTagStrings.GetTag("usesound");
		public Boolean UseSound
		{
			get { return ReadBool(ATTR_USESOUND); }
			set { Write(ATTR_USESOUND, value); }
		}
		private static readonly XMLTag ATTR_SHOWSTATUSBAR		= XMLTagStrings.GetTag("showstatusbar");
		public Boolean ShowStatusBar
		{
			get { return ReadBool(ATTR_SHOWSTATUSBAR); }
			set { Write(ATTR_SHOWSTATUSBAR, value); }
		}
		private static readonly XMLTag ATTR_CCINFO				= XMLTagStrings.GetTag("ccinfo");
		/// <summary>
		/// Window information goes through the base's WindowInfo-specific reader rather than a
		/// scalar one.
		/// </summary>
		public WindowInfo CcInfo
		{
			get { return ReadWindowInfo(ATTR_CCINFO); }
			set { Write(ATTR_CCINFO, value); }
		}
		private static readonly XMLTag ATTR_TITLE				= XMLTagStrings.GetTag("title");
		public String Title
		{
			get { return ReadString(ATTR_TITLE); }
			set { Write(ATTR_TITLE, value); }
		}
		private static readonly XMLTag ATTR_ADMINFORMFLAGS		= XMLTagStrings.GetTag("adminformflags");
		public int AdminFormFlags
		{
			get { return ReadInt(ATTR_ADMINFORMFLAGS); }
			set { Write(ATTR_ADMINFORMFLAGS, value); }
		}
		private static readonly XMLTag ATTR_FLOODFORMFLAGS		= XMLTagStrings.GetTag("floodformflags");
		public int FloodFormFlags
		{
			get { return ReadInt(ATTR_FLOODFORMFLAGS); }
			set { Write(ATTR_FLOODFORMFLAGS, value); }
		}
		private static readonly XMLTag ATTR_PRM_FLAGS = XMLTagStrings.GetTag("prmFlags");
		public int PRMFlags
		{
			get { return ReadInt(ATTR_PRM_FLAGS); }
			set { Write(ATTR_PRM_FLAGS, value); }
		}
		private static readonly XMLTag ATTR_GALTAVEXFORMFLAGS	= XMLTagStrings.GetTag("galtavexformflags");
		public int GaltavexFormFlags
		{
			get { return ReadInt(ATTR_GALTAVEXFORMFLAGS); }
			set { Write(ATTR_GALTAVEXFORMFLAGS, value); }
		}
		private static readonly XMLTag ATTR_GALTAVEXREPORTFLAGS	= XMLTagStrings.GetTag("galtavexreportflags");
		public int GaltavexReportFlags
		{
			get { return ReadInt(ATTR_GALTAVEXREPORTFLAGS); }
			set { Write(ATTR_GALTAVEXREPORTFLAGS, value); }
		}
		private static readonly XMLTag ATTR_DISKETTE			= XMLTagStrings.GetTag("diskette");
		public String Diskette
		{
			get { return ReadString(ATTR_DISKETTE); }
			set { Write(ATTR_DISKETTE, value); }
		}
		private static readonly XMLTag ATTR_AUTOSAVEINTERVAL		= XMLTagStrings.GetTag("autosaveinterval");
		public int AutosaveInterval
		{
			get { return ReadInt(ATTR_AUTOSAVEINTERVAL); }
			set { Write(ATTR_AUTOSAVEINTERVAL, value); }
		}
		private static readonly XMLTag ATTR_TAXID				= XMLTagStrings.GetTag("taxid");
		private static readonly XMLTag ATTR_CLAIMREP			= XMLTagStrings.GetTag("claimrep");
		public String ClaimRep
		{
			get { return ReadString(ATTR_CLAIMREP); }
			set { Write(ATTR_CLAIMREP, value); }
		}
		private static readonly XMLTag ATTR_TREEWIDTH			= XMLTagStrings.GetTag("treewidth");
		public int TreeWidth
		{
			get { return ReadInt(ATTR_TREEWIDTH); }
			set { Write(ATTR_TREEWIDTH, value); }
		}
		private static readonly XMLTag ATTR_LAST_PROFILE       		= XMLTagStrings.GetTag("lastProfile");
		public String LastProfile
		{
			get { return ReadString(ATTR_LAST_PROFILE); }
			set { Write(ATTR_LAST_PROFILE, value); }
		}
		private static readonly XMLTag ATTR_LAST_COMPANY       		= XMLTagStrings.GetTag("lastCompany");
		public String LastCompany
		{
			get { return ReadString(ATTR_LAST_COMPANY); }
			set { Write(ATTR_LAST_COMPANY, value); }
		}

		private static readonly XMLTag ATTR_DONT_ASK = XMLTagStrings.GetTag("DontAsk");
		public bool DontAsk
		{
			get { return ReadBool(ATTR_DONT_ASK); }
			set { Write(ATTR_DONT_ASK, value); }
		}
		/// <summary>
		/// The tag text differs from the property name, and the stored attribute is keyed by the
		/// tag, so renaming the property does not change what is read.
		/// </summary>
		private static readonly XMLTag ATTR_AERIAL_SKETCH_LICENSE_ACCEPTED = XMLTagStrings.GetTag("aerialSketchLicense2Accepted");
		public bool AerialSketchLicenseAccepted
		{
			get { return ReadBool(ATTR_AERIAL_SKETCH_LICENSE_ACCEPTED); }
			set { Write(ATTR_AERIAL_SKETCH_LICENSE_ACCEPTED, value); }
		}
	}
}
