/*
 * Holds repricing records for components. Each RepriceBscDoc entry keeps an int id, code,
 * division, description, and before and after values for rate and hours as attributes. Its methods
 * derive the totals and changes from those attributes. RepriceBscsDoc is a container of these
 * entries that finds one by walking them with GetFirst and GetNext and matching either the
 * component code or the id.
 */
using System;

using Core.Sys;
using Core.Data;
using Core.Interface;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class RepriceBscDoc : XactDocContained
	{
		#region Global members
		internal static readonly XMLTag TAG_NAME				= XMLTagStrings.GetTag("REPRICE_BSC");
		internal static readonly XMLTag ATTR_RATE_AFTER		= XMLTagStrings.GetTag("rateAfter");
		internal static readonly XMLTag ATTR_RATE_BEFORE		= XMLTagStrings.GetTag("rateBefore");
		internal static readonly XMLTag ATTR_HOURS_AFTER		= XMLTagStrings.GetTag("hoursAfter");
		internal static readonly XMLTag ATTR_HOURS_BEFORE		= XMLTagStrings.GetTag("hoursBefore");
		internal static readonly XMLTag ATTR_DESC					= XMLTagStrings.GetTag("desc");
		/// <summary>
		/// The attribute text is compId, stored and read as an int through CompID.
		/// </summary>
		internal static readonly XMLTag ATTR_ID					= XMLTagStrings.GetTag("compId");
		internal static readonly XMLTag ATTR_CODE					= XMLTagStrings.GetTag("code");
		internal static readonly XMLTag ATTR_DIV					= XMLTagStrings.GetTag("div");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RepriceBscDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RepriceBscDoc(RepriceBscDoc peer)
			: base(peer)
		{
		}
		#endregion

		#region Public interface
		#region Properties.

		public int CompID
		{
			get
			{
				// Reads compId as an int; matched by the id overload of RepriceBscsDoc.Get.
				return ReadInt(ATTR_ID);
			}
			set
			{
				Write(ATTR_ID, value);
			}
		}

		public string Description
		{
			get
			{
				return ReadString(ATTR_DESC);
			}
			set
			{
				Write(ATTR_DESC, value);
			}
		}

		public double RateBefore
		{
			get
			{
				return ReadDouble(ATTR_RATE_BEFORE);
			}
			set
			{
				Write(ATTR_RATE_BEFORE, value);
			}
		}
		public double RateAfter
		{
			get
			{
				return ReadDouble(ATTR_RATE_AFTER);
			}
			set
			{
				Write(ATTR_RATE_AFTER, value);
			}
		}
		public double HoursBefore
		{
			get
			{
				return ReadDouble(ATTR_HOURS_BEFORE);
			}
			set
			{
				Write(ATTR_HOURS_BEFORE, value);
			}
		}
		public double HoursAfter
		{
			get
			{
				return ReadDouble(ATTR_HOURS_AFTER);
			}
			set
			{
				Write(ATTR_HOURS_AFTER, value);
			}
		}
		public string ComponentCode
		{
			get
			{
				// Read from the code attribute; the string overload of RepriceBscsDoc.Get matches
				// on this value.
				return ReadString(ATTR_CODE);
			}
			set
			{
				Write(ATTR_CODE, value);
			}
		}
		public string ComponentDiv
		{
			get
			{
				return ReadString(ATTR_DIV);
			}
			set
			{
				Write(ATTR_DIV, value);
			}
		}
		#endregion
		#endregion

		#region XactDoc Overrides
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region new methods

		#region Public methods.
		/// <summary>
		/// Assign contents from another document
		/// </summary>
		/// <param name="peer"></param>
		public new void Assign(RepriceBscDoc peer)
		{
			base.Assign(peer);
		}

		[MethodCertified]
		public double GetNetChange()
		{
			// After total minus before total. For example, rate 40 at 10 hours gives 400 before,
			// and rate 45 at 12 hours gives 540 after, so the result is 140; a negative result
			// means the after total is lower.
			return GetTotalAfter() - GetTotalBefore();
		}

		[MethodCertified]
		public double GetDifference()
		{
			// Compares hours only and ignores rates. With the same numbers, 12 minus 10 gives 2.
			return HoursAfter - HoursBefore;
		}
		[MethodCertified]
		public double GetTotalBefore()
		{
			// Rate times hours from the before attributes, for example 40 × 10 = 400.
			return RateBefore * HoursBefore;
		}
		[MethodCertified]
		public double GetTotalAfter()
		{
			// Rate times hours from the after attributes, for example 45 × 12 = 540.
			return RateAfter * HoursAfter;
		}
		#endregion
		#endregion
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class RepriceBscsDoc : XactDocContainer<RepriceBscDoc>
	{
		#region Global members
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REPRICE_BSCS");
		#endregion

		#region Constructors.
		/// <summary>
		/// Default constructor.
		/// </summary>
		public RepriceBscsDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="peer"></param>
		public RepriceBscsDoc(RepriceBscsDoc peer)
			: base(peer)
		{
		}

		/// <summary>
		///  Embedded constructor.
		/// </summary>
		/// <param name="parent"></param>
		public RepriceBscsDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		#endregion

		#region XactDoc Overrides
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}
		#endregion

		#region new methods
		#region Public Methods.
		/// <summary>
		/// Scans from the first entry to the last and returns the first entry whose code matches.
		/// string.Equals is ordinal and case-sensitive, and a null cmpCode matches an entry whose
		/// code is null.
		/// </summary>
		public bool Get(string cmpCode, out RepriceBscDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					string s = doc.ComponentCode;
					if (string.Equals(cmpCode, s))
					{
						return true;
					}
				} while (GetNext(ref doc));
			}
			// Clears doc on no match, including an empty container, so a false result never comes
			// with a leftover entry.
			doc = null;
			return false;
		}
		/// <summary>
		/// Same scan as the code overload, comparing the int id. When ids repeat, the earliest
		/// entry wins.
		/// </summary>
		public bool Get(int cmpId, out RepriceBscDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					int i = doc.CompID;
					if (cmpId==i)
					{
						return true;
					}
				} while (GetNext(ref doc));
			}
			doc = null;
			return false;
		}
		#endregion
		#endregion
	}
}
