using System;
using System.Runtime.Serialization;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.SmartListRows
{
    /// <summary>
    /// Item for building Waste list
    /// </summary>
    public class WasteRow : SmartListRow, IEquatable<WasteRow>
    {
        public const string WASTE_ITEMID_COL = "ItemId";
        public const string WASTE_ROOM_COL = "Room";
        public const string WASTE_DESC_COL = "Description";
        public const string WASTE_CALC_COL = "Calc";
        public const string WASTE_QTY_COL = "Qty";
        public const string WASTE_WASTE_COL = "Waste";
		
        /// <summary>
        /// Row Keys
        /// </summary>
        private static readonly string[] _keyColumns = new[] { WASTE_ITEMID_COL };
        
        /// <summary>
        /// The unique ItemId of the waste Item
        /// </summary>
        private int _itemId;

        /// <summary>
        /// The room the waste item resides
        /// </summary>
        private string _room;

        /// <summary>
        /// Description of the waste item
        /// </summary>
        private string _description;

        /// <summary>
        /// To Calculate the waste item
        /// </summary>
        private string _calc;

        /// <summary>
        /// Count of the waste item
        /// </summary>
        private double _qty;

        /// <summary>
        /// Waste value
        /// </summary>
        private double _waste;

        /// <summary>
        /// ctor.
        /// </summary>
        public WasteRow ([NotNull] int itemId, [NotNull] string room, [NotNull] string description, 
            [NotNull] string calc, [NotNull] double qty, [NotNull]double waste)
		{
			_itemId = itemId;
			_room = room;
			_description = description;
			_calc = calc;
			_qty = qty;
            _waste = waste;
		}
		
        /// <summary>
        /// Create an empty instance
        /// </summary>
        public static WasteRow CreateEmptyInstance ()
        {
            // Item ID zero with empty strings and zero quantities; every empty row therefore
            // shares the same key.
            return new WasteRow(0, "", "", "", 0.0,0.0);
        }

        /// <summary>
        /// ItemId of the waste item
        /// </summary>
        [NotNull, DataMember]
        public int ItemId
        {
			get { return _itemId; }
            set
            {
				if (value != _itemId)
                {
					_itemId = value;
                    OnChange (WASTE_ITEMID_COL);
                }
            }
        }

        /// <summary>
        /// Room of the waste item
        /// </summary>
        [DataMember]
		[NotNull]
		public string Room
        {
			// A null room reads back as an empty string, while the setter compares against the raw
			// field.
			get { return _room ?? ""; }
            set
            {
				if (value != _room)
                {
					_room = value;
                    OnChange (WASTE_ROOM_COL);
                }
            }
        }

        /// <summary>
        /// Description of the waste item
        /// </summary>
        [DataMember, NotNull]
        public string Description
        {
			get { return _description; }
            set
            {
				if (value != _description)
                {
					_description = value;
                    OnChange (WASTE_DESC_COL);
                }
            }
        }

        /// <summary>
        /// To Calculate the waste item
        /// </summary>
        [DataMember, NotNull]
        public string Calc
        {
			get { return _calc; }
            set
            {
				if (value != _calc)
                {
					_calc = value;
                    OnChange (WASTE_CALC_COL);
                }
            }
        }

        /// <summary>
        /// Qty of the waste item
        /// </summary>
        [DataMember, NotNull]
        public double Qty
        {
			get { return _qty; }
            set
            {
				// Uses exact double comparison, unlike VariationSLRow.UnitPrice, so any tiny
				// difference raises OnChange, and assigning NaN always does because NaN is never
				// equal to itself.
				if (value != _qty)
                {
					_qty = value;
                    OnChange (WASTE_QTY_COL);
                }
            }
        }

        /// <summary>
        /// Waste value
        /// </summary>
        [DataMember, NotNull]
        public double Waste
        {
            get { return _waste; }
            set
            {
                if (value != _waste)
                {
                    _waste = value;
                    OnChange(WASTE_WASTE_COL);
                }
            }
        }
		
		/// <summary>
		/// Return a column value
		/// </summary>
		public override object GetColVal (string columnName)
		{
			switch (columnName)
			{
                case WASTE_CALC_COL:
                    // Reads the field directly; Calc returns the same field, so the result is
                    // identical.
                    return _calc;

                case WASTE_DESC_COL:
                    return Description;

                case WASTE_ITEMID_COL:
				    return ItemId;

                case WASTE_QTY_COL:
                    return Qty;

				case WASTE_ROOM_COL:
					return Room;

                case WASTE_WASTE_COL:
                    return Waste;

				default:
					throw new ArgumentException (string.Format ("Invalid column name: {0}", columnName), "columnName");
			}
		}

		/// <summary>
		/// Return the name of the key columns.
		/// </summary>
		/// <returns>For derived classes use a static readonly backing field as the return value. Never construct a new array on every call.</returns>
		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}

		/// <summary>
		/// .Net boiler plate
		/// </summary>
		public override bool Equals ([NotNull] object obj)
        {
			// Any object that is not a WasteRow, including null, compares as unequal.
			return Equals (obj as WasteRow);
        }

        /// <summary>
        /// .NET boilerplate
        /// </summary>
        public bool Equals ([NotNull] WasteRow other)
        {
            if (ReferenceEquals (null, other))
            {
                return false;
            }

            if (ReferenceEquals (this, other))
            {
                return true;
            }

            // Only the item ID is compared, so rows with different rooms, quantities or waste are
            // equal when their IDs match.
            return other.ItemId == _itemId;
        }

        /// <summary>
        /// Hack to make this a good SmartList row.
        /// </summary>
        public override int GetHashCode ()
        {
            // Hash depends only on the item ID so it stays consistent with Equals.
            return _itemId.GetHashCode();
        }
    }
}
