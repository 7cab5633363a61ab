/*
 * Defines the XML-backed documents for frequently used items. MasterDoc is the FREQ_USED element:
 * it holds a last-accessed time and a lazily created items collection. MasterItemDoc is one ITEM
 * per code and holds a comma-separated counts string, newest slot first, where an empty field
 * means zero. AddCount adds to the newest slot, GetCount sums a given number of the newest slots,
 * and SlideCounts ages the list by prepending empty slots. SlideCounts also keeps at most
 * MAX_HISTORY slots and removes the item once none hold a count.
 */
using System;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Busi.EstimateData
{
	internal class MasterDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FREQ_USED");
		private static readonly XMLTag ATTR_LAST_ACCESSED = XMLTagStrings.GetTag("lastAccessed");

		/// <summary>
		/// Created on first access of MasterItems and dropped in DestroySubElements, so the next
		/// access creates a fresh wrapper.
		/// </summary>
		private MasterItemsDoc _masterItems;

		public MasterDoc() : base(TAG_NAME) { }
		public MasterDoc(MasterDoc peer) : base(peer) { }
		public MasterDoc(XactDoc parent) : base(parent, TAG_NAME) { }
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public void Assign(MasterDoc peer) { base.Assign(peer); }

		protected override void DestroySubElements()
		{
			_masterItems = null;
		}

		public XWDateTime LastAccessed
		{
			get
			{
				XWDateTime dt = ReadDateTime(ATTR_LAST_ACCESSED);
				// A year of 1 is treated as unset and replaced with the current time, so a
				// document with no stamp reads as accessed now.
				if (dt.Year == 1)
					dt = new XWDateTime(true);	// Flush to now
				return dt;
			}
			set { Write(ATTR_LAST_ACCESSED, value); }
		}

		public MasterItemsDoc MasterItems
		{
			get
			{
				if (_masterItems == null)
					_masterItems = new MasterItemsDoc(this);
				return _masterItems;
			}
			// Assigns into the existing or newly created items document rather than replacing the
			// cached reference.
			set { MasterItems.Assign(value); }
		}
	}

	public class MasterItemDoc : XactDocContained
	{
		internal const string ID_PREFIX = "ITM";
		private const char DELIMITER = ',';
		private const int MAX_HISTORY = 12;
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag ATTR_COUNTS = XMLTagStrings.GetTag("counts");

		public MasterItemDoc() : base(TAG_NAME) { }
		public MasterItemDoc(MasterItemDoc peer) : base(peer) { }
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		public void Assign(MasterItemDoc peer) { base.Assign(peer); }

		private string IDString
		{
			get { return ReadString(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}

		public string Code
		{
			get
			{
				string value = IDString;
				if (value.Length == 0)
					return "";

				// The stored id carries the ITM prefix, so "ITMabc" yields "abc". An empty id
				// yields an empty code.
				return value.Substring(ID_PREFIX.Length);
			}
			set { IDString = ID_PREFIX + value; }
		}

		public void AddCount(int count)
		{
			// Example: counts "5,,3" mean 5 in the newest slot, 0 in the second and 3 in the
			// third.
			string origCounts = ReadString(ATTR_COUNTS);
			if (origCounts.Length == 0)
			{
				// No original -- just use provided
				Write(ATTR_COUNTS, count.ToString());
				return;
			}

			// Adding 2 works as follows: "" becomes "2", "5" becomes "7", ",3" becomes "2,3" and
			// "5,,3" becomes "7,,3". The checked additions throw OverflowException instead of
			// wrapping.
			int indexOfComma = origCounts.IndexOf(DELIMITER);
			if (indexOfComma < 0)
			{
				// Single number -- just add provided
				int origCount = Convert.ToInt32(origCounts);
				int newCount = checked(origCount + count);
				Write(ATTR_COUNTS, newCount.ToString());
				return;
			}

			if (indexOfComma == 0)
			{
				// Zero count for current month -- just add
				Write(ATTR_COUNTS, count + origCounts);
				return;
			}

			// Increment first count
			int firstCount = Convert.ToInt32(origCounts.Substring(0, indexOfComma));
			int combinedCount = checked(firstCount + count);
			Write(ATTR_COUNTS, combinedCount + origCounts.Substring(indexOfComma));
		}

		public int GetCount(int histCount)
		{
			string origCounts = ReadString(ATTR_COUNTS);
			int combinedCount = 0;
			int startIndex = -1;
			int length = origCounts.Length;
			// Reads at most histCount slots. For "5,,3" with histCount 2, the first pass adds 5
			// and the second sees an empty field; the result is 5. With histCount 3, the last pass
			// finds no comma and adds 3, giving 8. Int32.MaxValue sums every slot.
			for (int i = 0; i < histCount && startIndex + 1 < length; i = checked(i + 1))
			{
				int indexOfComma = origCounts.IndexOf(DELIMITER, checked(startIndex + 1));
				if (indexOfComma < 0)	// Found last count
				{
					// Just convert rest of string
					int workingCount = Convert.ToInt32(origCounts.Substring(checked(startIndex + 1)));
					combinedCount = checked(combinedCount + workingCount);
					break;
				}
				if (indexOfComma == checked(startIndex + 1))
				{
					// Zero count, just continue on
				}
				else
				{
					// Covert and add in
					int workingCount = Convert.ToInt32(origCounts.Substring(checked(startIndex + 1), indexOfComma - (checked(startIndex + 1))));
					combinedCount = checked(combinedCount + workingCount);
				}
				startIndex = indexOfComma;
			}
			return combinedCount;
		}

		public void SlideCounts(int slides)
		{
			string origCounts = ReadString(ATTR_COUNTS);

			string padding = "";
			// Prepends one empty slot per slide, so sliding "5,,3" by 2 gives ",,5,,3".
			padding = padding.PadLeft(slides, DELIMITER);
			origCounts = padding + origCounts;

			// Find MAX_HISTORY index
			int indexOfComma = -1;
			int origLength = origCounts.Length;
			// Finds the comma that ends the MAX_HISTORY-th slot. If text follows it, the string is
			// cut there, and trailing empty slots are then trimmed.
			for (int i = 0; i < MAX_HISTORY && indexOfComma + 1 < origLength; ++i)
			{
				indexOfComma = origCounts.IndexOf(DELIMITER, checked(indexOfComma + 1));
				if (indexOfComma < 0)
					break;
			}
			if (indexOfComma >= 0 && indexOfComma + 1 < origLength)
				origCounts = origCounts.Substring(0, indexOfComma + 1);

			origCounts = origCounts.TrimEnd(DELIMITER);
			// Example: "5" slid by 12 becomes twelve commas followed by "5". It is cut to the
			// twelve commas and trimmed to empty, so the item removes itself. Slid by 11 instead,
			// the "5" survives as the twelfth slot.
			if (origCounts.Length == 0)
			{
				// No counts left -- delete self
				RemoveSelf(false);
				return;
			}
			Write(ATTR_COUNTS, origCounts);
		}
	}
}
