using System;

using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ClaimDoc {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class GLCoverageDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IGLCoverageDoc {
		/// <summary>
		/// The interface getter unwraps the stored XWDateTime, and the setter wraps the incoming
		/// DateTime with SaveFormat.Date before writing, so it goes through the same attribute as
		/// the public FromDate; ToDate below works the same way.
		/// </summary>
		System.DateTime Jalterel.Core.Project.ClaimDoc.IGLCoverageDoc.FromDate { get { return FromDate.DateTime; } set { FromDate = new XWDateTime(value, SaveFormat.Date); } }
		System.DateTime Jalterel.Core.Project.ClaimDoc.IGLCoverageDoc.ToDate { get { return ToDate.DateTime; } set { ToDate = new XWDateTime(value, SaveFormat.Date); } }


		// ======================================================== object initialize
		public GLCoverageDoc()
			: base(TAG_NAME) { }
		public GLCoverageDoc([NotNull]GLCoverageDoc peer)
			: base(peer) { }
		/// <summary>
		/// Attaches the new element to an existing parent under the COVERAGE tag; the parameterless
		/// constructor above uses the same tag with no parent.
		/// </summary>
		public GLCoverageDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) { }

		// ======================================================= element attributes
		public double A {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_A); }
			set { Write(ATTR_A, value); }
		}

		public double B {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_B); }
			set { Write(ATTR_B, value); }
		}
		/// <summary>
		/// Kept in its own attribute, separate from B; nothing here sets it when B changes, so code
		/// that relies on it must write it explicitly.
		/// </summary>
		public bool BTouched {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_BTOUCH); }
			set { Write(ATTR_BTOUCH, value); }
		}
		public double C {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_C); }
			set { Write(ATTR_C, value); }
		}
		/// <summary>
		/// The XML attribute is "coinsApplies", not the property name, so any search of raw
		/// documents must use that spelling.
		/// </summary>
		public bool CoinsuranceApplies {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_COINS); }
			set { Write(ATTR_COINS, value); }
		}
		/// <summary>
		/// Like BTouched, this flag is independent of C and is only changed by an explicit set.
		/// </summary>
		public bool CTouched {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_CTOUCH); }
			set { Write(ATTR_CTOUCH, value); }
		}
		public double D {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_D); }
			set { Write(ATTR_D, value); }
		}
		/// <summary>
		/// Like the other touched flags, this flag is never updated as a side effect of setting D.
		/// </summary>
		public bool DTouched {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_DTOUCH); }
			set { Write(ATTR_DTOUCH, value); }
		}
		[NotNull]
		public string Forms {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_FORMS); }
			set { Write(ATTR_FORMS, value); }
		}
		[NotNull]
		public XWDateTime FromDate {									// pslFromDate
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDate(ATTR_FROM); }
			set { WriteDate(ATTR_FROM, value); }
		}

		[NotNull]
		public string Mortgagee {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_MORT); }
			set { Write(ATTR_MORT, value); }
		}
		[NotNull]
		public XWDateTime ToDate {										// pslToDate
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDate(ATTR_TO); }
			set { WriteDate(ATTR_TO, value); }
		}

		/// <summary>
		/// This separate flag is not updated when ToDate is set through either this class or the
		/// interface.
		/// </summary>
		public bool ToDateTouched {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_TOTOUCH); }
			set { Write(ATTR_TOTOUCH, value); }
		}
		// ======================================================================= data
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE");
		/// <summary>
		/// Each tag is resolved once, when the type is initialised, from the XML name stored in
		/// documents; changing a string here changes which attribute existing files are read from.
		/// </summary>
		internal static readonly XMLTag ATTR_A = XMLTagStrings.GetTag("A");
		internal static readonly XMLTag ATTR_B = XMLTagStrings.GetTag("B");
		internal static readonly XMLTag ATTR_BTOUCH = XMLTagStrings.GetTag("BTouched");
		internal static readonly XMLTag ATTR_C = XMLTagStrings.GetTag("C");
		internal static readonly XMLTag ATTR_COINS = XMLTagStrings.GetTag("coinsApplies");
		internal static readonly XMLTag ATTR_CTOUCH = XMLTagStrings.GetTag("CTouched");
		internal static readonly XMLTag ATTR_D = XMLTagStrings.GetTag("D");
		internal static readonly XMLTag ATTR_DTOUCH = XMLTagStrings.GetTag("DTouched");
		internal static readonly XMLTag ATTR_FORMS = XMLTagStrings.GetTag("forms");
		internal static readonly XMLTag ATTR_FROM = XMLTagStrings.GetTag("fromDate");
		internal static readonly XMLTag ATTR_MORT = XMLTagStrings.GetTag("mortgagee");
		internal static readonly XMLTag ATTR_TO = XMLTagStrings.GetTag("toDate");
		internal static readonly XMLTag ATTR_TOTOUCH = XMLTagStrings.GetTag("toDateTouched");

		#region protected implementation

		/// <summary>
		/// This returns the same tag that the constructors pass to the base class, so the element
		/// name stays consistent.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		#endregion protected implementation
	}
}
