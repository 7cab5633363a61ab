/*
 * Holds loss-statement figures for a STATEMENT element: double, bool and string attributes are
 * read and written through XactDoc helpers, and four AmountsDoc child elements are exposed as
 * properties. Each child is built lazily on its first get, with this document as parent and its
 * own tag, and then cached in a private field. DestroySubElements drops those caches so the next
 * access builds new wrappers. The child setters pass the incoming value to Assign on the cached
 * child rather than replacing it. The interface members return those same cached children typed as
 * IAmountsDoc.
 */
using System;

using Core.Sys;
using Ixrerio.Data.Res;

// = The loss statement document, which was labeled in older claim documents as the
//   GWLOSSSTATE, for loss statement.
namespace Ixrerio.Data.ClaimDoc {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class GLStatementDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IGLStatementDoc {
		/// <summary>
		/// These members go through the public properties, so reading them through the interface
		/// also triggers the lazy creation of the child.
		/// </summary>
		Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.IGLStatementDoc.ACV { get { return ACV; } }
		Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.IGLStatementDoc.Depreciation { get { return Depreciation; } }
		Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.IGLStatementDoc.Limit { get { return Limit; } }
		Jalterel.Core.Project.ClaimDoc.IAmountsDoc Jalterel.Core.Project.ClaimDoc.IGLStatementDoc.RCV { get { return RCV; } }


		// ======================================================== object initialize
		public GLStatementDoc()
			: base(TAG_NAME) { }
		public GLStatementDoc([NotNull]GLStatementDoc peer)
			: base(peer) { }
		public GLStatementDoc([NotNull]XactDoc parent)
			: base(parent, TAG_NAME) { }
		// ==================================================== protected overloads
		protected override void DestroySubElements() {
			_acvDoc = null;
			_deprDoc = null;
			_limitDoc = null;
			_rcvDoc = null;
		}

		// ========================================================== sub-elements
		[NotNull]				// pslElementName ACV
		public AmountsDoc ACV {
			[SchemaMethodAttribute(SchemaType = SchemaType.Element, SchemaNameOverride = "ACV", Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get {
				// The first read of this property creates the wrapper, so reading ACV only to
				// inspect it still leaves a cached child behind.
				if(_acvDoc == null) {
					_acvDoc = new AmountsDoc(this, ATTR_ACV);
				}
				return _acvDoc;
			}
			// The setter reads the getter first, so a missing child is created before Assign
			// receives the value; the value itself, including null, goes straight to Assign.
			set { ACV.Assign(value); }
		}

		// ======================================================= element attributes
		public double Advances {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_ADV); }
			set { Write(ATTR_ADV, value); }
		}
		/// <summary>
		/// Stored under "payable"; nothing in this class derives it from NetClaim, Deductible or
		/// the child amounts, so each figure must be set by the caller.
		/// </summary>
		public double ClaimPayable {									// pslClaimPayable
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_PAY); }
			set { Write(ATTR_PAY, value); }
		}
		[NotNull]				// pslElementName DEPRECIATION
		public AmountsDoc Depreciation {
			[SchemaMethodAttribute(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get {
				if(_deprDoc == null) {
					_deprDoc = new AmountsDoc(this, ATTR_DEPRECIATION);
				}
				return _deprDoc;
			}
			// As with ACV, the child is created if needed and then handed the value through Assign
			// instead of having its reference replaced.
			set { Depreciation.Assign(value); }
		}
		public double DueInsured {										// pslDueInsured
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DUE); }
			set { Write(ATTR_DUE, value); }
		}
		[NotNull]				// pslElementName LIMIT
		public AmountsDoc Limit {
			[SchemaMethodAttribute(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get {
				if(_limitDoc == null) {
					_limitDoc = new AmountsDoc(this, ATTR_LIMIT);
				}
				return _limitDoc;
			}
			set { Limit.Assign(value); }
		}
		/// <summary>
		/// Stored under "net" and set independently; no total here is kept in step with any other.
		/// </summary>
		public double NetClaim {										// pslNet
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_NET); }
			set { Write(ATTR_NET, value); }
		}
		public double NonrecoverableDepreciation {						// pslNonRecoverableDepreciation
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_NRDEP); }
			set { Write(ATTR_NRDEP, value); }
		}
		[NotNull]				// pslElementName RCV
		public AmountsDoc RCV {
			[SchemaMethodAttribute(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
			get {
				if(_rcvDoc == null) {
					_rcvDoc = new AmountsDoc(this, ATTR_RCV);
				}
				return _rcvDoc;
			}
			set { RCV.Assign(value); }
		}
		public double RecoverableDepreciation {							// pslRecoverableDepreciation
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_RDEP); }
			set { Write(ATTR_RDEP, value); }
		}
		public double Deductible {
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_DEDUCTIBLE); }
			set { Write(ATTR_DEDUCTIBLE, value); }
		}
		/// <summary>
		/// Stored as a boolean attribute named "userSet"; this class only reads and writes the flag
		/// and does not act on it.
		/// </summary>
		public bool UserSetValues {										// pslUserSetValues
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_USER_SET); }
			set { Write(ATTR_USER_SET, value); }
		}

		/// <summary>
		/// Stored under "cpExpl"; unlike the other string properties this one carries no [NotNull]
		/// mark.
		/// </summary>
		public string UserSetExplanation {					// pslCoinsExpl
			[SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_USER_SET_EXPL); }
			set { Write(ATTR_USER_SET_EXPL, value); }
		}
		// ======================================================================= data
		private AmountsDoc _acvDoc;
		private AmountsDoc _deprDoc;
		private AmountsDoc _limitDoc;
		private AmountsDoc _rcvDoc;

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STATEMENT");
		internal static readonly XMLTag ATTR_ADV = XMLTagStrings.GetTag("advances");
		internal static readonly XMLTag ATTR_DUE = XMLTagStrings.GetTag("due");
		internal static readonly XMLTag ATTR_NET = XMLTagStrings.GetTag("net");
		internal static readonly XMLTag ATTR_NRDEP = XMLTagStrings.GetTag("nonrecovDepr");
		internal static readonly XMLTag ATTR_PAY = XMLTagStrings.GetTag("payable");
		internal static readonly XMLTag ATTR_RDEP = XMLTagStrings.GetTag("recovDepr");
		internal static readonly XMLTag ATTR_USER_SET = XMLTagStrings.GetTag("userSet");
		internal static readonly XMLTag ATTR_DEDUCTIBLE = XMLTagStrings.GetTag("deduct");
		internal static readonly XMLTag ATTR_USER_SET_EXPL = XMLTagStrings.GetTag("cpExpl");
		/// <summary>
		/// These tags name the child elements rather than attributes and are passed to the
		/// AmountsDoc constructors above.
		/// </summary>
		internal static readonly XMLTag ATTR_ACV = XMLTagStrings.GetTag("ACV");
		internal static readonly XMLTag ATTR_DEPRECIATION = XMLTagStrings.GetTag("DEPRECIATION");
		internal static readonly XMLTag ATTR_LIMIT = XMLTagStrings.GetTag("LIMIT");
		internal static readonly XMLTag ATTR_RCV = XMLTagStrings.GetTag("RCV");

		#region protected implementation

		/// <summary>
		/// This returns the STATEMENT tag, the same one that the constructors pass to the base
		/// class.
		/// </summary>
		protected override XMLTag EleTag { get { return GLStatementDoc.TAG_NAME; } }

		#endregion protected implementation
	}
}
