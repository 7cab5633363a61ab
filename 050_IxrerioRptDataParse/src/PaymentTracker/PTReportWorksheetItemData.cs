using System;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Rpt.DataParse.PaymentTracker
{
	/// <summary>
	/// A worksheet line item
	/// </summary>
	public class PTReportWorksheetItemData
	{
		internal int _supplementNum;

		/// <summary>
		/// The description of the item
		/// </summary>
		internal string _desc;

		/// <summary>
		/// The amounts for the line
		/// </summary>
		internal PTReportWorksheetLineAmounts _amounts;

		internal bool _overrideDeferred;

		internal string _overrideNote;

		internal double _qty;

		internal string _unit;

		internal bool _deleted;

		internal string _linNum;

		internal bool _isBold;

		internal bool _isNote;

		internal bool _attached;

		internal String _priceNote;

		internal bool _hasReceipts;

		internal bool _directReplacement;

		internal Int32 _coverageID;

		internal Int32 _sublimitID;

		/// <summary>
		/// Returns supplement number of this item
		/// </summary>
		public Int32 SupplementNum
		{
			get { return _supplementNum; }
		}

		/// <summary>
		/// Returns the description
		/// </summary>
		public String Description
		{
			get { return _desc; }
		}

		/// <summary>
		/// Returns the amounts object for this item
		/// </summary>
		public PTReportWorksheetLineAmounts Amounts
		{
			get { return _amounts; }
		}

		/// <summary>
		/// returns if the overrides deffered flag is set(override the item total is deferred)
		/// </summary>
		public bool OverrideDeferred
		{
			get { return _overrideDeferred; }
		}

		/// <summary>
		/// returns override note string
		/// </summary>
		public String OverrideNote
		{
			get { return _overrideNote; }
		}

		/// <summary>
		/// Returns line item quantity
		/// </summary>
		public Double Quantity
		{
			get { return _qty; }
		}

		/// <summary>
		/// Returns unit string.
		/// </summary>
		public String Unit
		{
			get { return _unit; }
		}

		/// <summary>
		/// Tells if this item is deleted or not.  This property can be used in setting also, but
		/// setting it does not mark the property dirty or anything.
		/// </summary>
		public bool Deleted
		{
			get { return _deleted; }
			// Setting this only changes the field. Nothing else is notified or recalculated.
			set { _deleted = value; }
		}

		/// <summary>
		/// Tells if this item is direct replacement or not.  This property can be used in setting also, but
		/// setting it does not mark the property dirty or anything.
		/// </summary>
		public bool DirectReplacement
		{
			get { return _directReplacement; }
			set { _directReplacement = value; }
		}

		/// <summary>
		/// Returns the line number of this item.
		/// </summary>
		public String LineNumber
		{
			get { return _linNum; }
		}

		/// <summary>
		/// Tells if this item is a note or not.  This property can be used in setting also, but
		/// setting it does not mark the property dirty or anything.
		/// </summary>
		public bool IsNote
		{
			get { return _isNote; }
			set { _isNote = value; }
		}

		/// <summary>
		/// Tells if this item is attached to the note above it.  This property can be used in 
		/// setting also, but setting it does not mark the property dirty or anything.
		/// </summary>
		public bool IsNoteAttached
		{
			get { return _attached; }
			set { _attached = value; }
		}

		/// <summary>
		/// Tells if this item is bold or not.  This property can be used in setting also, but
		/// setting it does not mark the property dirty or anything.
		/// </summary>
		public bool IsBold
		{
			get { return _isBold; }
			set { _isBold = value; }
		}

		/// <summary>
		/// Get or set the note string for the item
		/// </summary>
		public String PriceNote
		{
			get { return _priceNote; }
			set { _priceNote = value; }
		}

		/// <summary>
		/// Get or set receipt
		/// </summary>
		public bool HasReceipts
		{
			get { return _hasReceipts; }
			set { _hasReceipts = value; }
		}

		/// <summary>
		/// The coverage this line belongs to. It is expected to match a key in
		/// PTReportWorksheetData.Coverages.
		/// </summary>
		public Int32 CoverageID
		{
			get { return _coverageID; }
		}

		/// <summary>
		/// The sublimit this line belongs to. It is expected to match a key in that coverage's
		/// Sublimits dictionary.
		/// </summary>
		public Int32 SublimitID
		{
			get { return _sublimitID; }
		}
	}
}
