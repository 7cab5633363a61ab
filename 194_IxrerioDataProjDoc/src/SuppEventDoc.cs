/*
 * Represents one supplementary event entry whose code, descriptions and rates are attributes of an
 * XML element, with an ID that carries a prefix. Its division letter is not stored but is derived
 * on each read from the tag of the parent element. That letter decides how GetRate, PutRate,
 * GetDesc and PutDesc map a LaborEfficienciesType onto the stored fields. When the element has no
 * parent, the letter falls back to the value captured in _div at construction.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class SuppEventDoc : XactDoc
	{
		/// <summary>
		/// Fallback division that Div returns when GetParent fails; it is copied from the peer or
		/// computed once from the new parent, and stays empty for the default constructor.
		/// </summary>
		private readonly string _div = "";

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUPP_EVENT");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_RATE = XMLTagStrings.GetTag("rate");
		private static readonly XMLTag ATTR_RSR_BREAKOUT_DESC = XMLTagStrings.GetTag("restDesc");
		private static readonly XMLTag ATTR_RSR_BREAKOUT_RATE = XMLTagStrings.GetTag("restRate");
		private static readonly XMLTag ATTR_NEW_CONSTR_DESC = XMLTagStrings.GetTag("totalDesc");
		private static readonly XMLTag ATTR_NEW_CONSTR_RATE = XMLTagStrings.GetTag("totalRate");


		const string ID_PREFIX = "SPT";

		#region Construct/Destruct/Assign
		public SuppEventDoc() : base(TAG_NAME)
		{
		}


		public SuppEventDoc(SuppEventDoc peer) : base(peer)
		{
			_div = peer.Div;
		}


		public SuppEventDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
			// Div is evaluated once the base constructor has run with parent, and its result is
			// kept as the fallback.
			_div = Div;
		}


		internal SuppEventDoc(int empty) : base(0)
		{
		}
		#endregion

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#region Properties
		public string Div
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// get parent Element
				XactDoc parent = new XactDoc(0);

				// GetParent fills the empty wrapper when a parent exists; otherwise the stored
				// fallback is returned.
				if (!GetParent(parent))
				{
					// can't get parent, most likely we are a MatSuppEvent
					// that is created before attached to doc
					return _div;
				}

				// compare with doc tags to determine div
				XMLTag parentTag = parent.DocTag;

				// Each events-collection tag maps to one letter; for example, a parent tagged
				// MatSuppEventsDoc.TAG_NAME gives "M", while an unrecognised parent gives an empty
				// string, not the fallback.
				if (parentTag == MatSuppEventsDoc.TAG_NAME)
				{
					return "M";
				}
				if (parentTag == EquSuppEventsDoc.TAG_NAME)
				{
					return "E";
				}
				if (parentTag == ContractorLabSuppEventsDoc.TAG_NAME)
				{
					return "L";
				}
				if (parentTag == HomeownerLabSuppEventsDoc.TAG_NAME)
				{
					return "H";
				}

				// else
				return "";
			}
		}

		public static string IDPrefix
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return ID_PREFIX;
			}
		}

		/// <summary>
		/// Stored as a string attribute with the "SPT" prefix; the schema pattern accepts values
		/// such as "SPT12".
		/// </summary>
		public int ID
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Pattern = ID_PREFIX + @"[0-9]+",
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadIDAttribute(IDPrefix);
			}

			set
			{
				WriteIDAttribute(IDPrefix, value);
			}
		}

		public string Code
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadString(ATTR_CODE);
			}

			set
			{
				Write(ATTR_CODE, value);
			}
		}


		public string Desc
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadString(ATTR_DESC);
			}

			set
			{
				Write(ATTR_DESC, value);
			}
		}


		public double Rate
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadDouble(ATTR_RATE);
			}

			set
			{
				Write(ATTR_RATE, value);
			}
		}

		/// <summary>
		/// Reads and writes the same rate attribute as Rate, so the two always agree; it is
		/// excluded from the schema, so only Rate describes that attribute.
		/// </summary>
		public double RSRFactorRate
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return ReadDouble(ATTR_RATE);
			}

			set
			{
				Write(ATTR_RATE, value);
			}

		}

		public string RSRBreakoutDesc
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadString(ATTR_RSR_BREAKOUT_DESC);
			}

			set
			{
				Write(ATTR_RSR_BREAKOUT_DESC, value);
			}
		}


		public double RSRBreakoutRate
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadDouble(ATTR_RSR_BREAKOUT_RATE);
			}

			set
			{
				Write(ATTR_RSR_BREAKOUT_RATE, value);
			}
		}

		public string NewConstructionDesc
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadString(ATTR_NEW_CONSTR_DESC);
			}

			set
			{
				Write(ATTR_NEW_CONSTR_DESC, value);
			}
		}


		public double NewConstructionRate
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadDouble(ATTR_NEW_CONSTR_RATE);
			}

			set
			{
				Write(ATTR_NEW_CONSTR_RATE, value);
			}
		}
		#endregion

		public void Assign(SuppEventDoc peer)
		{
			base.Assign(peer);
		}

		public bool GetParent(out SuppEventDivDoc parent)
		{
			// parent receives a new SuppEventDivDoc wrapper before the lookup, so it is non-null
			// even when the call returns false.
			parent = new SuppEventDivDoc( 0 );
			return base.GetParent(parent);
		}

		/// <summary>
		/// A tie on one field falls through to the next, in the order Code, Desc, rate, breakout
		/// desc and rate, then new-construction desc and rate; ID is not compared, so two entries
		/// with different IDs can return 0.
		/// </summary>
		public int Compare(SuppEventDoc peer)
		{
			int res;

			// Ordinal comparison uses character codes, so "a" sorts after "B".
			res = String.CompareOrdinal(Code, peer.Code);
			if (res != 0) return res;

			res = String.CompareOrdinal(Desc, peer.Desc);
			if (res != 0) return res;

			res = RSRFactorRate.CompareTo(peer.RSRFactorRate);
			if (res != 0) return res;

			res = String.CompareOrdinal(RSRBreakoutDesc, peer.RSRBreakoutDesc);
			if (res != 0) return res;

			res = RSRBreakoutRate.CompareTo(peer.RSRBreakoutRate);
			if (res != 0) return res;

			res = String.CompareOrdinal(NewConstructionDesc, peer.NewConstructionDesc);
			if (res != 0) return res;

			res = NewConstructionRate.CompareTo(peer.NewConstructionRate);
			if (res != 0) return res;

			return 0;
		}

		/// <summary>
		/// Division "M", "E" or "H" returns Rate whatever type is given; only "L" or an empty
		/// division picks a field by type, for example RSRWithBreakout gives RSRBreakoutRate, and
		/// any other type gives 0.0.
		/// </summary>
		public double GetRate(LaborEfficienciesType type)
		{
			string div = Div;

			// RSR
			if ((div.Length > 0) && (div != "L"))
			{
				return Rate;
			}

			// else
			switch (type)
			{
				case LaborEfficienciesType.RSRWithFactor:
					return RSRFactorRate;

				case LaborEfficienciesType.RSRWithBreakout:
					return RSRBreakoutRate;

				case LaborEfficienciesType.NewConstruction:
					return NewConstructionRate;

				default:
					return 0.0;
			};
		}

		/// <summary>
		/// Mirrors GetRate: for "M", "E" or "H" it writes RSRFactorRate, which is the attribute
		/// Rate reads; an unmatched type writes nothing.
		/// </summary>
		public void PutRate(LaborEfficienciesType type, double rate)
		{
			string div = Div;

			// RSR
			if ((div.Length > 0) && (div != "L"))
			{
				RSRFactorRate = rate;
				return;
			}

			// else
			switch (type)
			{
				case LaborEfficienciesType.RSRWithFactor:
					RSRFactorRate = rate;
					break;

				case LaborEfficienciesType.RSRWithBreakout:
					RSRBreakoutRate = rate;
					break;

				case LaborEfficienciesType.NewConstruction:
					NewConstructionRate = rate;
					break;
			};
		}

		/// <summary>
		/// RSRWithFactor shares Desc with the "M", "E" and "H" divisions, while breakout and new
		/// construction have their own description attributes; an unmatched type returns an empty
		/// string.
		/// </summary>
		public string GetDesc(LaborEfficienciesType type)
		{
			string div = Div;

			// RSR
			if ((div.Length > 0) && (div != "L"))
			{
				return Desc;
			}

			// else
			switch (type)
			{
				case LaborEfficienciesType.RSRWithFactor:
					return Desc;

				case LaborEfficienciesType.RSRWithBreakout:
					return RSRBreakoutDesc;

				case LaborEfficienciesType.NewConstruction:
					return NewConstructionDesc;

				default:
					return "";
			};
		}

		/// <summary>
		/// Uses the same division and type mapping as GetDesc; an unmatched type in the "L" or
		/// empty case leaves all descriptions unchanged.
		/// </summary>
		public void PutDesc(LaborEfficienciesType type, string desc)
		{
			string div = Div;

			// RSR
			if ((div.Length > 0) && (div != "L"))
			{
				Desc = desc;
				return;
			}

			// else
			switch (type)
			{
				case LaborEfficienciesType.RSRWithFactor:
					Desc = desc;
					break;

				case LaborEfficienciesType.RSRWithBreakout:
					RSRBreakoutDesc = desc;
					break;

				case LaborEfficienciesType.NewConstruction:
					NewConstructionDesc = desc;
					break;
			};
		}
	}
}
