using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Data;
using Ixrerio.Busi.PL;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Transfer {
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class TransferCategoryDoc: XactDoc {
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CATEGORY");

		// element cache
		private TransferCategoryCache _cache;

		public TransferCategoryDoc()
			: base(TAG_ID) {
		}

		public TransferCategoryDoc([NotNull] TransferCategoryDoc peer)
			: base(peer) {
		}

		public TransferCategoryDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID) {
		}

		public void Assign([NotNull] TransferCategoryDoc peer) {
			base.Assign(peer);
		}

		protected override XMLTag EleTag { get { return TAG_ID; } }

		#region Cached properties

		private TransferCategoryCache Cache {
			get {
				// The cache is built on first use only, and an element cache that already exists
				// on the element is reused so no second copy of the fields can drift from it.
				if (_cache == null)
					_cache = (TransferCategoryCache)ElementCache ?? new TransferCategoryCache(this);

				return _cache;
			}
		}

		/// <summary>
		/// Category code
		/// </summary>
		[NotNull]
		public string Code { get { return Cache.Code; } set { Cache.Code = value; } }

		/// <summary>
		/// Description
		/// </summary>
		[NotNull]
		public string Desc { get { return Cache.Desc; } set { Cache.Desc = value; } }

		public int LabDist { get { return Cache.LabDist; } set { Cache.LabDist = value; } }
		public int MatDist { get { return Cache.MatDist; } set { Cache.MatDist = value; } }
		public int EquDist { get { return Cache.EquDist; } set { Cache.EquDist = value; } }
		public bool Taxable { get { return Cache.Taxable; } set { Cache.Taxable = value; } }
		public bool TaxableIsDefault { get { return Cache.TaxableIsDefault; } set { Cache.TaxableIsDefault = value; } }
		public bool OPable { get { return Cache.OPable; } set { Cache.OPable = value; } }
		public bool OPableIsDefault { get { return Cache.OPableIsDefault; } set { Cache.OPableIsDefault = value; } }
		public bool ShowPrefix { get { return Cache.ShowPrefix; } set { Cache.ShowPrefix = value; } }
		public bool FromMIL { get { return Cache.FromMIL; } set { Cache.FromMIL = value; } }
		/// <summary>
		/// Throws when no cover type is set because it reads the nullable's Value; check
		/// MiscCovTypeEmpty first.
		/// </summary>
		public CovBaseType MiscCovType { get { return Cache.MiscCovType.Value; } set { Cache.MiscCovType = value; } }
		
		public bool MiscCovTypeEmpty { 
			get 
			{
				return Cache.MiscCovType == null; 
			} 
			
			// Setting true clears the cover type, while setting false does nothing, since no value
			// can be made up here.
			set 
			{
				if (value)
					Cache.MiscCovType = null;
			}
		}
		public bool IsContents { get { return Cache.IsContents; } set { Cache.IsContents = value; } }

		#endregion


		#region Fill methods

		/// <summary>
		/// Fill from this transfer doc to passed-in euroquote category
		/// </summary>
		/// <param name="cat">Euroquote Category</param>
		public void FillProjCat([NotNull] Ixrerio.Data.ProjDoc.CategoryDoc cat) {
			cat.Code = Code;
			cat.Desc = Desc;
			cat.LabDist = LabDist;
			cat.MatDist = MatDist;
			cat.EquDist = EquDist;
			cat.OPable = OPable;
			cat.Taxable = Taxable;
			cat.ShowPrefix = ShowPrefix;
			cat.FromMIL = FromMIL;
			cat.IsContents = IsContents;

			// An empty cover type leaves the target's existing value as it is instead of
			// overwriting it.
			if (!MiscCovTypeEmpty)
				cat.MiscCovType = MiscCovType;
		}

		/// <summary>
		/// Fill pricelist doc with the data from the transfer doc
		/// </summary>
		/// <remarks>If we pass a pricelist, will use the getters and setters that do additional processing.
		/// Will be null when we're adding a code that is the same as an existing one, in order to get the defaults.</remarks>
		public void FillPLCat(PriceList pl, [NotNull] Ixrerio.Data.PLDoc.CategoryDoc cat) {
			// With a price list the code and the shares go through its setters; without one the
			// raw setters store the values with no extra processing.
			if (pl != null) {
				pl.SetCategoryCode(cat, Code);
				pl.SetCategoryLabDistPercent(cat, LabDist);
				pl.SetCategoryMatDistPercent(cat, MatDist);
				pl.SetCategoryEquDistPercent(cat, EquDist);
			}
			else {
				cat.SetCodeRaw(Code);
				cat.SetLabDistPercentRaw(LabDist);
				cat.SetMatDistPercentRaw(MatDist);
				cat.SetEquDistPercentRaw(EquDist);
			}
			cat.Desc = Desc;
			cat.OPable = OPable;
			cat.Taxable = Taxable;
			cat.ShowPrefix = ShowPrefix;
			if (!MiscCovTypeEmpty) {
				cat.MiscCovType = MiscCovType;
			}
		}

		/// <summary>
		/// Copy from a euroquote category into this transfer category, don't set the pricelist
		/// </summary>
		public void FillFromProjCat([NotNull] Ixrerio.Data.ProjDoc.CategoryDoc cat) {
			Code = cat.Code;
			Desc = cat.Desc;
			LabDist = cat.LabDist;
			MatDist = cat.MatDist;
			EquDist = cat.EquDist;
			Taxable = cat.Taxable;
			OPable = cat.OPable;
			ShowPrefix = cat.ShowPrefix;
			FromMIL = cat.FromMIL;
			IsContents = cat.IsContents;
			if (!cat.MiscCovTypeEmpty)
				MiscCovType = cat.MiscCovType;
		}

		/// <summary>
		/// Copy the data from the pricelist category into the transfer category
		/// </summary>
		public void FillFromPLCat([NotNull] Ixrerio.Data.PLDoc.CategoryDoc cat) {
			Code = cat.Code;
			Desc = cat.Desc;
			LabDist = cat.LabDistPercent;
			MatDist = cat.MatDistPercent;
			EquDist = cat.EquDistPercent;
			Taxable = cat.Taxable;
			TaxableIsDefault = cat.TaxableIsDefault;
			OPable = cat.OPable;
			OPableIsDefault = cat.OPableIsDefault;
			ShowPrefix = cat.ShowPrefix;
			IsContents = cat.IsContents;
			if (!cat.MiscCovTypeEmpty)
				MiscCovType = cat.MiscCovType;
		}

		/// <summary>
		/// Copy the data from MIL into the transfer category
		/// </summary>
		public void FillFromMIL(decimal group, [NotNull] string code, [NotNull] string desc) {
			// Code, description, FromMIL and IsContents are always set, even for groups other than
			// the contents group.
			Code = code;
			Desc = desc;
			FromMIL = true;
			IsContents = true;
			
			var contentsGroup = SearchResultItem.GetContentsGroupId(CountryType.SPAIN);
			
			// Only the Spain contents group gets these defaults: 100 percent materials, taxable,
			// and no overhead and profit. Other shares and flags keep their current values.
			if (group == contentsGroup) {//Contents defaults
				MatDist = 100;
				Taxable = true;
				OPable = false;
			}
		}
		#endregion
	}
}
