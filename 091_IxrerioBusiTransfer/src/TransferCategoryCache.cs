using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data;

namespace Ixrerio.Busi.Transfer {
	/// <summary>
	/// XML element cache for the Category.
	/// Any changes made here must also be made in the TransferCategoryDoc
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	internal class TransferCategoryCache : ElementCache {

		/// <summary>
		/// The prefix is stored in the element ID. GetCodeFromID strips exactly this length, so a
		/// change breaks codes already saved.
		/// </summary>
		private const string ID_PREFIX = "CAT_";

		#region XML element & attribute names
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_LAB_DIST = XMLTagStrings.GetTag("labDist");
		private static readonly XMLTag ATTR_MAT_DIST = XMLTagStrings.GetTag("matDist");
		private static readonly XMLTag ATTR_EQU_DIST = XMLTagStrings.GetTag("equDist");
		private static readonly XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag("tax");
		private static readonly XMLTag ATTR_TAXABLE_IS_DEFAULT = XMLTagStrings.GetTag("taxIsDefault");
		private static readonly XMLTag ATTR_OPABLE = XMLTagStrings.GetTag("op");
		private static readonly XMLTag ATTR_OPABLE_IS_DEFAULT = XMLTagStrings.GetTag("opIsDefault");
		private static readonly XMLTag ATTR_SHOW_PREFIX = XMLTagStrings.GetTag("showPrefix");
		private static readonly XMLTag ATTR_FROM_MIL = XMLTagStrings.GetTag("fromMIL");
		private static readonly XMLTag ATTR_COV_TYPE = XMLTagStrings.GetTag("cv");
		private static readonly XMLTag ATTR_IS_CONTENTS = XMLTagStrings.GetTag("isContents");
		#endregion

		// Keep in sync with TransferCategoryDoc - all properties are mimicked there
		// The majority of the implementations in the doc just forward calls here
		#region cached fields
		private string _desc;
		private int _labDist;
		private int _matDist;
		private int _equDist;
		private bool _taxable;
		private bool _taxableIsDefault;
		private bool _opable;
		private bool _opableIsDefault;
		private bool _showPrefix;
		private bool _fromMIL;
		private bool _isContents;
		private CovBaseType? _miscCovType;
		#endregion

		#region constructors

		public TransferCategoryCache([NotNull] TransferCategoryDoc doc)
			: base(doc.Element) {
		}

		private TransferCategoryCache() {
		}
		#endregion
		
		#region ID Methods
		
		/// <summary>
		/// Get the XML element ID for the category code passed in
		/// </summary>
		[NotNull]
		internal static string GetIDFromCode([NotNull] string code) {
			// For example, code "ELE" becomes the ID "CAT_ELE".
			return ID_PREFIX + code;
		}

		/// <summary>
		/// Get the category code for the ID
		/// </summary>
		internal static string GetCodeFromID([NotNull] string ID) {
			// Takes the part after the prefix without checking it; an ID shorter than four
			// characters throws.
			return ID.Substring(ID_PREFIX.Length);
		}
		#endregion


		#region Cached properties

		/// <summary>
		/// Category Code.
		/// </summary>
		[NotNull]
		public string Code {
			get {
				// The code is not a field; it lives in the element ID, which is why Load, Save,
				// Clone and Compare leave it out.
				return GetCodeFromID(ElementID);
			}

			set {
				ElementID = GetIDFromCode(value);
			}
		}

		/// <summary>
		/// Category Description
		/// </summary>
		[NotNull]
		public string Desc {
			get {
				return _desc??string.Empty;
			}

			set {
				// SetChanged runs only on a real change, so assigning the same value does not mark
				// the element dirty.
				if (_desc != value) {
					_desc = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Category Labor Distribution 'Base' Percentage
		/// </summary>
		public int LabDist {
			get {
				return _labDist;
			}

			set {
				if (_labDist != value) {
					_labDist = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Category Materials Distribution 'Base' Percentage
		/// </summary>
		public int MatDist {
			get {
				return _matDist;
			}

			set {
				if (_matDist != value) {
					_matDist = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Category Equipment Distribution 'Base' Percentage
		/// </summary>
		public int EquDist {
			get {
				return _equDist;
			}

			set {
				if (_equDist != value) {
					_equDist = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// <c>true</c> if taxable
		/// </summary>
		public bool Taxable {
			get {
				return _taxable;
			}

			set {
				if (_taxable != value) {
					_taxable = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Whether or not 'Taxable' is a default
		/// </summary>
		public bool TaxableIsDefault {
			get {
				return _taxableIsDefault;
			}

			set {
				if (_taxableIsDefault != value) {
					_taxableIsDefault = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Category Overhead & Profit Applicability
		/// </summary>
		public bool OPable {
			get {
				return _opable;
			}

			set {
				if (_opable != value) {
					_opable = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Whether or not 'Opable' uses the default
		/// </summary>
		public bool OPableIsDefault {
			get {
				return _opableIsDefault;
			}

			set {
				if (_opableIsDefault != value) {
					_opableIsDefault = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Whether to show the category prefix or not
		/// </summary>
		public bool ShowPrefix {
			get {
				return _showPrefix;
			}

			set {
				if (_showPrefix != value) {
					_showPrefix = value;
					SetChanged();
				}
			}
		}

		public bool FromMIL {
			get {
				return _fromMIL;
			}

			set {
				if (_fromMIL != value) {
					_fromMIL = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Gets the optional Cov Base Type of the category
		/// </summary>
		public CovBaseType? MiscCovType {
			get {
				return _miscCovType;
			}

			set {
				var curVal = _miscCovType;
				var newVal = value;
				// Nullable comparison: going from null to a value, or from a value to null, counts
				// as a change.
				if (curVal != newVal) {
					_miscCovType = value;
					SetChanged();
				}
			}
		}

		/// <summary>
		/// True if this category is a contents category
		/// </summary>
		public bool IsContents {
			get {
				return _isContents;
			}

			set {
				if (_isContents != value) {
					_isContents = value;
					SetChanged();
				}
			}
		}
		#endregion

		#region Overrides

		/// <summary>
		/// Loads in the values for all the fields.
		/// </summary>
		protected override void Load() {
			var ele = Element;

			// An element with no attributes is treated as new: the description becomes empty and
			// every other field keeps its default of 0, false or null.
			if(!ele.HasAttributes()) {					// use defaults
				_desc = "";
				return;
			}
			_desc = ele.GetAttributeValue(ATTR_DESC);
			_labDist = ele.GetIntAttribute(ATTR_LAB_DIST);
			_matDist = ele.GetIntAttribute(ATTR_MAT_DIST);
			_equDist = ele.GetIntAttribute(ATTR_EQU_DIST);
			_taxable = ele.GetBoolAttribute(ATTR_TAXABLE);
			_taxableIsDefault = ele.GetBoolAttribute(ATTR_TAXABLE_IS_DEFAULT);
			_opable = ele.GetBoolAttribute(ATTR_OPABLE);
			_opableIsDefault = ele.GetBoolAttribute(ATTR_OPABLE_IS_DEFAULT);
			_showPrefix = ele.GetBoolAttribute(ATTR_SHOW_PREFIX);
			_fromMIL = ele.GetBoolAttribute(ATTR_FROM_MIL);
			_isContents = ele.GetBoolAttribute(ATTR_IS_CONTENTS);
			int covType;
			// A missing cv attribute gives null, not the enum's zero value, so "not set" survives
			// a round trip.
			_miscCovType = ele.GetIntAttribute(ATTR_COV_TYPE, out covType) ? (CovBaseType)covType : (CovBaseType?)null;
		}

		/// <summary>
		/// Saves the values in the fields to the XML element
		/// </summary>
		protected override void Save() {
			var ele = Element;
			
			ele.WriteAttribute(ATTR_DESC, _desc);
			ele.WriteAttribute(ATTR_LAB_DIST, _labDist);
			ele.WriteAttribute(ATTR_MAT_DIST, _matDist);
			ele.WriteAttribute(ATTR_EQU_DIST, _equDist);
			ele.WriteAttribute(ATTR_TAXABLE, _taxable);
			ele.WriteAttribute(ATTR_TAXABLE_IS_DEFAULT, _taxableIsDefault);
			ele.WriteAttribute(ATTR_OPABLE, _opable);
			ele.WriteAttribute(ATTR_OPABLE_IS_DEFAULT, _opableIsDefault);
			ele.WriteAttribute(ATTR_SHOW_PREFIX, _showPrefix);
			ele.WriteAttribute(ATTR_FROM_MIL, _fromMIL);
			ele.WriteAttribute(ATTR_IS_CONTENTS, _isContents);

			// The attribute is removed when there is no value, so an old cover type left in the
			// element cannot load back.
			if (_miscCovType.HasValue)
				ele.WriteAttribute(ATTR_COV_TYPE, (int)_miscCovType.Value);
			else
				ele.RemoveAttribute(ATTR_COV_TYPE);
		}

		/// <summary>
		/// The private constructor makes a detached copy with no element; the code is not carried,
		/// since it lives in the element ID.
		/// </summary>
		protected override ElementCache Clone() {
			// ReSharper disable once AccessToStaticMemberViaDerivedType
			return new TransferCategoryCache {
				_desc = _desc,
				_labDist = _labDist,
				_matDist = _matDist,
				_equDist = _equDist,
				_taxable = _taxable,
				_taxableIsDefault = _taxableIsDefault,
				_opable = _opable,
				_opableIsDefault = _opableIsDefault,
				_showPrefix = _showPrefix,
				_fromMIL = _fromMIL,
				_miscCovType = _miscCovType,
				_isContents = _isContents
			};
		}

		protected override bool Compare([NotNull] ElementCache peer) {
			var other = (TransferCategoryCache)peer;
			return
				_desc == other._desc &&
				_labDist == other._labDist &&
				_matDist == other._matDist &&
				_equDist == other._equDist &&
				_taxable == other._taxable &&
				_taxableIsDefault == other._taxableIsDefault &&
				_opable == other._opable &&
				_opableIsDefault == other._opableIsDefault &&
				_showPrefix == other._showPrefix &&
				_fromMIL == other._fromMIL &&
				_miscCovType == other._miscCovType &&
				_isContents == other._isContents;
		}
		#endregion
	}
}
