using System.Globalization;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Doc for encapsulating currency data
	/// </summary>
	public class CurrencyDoc : XactDocContained
	{
		private static readonly XMLTag TAG_ID  = XMLTagStrings.GetTag("CURRENCY");

		private static readonly XMLTag ATTR_ID     = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_SYMBOL = XMLTagStrings.GetTag("symbol");
		private static readonly XMLTag ATTR_NAME   = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_DESC   = XMLTagStrings.GetTag("desc");
		
		public const int UNKNOWN_ID = 0;
		private string _dispDesc;

		public CurrencyDoc()
			: base(TAG_ID)
		{
		}

		public CurrencyDoc(CurrencyDoc peer)
			: base(peer)
		{
		}

		protected override XMLTag EleTag	{ get { return TAG_ID; } }

		public int ID
		{
			get { return ReadInt(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}

		public string Symbol
		{
			get
			{
				// An ID of 0 marks the unknown currency, which shows the current region's symbol
				// instead of the stored one.
				if (IsUnknown)
				{
					return System.Globalization.RegionInfo.CurrentRegion.CurrencySymbol;
				}
				return ReadString(ATTR_SYMBOL);
			}
			set { Write(ATTR_SYMBOL, value); }
		}

		public string Name
		{
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}

		[NotNull]
		public string Description
		{
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}

		public bool IsUnknown { get { return ID == UNKNOWN_ID; } }

		/// <summary>
		/// A display description that is set overrides Description only for display and is not
		/// written to the document.
		/// </summary>
		public string DisplayDesc
		{
			get { return _dispDesc ?? Description; }
			set { _dispDesc = value; }
		}

		public void Assign(CurrencyDoc peer)
		{
			base.Assign(peer);
		}

		public override string ToString()
		{
			return string.Format("{0} - {1}", Symbol, DisplayDesc);
		}

		/// <summary>
		/// Determines if a specified currency format is valid for paste.
		/// geater flexibility has been provided currency wise
		/// Copy of csource can be pasted to destination is source currency format code is unknown [null or 0 or string Empty]
		/// CSource can be pasted into CDest if source currency format is as same as destination
		/// else can not be pasted
		/// </summary>
		/// <param name="sourceCurr">The source currency.</param>
		/// <param name="destCurr">The dest currency.</param>
		/// <returns></returns>
		public static bool IsValidForPaste(int sourceCurr, int destCurr)
		{
			if ((sourceCurr == UNKNOWN_ID) || (destCurr == UNKNOWN_ID))
			{
				return true;
			}

			return (sourceCurr == destCurr);
		}
	}
}
