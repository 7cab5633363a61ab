/*
 * Price list selection row with a name, profile, description, dates, currency, culture, and a
 * flags integer held as a BitArray indexed by PriceListFlagIndexes. The bool properties read and
 * write single bits of that array. The static Is... helpers test the same bits in a raw flags
 * integer without needing an instance. ProfileCode starts as NoProfile, the empty string.
 */
using System;
using System.Collections;
using Core.Sys;
using Ixrerio.Data.PLDoc;

namespace Ixrerio.Interface.ITables
{
    public class PriceListSelectionItem
	{
        public const string NoProfile = "";

		public PriceListSelectionItem()
		{
			ProfileCode = NoProfile;
		}

		#region Public members
        public string Name { get; set;}

        [NotNull]
        public string ProfileCode { get; set; }

        public string Description { get; set; }

        public bool FendanexPricing { get; set; }

        public XWDateTime Created { get; set; }

        public XWDateTime Modified { get; set; }

        public int CurrencyID { get; set; }

        public string Culture { get; set; }

        /// <summary>
        /// Reads the bit array as an integer, or 0 when the array is null. A write replaces the
        /// whole array with one built from the value, so every flag property then reflects it.
        /// </summary>
        public int Flags
        {
			get { return _flagArray != null ? SysConvert.IntegerFromBitArray(_flagArray) : 0; }
			set { _flagArray = SysConvert.BitArrayFromInteger(value); }
        }

        /// <summary>
        /// Reads the PasswordProtected bit, false when the array is null; the setter changes that
        /// one bit in place, and Flags then reports the change.
        /// </summary>
        public bool PasswordProtected
        {
			get { return _flagArray != null && _flagArray[(int)PriceListFlagIndexes.PasswordProtected]; }
			set { _flagArray[(int)PriceListFlagIndexes.PasswordProtected] = value; }
        }

		/// <summary>
		/// Tests the PasswordProtected bit of a raw flags integer; IsProtectModify, IsProtectDelete
		/// and IsProtectDuplicate do the same for their own bits.
		/// </summary>
		public static bool IsPasswordProtected(int flags)
		{
			BitArray ffs = SysConvert.BitArrayFromInteger(flags);
			return ffs[(int)PriceListFlagIndexes.PasswordProtected];
		}

        public bool ProtectModify
        {
			get { return _flagArray != null && _flagArray[(int)PriceListFlagIndexes.ProtectModify]; }
			set { _flagArray[(int)PriceListFlagIndexes.ProtectModify] = value; }
        }

		public static bool IsProtectModify(int flags)
		{
			BitArray ffs = SysConvert.BitArrayFromInteger(flags);
			return ffs[(int)PriceListFlagIndexes.ProtectModify];
		}


        public bool ProtectDelete
        {
			get { return _flagArray != null && _flagArray[(int)PriceListFlagIndexes.ProtectDelete]; }
			set { _flagArray[(int)PriceListFlagIndexes.ProtectDelete] = value; }
        }

		public static bool IsProtectDelete(int flags)
		{
			BitArray ffs = SysConvert.BitArrayFromInteger(flags);
			return ffs[(int)PriceListFlagIndexes.ProtectDelete];
		}


        public bool ProtectDuplicate
        {
			get { return _flagArray != null && _flagArray[(int)PriceListFlagIndexes.ProtectDuplicate]; }
			set { _flagArray[(int)PriceListFlagIndexes.ProtectDuplicate] = value; }
        }

		public static bool IsProtectDuplicate(int flags)
		{
			BitArray ffs = SysConvert.BitArrayFromInteger(flags);
			return ffs[(int)PriceListFlagIndexes.ProtectDuplicate];
		}

		/// <summary>
		/// Returns the code unchanged, so a price list's unique ID is its code.
		/// </summary>
		public static string ComposeUniqueID(string code)
		{
			return code;
		}

		/// <summary>
		/// True only for a non-null empty string, which is the NoProfile value; null gives false.
		/// </summary>
		public static bool IsNoProfile(string profileCode)
		{
			return (profileCode != null) && (profileCode.Length == 0);
		}

		#endregion

		#region Private members
		/// <summary>
		/// One bit per PriceListFlagIndexes value, all false at the start, so a new item's Flags is
		/// 0.
		/// </summary>
		private BitArray _flagArray = new BitArray(Enum.GetValues(typeof(PriceListFlagIndexes)).Length);

		// Named by 115 (PriceList's read-only selection), which no version of the class held: the
		// flag values as bits of Flags; a read-only list is one protected from modification.
		public enum FlagsEnum
		{
			/// <summary>
			/// Shifts 1 left by the ProtectModify index, giving a mask of that single bit; for
			/// example, index 2 gives 4.
			/// </summary>
			ReadOnly = 1 << (int)PriceListFlagIndexes.ProtectModify
		}
		#endregion
	};
}
