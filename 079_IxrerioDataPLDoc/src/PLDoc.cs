/*
 * Wraps the root PL_DOC element of a price list and exposes each section of it as a child document
 * that is created on first access and cached until DestroySubElements drops it. New documents are
 * stamped with version 6 and old-style CRC checking. Outside EldaVio builds they also get double
 * zipping when the build is not online. Saving always goes through a copy, so that empty item tree
 * elements can be stripped without touching the live document. Version support is judged in
 * CheckConvert from the info section's string version. Loading from bytes, lookups by id and a
 * file decrypt helper complete the class.
 */
namespace Ixrerio.Data.PLDoc
{
	using System;
	using Core.Sys;
	using Core.Data;
	using Res = Ixrerio.Data.Res.RS;
	using Sketch;

	using Ixrerio.Data.ProjPLShared;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class PLDoc : XactDoc
	{
		#region data members
		static private readonly XMLTag TAG_NAME =
			XMLTagStrings.GetTag("PL_DOC");
		// attributes
		static private readonly XMLTag ATTR_VERSION =
			XMLTagStrings.GetTag("version");
		// Named by Ixrerio.Busi.PL (PLCompatibility, PriceList.IsNonEnglishBasedPL); the tree gives no
		// attribute name, so it is written on one named after the member.
		static private readonly XMLTag ATTR_NON_ENGLISH_BASED =
			XMLTagStrings.GetTag("nonEnglishBased");

		/// <summary>
		/// The string and the double name the same version: the string form is what
		/// IsVersionSupported accepts, and the double form is what the root version attribute
		/// holds.
		/// </summary>
		public const string CurrentVersion = "6";
		public const double CURRENT_VERSION = 6.0;

		/// <summary>
		/// IsTaxableDefaultVersion compares the root version against this value, so any document at
		/// 6.0 or above counts.
		/// </summary>
		public const double TAXABLE_DEFAULTS_VERSION = 6.0;
		#endregion data members

		#region constructors
		public PLDoc() : base(TAG_NAME)
		{
			// EldaVio builds never change DoubleZip, matching the guard in the property setter.
			if (!BuildType.IsEldaVio)
				this.DoubleZip = BuildType.Online == BuildOnlineEnum.NotOnline;
			// CRC is checked in the old style; the copy constructor sets the same pair, so copies
			// keep it.
			base.CheckCRC = true;
			base.OldStyleCRC = true;
			// New PL always Generates CURRENT_VERSION
			this.Version = CURRENT_VERSION;
		}

		/// <summary>
		/// Version is written again from the peer. LaborEfficienciesType lives in a field rather
		/// than an attribute, so it is copied by hand. Save relies on this constructor to produce
		/// the copy it strips and writes.
		/// </summary>
		public PLDoc([NotNull] PLDoc peer) : base(peer)
		{
			base.CheckCRC = true;
			base.OldStyleCRC = true;
			this.Version = peer.Version;
			this.LaborEfficienciesType = peer.LaborEfficienciesType;
		}

		/// <summary>
		/// Hides the base DoubleZip so that writes can be filtered by build type; reads go straight
		/// to the base value.
		/// </summary>
		public bool DoubleZip
		{
			get
			{
				return base.DoubleZip;
			}
			set
			{
				// Writes are ignored in EldaVio builds, so setting this there leaves the base
				// value as it was.
				if (!BuildType.IsEldaVio)
					base.DoubleZip = value;
			}
		}
		#endregion constructors

		#region helper properties
		protected override XMLTag EleTag => TAG_NAME;

		/// <summary>
		/// This root-level version is a double and is separate from the string version on PLInfo
		/// that CheckConvert checks.
		/// </summary>
		public double Version
		{
			get
			{
				return this.ReadDouble(ATTR_VERSION);
			}
			set
			{
				this.Write(ATTR_VERSION, value);
			}
		}

		/// <summary>
		/// Example: a document loaded with version 5 returns false; one made by the default
		/// constructor, at 6.0, returns true.
		/// </summary>
		public bool IsTaxableDefaultVersion()
		{
			if (this.Version >= PLDoc.TAXABLE_DEFAULTS_VERSION)
				return true;
			return false;
		}

		public const string CategoryDefault = "";
		public const string CalculationDefault = "";
		public const string UnitDefault = "EA";
		public const string LaborMinGroupDefault = "";
		public const double AnnualDeprecPercentDefault = 0;
		public const double LifeExpectancyDefault = 0;
		public const double MaxDeprecPercentDefault = 0;
		public const bool XVACVDefault = false;
		public const bool TaxableDefault = true;
		public const bool OPableDefault = true;
		public const CovBaseType CoverageDefault = CovBaseType.Structural;
		public const bool DontApplyBSCDefault = false;
		public const int SketchClassDefault = 9500;
		public const int SketchGroupDefault = 9501;
		public const string ActivityDefault = "+";

		/// <summary>
		/// Every section property below follows one pattern. The getter creates the child bound to
		/// this document on first use and caches it. The setter copies the given document into that
		/// child with Assign rather than replacing the reference, so anyone already holding the
		/// child sees the new content.
		/// </summary>
		public PLInfoDoc PLInfo
		{
			get
			{
				if (this._plInfo == null)
				{
					this._plInfo = new PLInfoDoc(this);
				}
				return this._plInfo;
			}
			set
			{
				this.PLInfo.Assign(value);
			}
		}
		public BurdenTaxesDoc BurdenTaxes
		{
			get
			{
				if (this._burdenTaxes == null)
				{
					this._burdenTaxes = new BurdenTaxesDoc(this);
				}
				return this._burdenTaxes;
			}
			set
			{
				this.BurdenTaxes.Assign(value);
			}
		}
		public JurisdictionsDoc Jurisdictions
		{
			get
			{
				if (this._jurisdictions == null)
				{
					this._jurisdictions = new JurisdictionsDoc(this);
				}
				return this._jurisdictions;
			}
			set
			{
				this.Jurisdictions.Assign(value);
			}
		}
		public SupportingEventsDoc SupportingEvents
		{
			get
			{
				if (this._supportingEvents == null)
				{
					this._supportingEvents = new SupportingEventsDoc(this);
				}
				return this._supportingEvents;
			}
			set
			{
				this.SupportingEvents.Assign(value);
			}
		}
		public ComponentsDoc Components
		{
			get
			{
				if (this._components == null)
				{
					this._components = new ComponentsDoc(this);
				}
				return this._components;
			}
			set
			{
				this.Components.Assign(value);
			}
		}
		[NotNull]
		public CategoriesDoc Categories
		{
			get
			{
				if (this._categories == null)
				{
					this._categories = new CategoriesDoc(this);
				}
				return this._categories;
			}
			set
			{
				this.Categories.Assign(value);
			}
		}
		[NotNull]
		public ItemTreeDoc ItemTree
		{
			get
			{
				if (this._itemTree == null)
				{
					this._itemTree = new ItemTreeDoc(this);
				}
				return this._itemTree;
			}
			set
			{
				this.ItemTree.Assign(value);
			}
		}
		[NotNull]
		public PlMinimumsDoc Minimums
		{
			get
			{
				if (_minimums == null)
				{
					_minimums = new PlMinimumsDoc(this);
				}
				return _minimums;
			}
			set
			{
				this.Minimums.Assign(value);
			}
		}
		[NotNull]
		public PLFeesDoc PLFees
		{
			get
			{
				if (_fees == null)
				{
					_fees = new PLFeesDoc(this);
				}
				return _fees;
			}
			set
			{
				this.PLFees.Assign(value);
			}
		}

		/// <summary>
		/// Held only in this field and never written as an XML attribute.
		/// </summary>
		LaborEfficienciesType _LaborEfficienciesType;
		public LaborEfficienciesType LaborEfficienciesType
		{
			get
			{
				return _LaborEfficienciesType;
			}
			set
			{
				_LaborEfficienciesType = value;
			}
		}

		/// <summary>
		/// Whether the price list is based on a language other than English.
		/// </summary>
		public bool NonEnglishBased
		{
			get
			{
				return this.ReadBool(ATTR_NON_ENGLISH_BASED);
			}
			set
			{
				this.Write(ATTR_NON_ENGLISH_BASED, value);
			}
		}

		/// <summary>
		/// True when every category carries its id.
		/// </summary>
		public bool CategoriesHaveIDs()
		{
			// An empty category list yields true, since no category fails the check.
			foreach (Jalterel.Core.Pricelist.ICategoryDoc category in this.Categories)
			{
				if (string.IsNullOrEmpty(category.Id))
				{
					return false;
				}
			}
			return true;
		}

		#endregion

		internal const string ACTIVITY_COMMON = "+";
		internal const string ACTIVITY_REF_CLEANING_CAT_COMMON = "CLN";
		internal const string ACTIVITY_REF_PAINTING_CAT_COMMON = "PNT";
		internal const string ACTIVITY_REF_ACT_COMMON = "+";

		public const string COMPONENT_LABOR_UNIT = "HR";
		internal const string COMPONENT_MATERIAL_UNIT_COMMON = "EA";
		internal const string COMPONENT_EQUIPMENT_UNIT_COMMON = "DA";
		internal const char PARENT_DESC_INDICATOR = '~';
		internal const char PARENT_DESC_INDICATOR_REPLACMENT = '\x0001';
		internal const char DESC_DICTIONARY_INDICATOR = '^';
		internal const char DESC_DICTIONARY_REPLACEMENT = '\x0002';
		internal const char ASSEMBLY_PIECE_DELIMITER = ',';
		internal const char ASSEMBLY_ENTRY_DELIMITER = '|';

		public const string ID_PREFIX_LAB_SPT = "1"; //Labor - Support
		public const string ID_PREFIX_MAT_SPT = "2"; //Material - Support
		public const string ID_PREFIX_EQU_SPT = "3"; //Equipemnt - Support
		public const string ID_PREFIX_LAB_CMP = "4"; //Labor - Components
		public const string ID_PREFIX_MAT_CMP = "5"; //Material - Components
		public const string ID_PREFIX_EQU_CMP = "6"; //Equipemnt - Components

		public const string ID_PREFIX_MINIMUM = "7"; //Labor Minimums

		PLInfoDoc _plInfo;
		BurdenTaxesDoc _burdenTaxes;
		JurisdictionsDoc _jurisdictions;
		SupportingEventsDoc _supportingEvents;
		ComponentsDoc _components;
		CategoriesDoc _categories;
		ItemTreeDoc _itemTree;
		PlMinimumsDoc _minimums;
		PLFeesDoc _fees;

		#region helper methods
		/// <summary>
		/// Uses PLInfo's string version, which reads as "5" when the attribute is empty. Any value
		/// other than "5" or "6" sets UnsupportedVersion with its message and stops the conversion.
		/// </summary>
		protected override bool CheckConvert()
		{
			if (!PLDoc.IsVersionSupported(this.PLInfo.Version))
			{
				this.LastErrorType = XactDocErrorType.UnsupportedVersion;
				this.LastErrorMsg = Res.PRICELIST_IS_UNSUPPORTED_VERSION;
				return false;
			}
			return true;
		}
		#endregion helper methods

		#region Version 5 conversion

		/// <summary>
		/// Hands straight to the base Assign; no version-specific work is done here.
		/// </summary>
		public void Assign([NotNull] PLDoc peer)
		{
			base.Assign(peer);
		}

		#endregion Version 5 conversion

		/// <summary>
		/// Works on a copy, so StripEmptyElements leaves this document untouched. The cast calls
		/// the base Save, because calling Save on the PLDoc copy would land back in this method.
		/// </summary>
		public bool Save(string fileName, bool compressed)
		{
			PLDoc pl = new PLDoc(this);

			pl.StripEmptyElements();
			return ((XactDoc)pl).Save(fileName, compressed);
		}

		/// <summary>
		/// Takes the same copy-and-strip path as the file overload but returns the bytes instead of
		/// writing a file.
		/// </summary>
		public bool Save(out byte[] byteArray, bool compressed)
		{
			PLDoc pl = new PLDoc(this);
			pl.StripEmptyElements();
			return ((XactDoc)pl).Save(out byteArray, compressed);
		}

		/// <summary>
		/// Loads the file, turns double zipping off and writes it compressed beside the original
		/// with ".zip" appended, so "prices.pl" becomes "prices.pl.zip". The outcome of that Save
		/// is not checked: true means the load succeeded. In EldaVio builds the DoubleZip write is
		/// ignored.
		/// </summary>
		public static bool DecryptFile(string fileName)
		{
			if (!System.IO.File.Exists(fileName))
				return false;
			PLDoc doc = new PLDoc();
			if (doc.Load(fileName, true))
			{
				doc.DoubleZip = false;
				fileName += ".zip";
				doc.Save(fileName, true);
				return true;
			}
			return false;
		}

		#region destruction methods
		/// <summary>
		/// Drops every cached section so that the next property access builds a fresh child.
		/// </summary>
		protected override void DestroySubElements()
		{
			_plInfo = null;
			_burdenTaxes = null;
			this._jurisdictions = null;
			this._supportingEvents = null;
			this._components = null;
			this._categories = null;
			this._itemTree = null;
			this._minimums = null;
			this._fees = null;
		}
		#endregion destruction methods

		/// <summary>
		/// Only the item tree is stripped; the other sections are saved as they are.
		/// </summary>
		private void StripEmptyElements()
		{
			this.ItemTree.StripEmptyElements();
		}

		#region Initialize from bytes
		/// <summary>
		/// Get document from XML byte array
		/// </summary>
		/// <param name="bytes">XML file in byte array</param>
		/// <param name="reason">Error message if error occurred. Null otherwise.</param>
		/// <returns>Document constructed from byte array</returns>
		public static bool DocFromBytes
		(
			[CanBeNull] byte[] bytes,
			[NotNull] out PLDoc doc,
			[CanBeNull] out string reason
		)
		{
			// A null array still yields a fresh empty document, so the out value honours NotNull.
			if (bytes == null)
			{
				doc = new PLDoc();
				reason = Res.COULD_NOT_LOAD_XML_FROM_EMPTY_BYTES;
				return false;
			}
			doc = new PLDoc();

			// A load that returns true still fails here if it leaves an error type set, and that
			// error's message becomes the reason.
			if (!doc.LoadZip(bytes) || doc.LastErrorType != XactDocErrorType.None)
			{
				reason = doc.LastErrorMsg;
				return false;
			}
			reason = null;
			return true;
		}
		#endregion
		/// <summary>
		/// doc is a new PlMinimumDoc that GetDocFromID fills when the id is found; it is not null
		/// even when false is returned.
		/// </summary>
		public bool Get([NotNull] string id, [NotNull] out PlMinimumDoc doc)
		{
			doc = new PlMinimumDoc();
			return GetDocFromID(id, doc);
		}

		/// <summary>
		/// Matches exact strings, so "6.0" or " 6" are rejected.
		/// </summary>
		public static bool IsVersionSupported(string version)
		{
			switch (version)
			{
				case "5":
				case "6":
					return true;
				default:
					return false;
			}
		}

		///<summary>
		///Resets the CRC for the PriceList when downloaded from LordeVex
		///</summary>
		public void ResetCRC_ToBeUsedOnlyOnDownloadFromLordeVex()
		{
			SetCRC();
		}
	} // end PLDoc class
}
