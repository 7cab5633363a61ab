/*
 * Maps one ITEM element of a pack-out list onto typed properties. Each property reads or writes a
 * single XML attribute through the base ReadString, ReadDouble, ReadInt, ReadBool and Write
 * helpers, so the element's attributes hold all its data apart from a cached Attachments object.
 * Enum properties are stored as integers and cast back on read. Several getters use the
 * out-parameter read overloads so they can pick a fallback when the read reports failure. The
 * Attachments object is created on first access and dropped in DestroySubElements, so it is
 * rebuilt the next time it is read.
 */
using Core.Data.Estimation;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// Packout XM Item element.
	/// </summary>
	public class PackOutItem : XactDocContained
	{
		private readonly static XMLTag TAG_ID = XMLTagStrings.GetTag("ITEM");
		private readonly static XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("desc");
		private readonly static XMLTag ATTR_QUANTITY = XMLTagStrings.GetTag("qty");
		private readonly static XMLTag ATTR_AGE = XMLTagStrings.GetTag("age");
		private readonly static XMLTag ATTR_LABOR_COST = XMLTagStrings.GetTag("laborCost");
		private readonly static XMLTag ATTR_MAT_COST = XMLTagStrings.GetTag("matCost");
		private readonly static XMLTag ATTR_REP_COST = XMLTagStrings.GetTag("reportedCost");
		private readonly static XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
		private readonly static XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
		private readonly static XMLTag ATTR_USE = XMLTagStrings.GetTag("use");
		private readonly static XMLTag ATTR_DEPR_TYPE = XMLTagStrings.GetTag("deprType");
		private readonly static XMLTag ATTR_DEPR_AMOUNT = XMLTagStrings.GetTag("deprAmount");
		private readonly static XMLTag ATTR_IS_SUMMARY = XMLTagStrings.GetTag("isSum");
		private readonly static XMLTag ATTR_TAGS = XMLTagStrings.GetTag("tags");
		private readonly static XMLTag ATTR_TAXABLE = XMLTagStrings.GetTag("taxable");
		private readonly static XMLTag ATTR_RECOVERABLE = XMLTagStrings.GetTag("recoverable");
		private readonly static XMLTag ATTR_REPLACEMENT = XMLTagStrings.GetTag("replacement");
		private readonly static XMLTag ATTR_SALVAGE_TYPE = XMLTagStrings.GetTag("salvagetype");
		private readonly static XMLTag ATTR_SALVAGE_AMOUNT = XMLTagStrings.GetTag("salvageamount");
		private readonly static XMLTag ATTR_LIFE_EXPECTANCY = XMLTagStrings.GetTag("lifeExpect");

		// An unspecified life expectancy is reported as NaN so it can be told apart from an explicit 0.
		public double LifeExpectancy
		{
			get
			{
				double val;
				// The boolean result of ReadDouble decides the fallback. For example, with no
				// lifeExpect attribute the getter returns NaN, so callers must test with
				// double.IsNaN, because NaN never compares equal to anything, itself included.
				if( ReadDouble(ATTR_LIFE_EXPECTANCY, out val) == false )
				{
					val = double.NaN;
				}
				return val;
			}
			set
			{
				WriteEmptyIsSig(ATTR_LIFE_EXPECTANCY, value);
			}
		}

		/// <summary>
		/// Lazily built Attachments instance. Null means it has not been created yet, and
		/// DestroySubElements sets it back to null.
		/// </summary>
		private Attachments _attachments = null;
		
		/// <summary>
		/// Construct a new PackOutItem
		/// </summary>
		public PackOutItem()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy-Constructor for a XactDoc
		/// </summary>
		/// <param name="peer">PackOutItem</param>
		public PackOutItem([NotNull] PackOutItem peer)
			: base(peer)
		{
		}

		public Attachments Attachments
		{
			get
			{
				if (_attachments == null)
				{
					// Created once with this item passed in. Later reads return the same instance
					// until DestroySubElements clears it.
					_attachments = new Attachments(this);
				}
				return _attachments;
			}

			set
			{
				// Goes through the getter so the cached instance exists, then Assign copies the
				// given value into it. The cached reference itself is never replaced.
				Attachments.Assign(value);
			}
		}

		public string Desc
		{
			get
			{
				return ReadString(ATTR_DESCRIPTION);
			}
			set
			{
				Write(ATTR_DESCRIPTION, value);
			}
		}

		public double Qty
		{
			get
			{
				return ReadDouble(ATTR_QUANTITY);
			}
			set
			{
				Write(ATTR_QUANTITY, value);
			}
		}

		public double Age
		{
			get
			{
				return ReadDouble(ATTR_AGE);
			}
			set
			{
				Write(ATTR_AGE, value);
			}
		}

		public double LaborCost
		{
			get
			{
				return ReadDouble(ATTR_LABOR_COST);
			}
			set
			{
				Write(ATTR_LABOR_COST, value);
			}
		}

		public double MaterialCost
		{
			get
			{
				return ReadDouble(ATTR_MAT_COST);
			}
			set
			{
				Write(ATTR_MAT_COST, value);
			}
		}

		public string Cat
		{
			get
			{
				return ReadString(ATTR_CAT);
			}
			set
			{
				Write(ATTR_CAT, value);
			}
		}

		public string Sel
		{
			get
			{
				return ReadString(ATTR_SEL);
			}
			set
			{
				Write(ATTR_SEL, value);
			}
		}

		public DeprecUse Use
		{
			get
			{
				int val;
				// A failed read yields default(DeprecUse), the enum's zero value. An integer with
				// no matching member is still cast through unchanged.
				if (ReadInt(ATTR_USE, out val))
				{
					return (DeprecUse)val;
				}
				return default(DeprecUse);
			}
			set
			{
				Write(ATTR_USE, (int)value);
			}
		}

		public DeprecType DeprecType
		{
			get
			{
				int val;
				// Same fallback as Use: a failed read gives the zero value of DeprecType.
				if (ReadInt(ATTR_DEPR_TYPE, out val))
				{
					return (DeprecType)val;
				}
				return default(DeprecType);
			}
			set
			{
				Write(ATTR_DEPR_TYPE, (int)value);
			}
		}

		public double Depreciation
		{
			get
			{
				return ReadDouble(ATTR_DEPR_AMOUNT);
			}
			set
			{
				Write(ATTR_DEPR_AMOUNT, value);
			}
		}

		public bool IsSummary
		{
			get
			{
				bool isSum = false;
				if (ReadBool(ATTR_IS_SUMMARY, out isSum))
				{ // If value is not available, consider this line not a Summary item
					return isSum;
				}
				return false;
			}
			set
			{
				Write(ATTR_IS_SUMMARY, value);
			}
		}
		public string Tags
		{
			get
			{
				string val;
				// A failed read returns an empty string rather than the out value, so a missing
				// tags attribute reads as "".
				if (ReadString(ATTR_TAGS, out val))
				{
					return val;
				}
				return "";
			}
			set
			{
				Write(ATTR_TAGS, value);
			}
		}
		public bool IsTaxable
		{
			get
			{
				bool isTaxable = false;
				// A failed read counts as not taxable. IsMarkedForReplacement and IsRecoverable
				// follow the same rule.
				if (ReadBool(ATTR_TAXABLE, out isTaxable))
				{
					return isTaxable; 
				}
				return false;
			}
			set
			{
				Write(ATTR_TAXABLE, value);
			}
		}
		public bool IsMarkedForReplacement
		{
			get
			{
				var isReplacement = false;
				if (ReadBool(ATTR_REPLACEMENT, out isReplacement))
				{
					return isReplacement;
				}
				return false;
			}
			set
			{
				Write(ATTR_REPLACEMENT, value);
			}
		}

		public SalvageType SalvageType
		{
			get
			{
				var ret = 0;
				// A failed read gives the zero value of SalvageType. Otherwise the stored integer
				// is cast directly.
				if (ReadInt(ATTR_SALVAGE_TYPE, out ret))
				{
					return (SalvageType)ret;
				}
				return default(SalvageType);
			}
			set
			{
				Write(ATTR_SALVAGE_TYPE, (int)value);
			}
		}

		public double SalvageAmount
		{
			get
			{
				double val;
				// The success flag is ignored, so a missing salvage amount returns whatever
				// ReadDouble leaves in val, not NaN as LifeExpectancy does.
				ReadDouble(ATTR_SALVAGE_AMOUNT, out val);
				return val;
			}
			set
			{
				Write(ATTR_SALVAGE_AMOUNT, value);
			}
		}

		public double ReportedCost
		{
			get
			{
				double ret;
				// As with SalvageAmount, the read result is not checked before val is returned.
				ReadDouble(ATTR_REP_COST, out ret);
				return ret;
			}
			set
			{
				Write(ATTR_REP_COST, value);
			}
		}
		
		public bool IsRecoverable
		{
			get
			{
				bool isRecoverable = false;
				if (ReadBool(ATTR_RECOVERABLE, out isRecoverable))
				{
					return isRecoverable; 
				}
				return false;
			}
			set
			{
				Write(ATTR_RECOVERABLE, value);
			}
		}

		protected override void DestroySubElements()
		{
			// Base cleanup runs first. The cached Attachments is then dropped so the next access
			// to Attachments builds a new instance instead of reusing the old one.
			base.DestroySubElements();
			_attachments = null;
		}
	}
}
