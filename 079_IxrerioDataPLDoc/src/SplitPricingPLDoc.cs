/*
 * Pricing element tagged PL_PRICING that holds three lazily created sub-documents (price list
 * info, burden taxes, jurisdictions), several list strings and a shared checksum stored as
 * attributes. Each sub-document is built on first access with this doc as parent and cached in a
 * field. DestroySubElements drops the cache so the next access rebuilds them, and the property
 * setters copy into the existing sub-document through Assign instead of replacing it.
 */
using Core.Sys;

namespace Ixrerio.Data.PLDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SplitPricingPLDoc : XactDoc
	{
		//  XMLTag //
		static readonly XMLTag	TAG_NAME	= XMLTagStrings.GetTag("PL_PRICING");

		//  XMLTagAttrib //
		static readonly XMLTag	ATTR_MAT_CMPS = XMLTagStrings.GetTag("MAT_CMPS");
		static readonly XMLTag	ATTR_LAB_CMPS = XMLTagStrings.GetTag("LAB_CMPS");
		static readonly XMLTag	ATTR_EQU_CMPS = XMLTagStrings.GetTag("EQU_CMPS");
		static readonly XMLTag	ATTR_ITEMS = XMLTagStrings.GetTag("ITEMS");
		static readonly XMLTag	ATTR_LAB_MINS = XMLTagStrings.GetTag("LAB_MINS");
		static readonly XMLTag	ATTR_SHARED_CRC = XMLTagStrings.GetTag("sharedCRC");

		#region Sub-Objects
		private	PLInfoDoc		_plInfo;
		private	BurdenTaxesDoc	_burdenTaxes;
		private	JurisdictionsDoc _jurisdictions;

		#endregion


		////////////////// 
		// Constructors //
		//////////////////

		public SplitPricingPLDoc()
			: base(TAG_NAME)
		{
			// Only the parameterless constructor sets this; the copy constructor leaves DoubleZip
			// to the base copy.
			base.DoubleZip = false;
		}

		public SplitPricingPLDoc(SplitPricingPLDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Clearing the fields makes the getters below build fresh wrappers on next access, so
		/// stale sub-documents are not reused.
		/// </summary>
		protected override void DestroySubElements()
		{
			_plInfo = null;
			_burdenTaxes = null;
			_jurisdictions = null;
		}

		public void Assign(SplitPricingPLDoc peer)
		{
			base.Assign(peer);
		}

		public PLInfoDoc PLInfo
		{
			get
			{
				if (_plInfo == null)
				{
					_plInfo = new PLInfoDoc(this);
				}
				return _plInfo;
			}
			set
			{
				// Goes through the getter so the sub-document exists before Assign copies value
				// into it; the other two setters work the same way.
				this.PLInfo.Assign(value);
			}
		}

		public BurdenTaxesDoc BurdenTaxes
		{
			get
			{
				if (_burdenTaxes == null)
				{
					_burdenTaxes = new BurdenTaxesDoc(this);
				}
				return _burdenTaxes;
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
				if (_jurisdictions == null)
				{
					_jurisdictions = new JurisdictionsDoc(this);
				}
				return _jurisdictions;
			}
			set
			{
				this.Jurisdictions.Assign(value);
			}
		}

		//  LISTS //
		public string MaterialComponentPricesStr
		{
			get
			{
				// Each list string is read and written as editor text under its own attribute tag;
				// the four list properties below follow this pattern.
				return ReadEditorText(ATTR_MAT_CMPS);
			}
			set
			{
				WriteEditorText(ATTR_MAT_CMPS, value);
			}
		}
		public string LaborComponentPricesStr
		{
			get
			{
				return ReadEditorText(ATTR_LAB_CMPS);
			}
			set
			{
				WriteEditorText(ATTR_LAB_CMPS, value);
			}
		}
		public string EquipmentComponentPricesStr
		{
			get
			{
				return ReadEditorText(ATTR_EQU_CMPS);
			}
			set
			{
				WriteEditorText(ATTR_EQU_CMPS, value);
			}
		}
		public string ItemPricesStr
		{
			get
			{
				return ReadEditorText(ATTR_ITEMS);
			}
			set
			{
				WriteEditorText(ATTR_ITEMS, value);
			}
		}
		[NotNull]
		public string LaborMinimumAmountsStr
		{
			get
			{
				return ReadEditorText(ATTR_LAB_MINS);
			}
			set
			{
				WriteEditorText(ATTR_LAB_MINS, value);
			}
		}
		/// <summary>
		/// Unsigned value kept in the sharedCRC attribute.
		/// </summary>
		public uint SharedCRC
		{
			get
			{
				return this.ReadUInt(ATTR_SHARED_CRC);
			}
			set
			{
				this.Write(ATTR_SHARED_CRC, value);
			}
		}
	}
}
