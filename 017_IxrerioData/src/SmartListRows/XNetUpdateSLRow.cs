using System;
using System.ComponentModel;
using Core.Data;
using Core.Sys;
using System.Runtime.Serialization;

namespace Ixrerio.Data.SmartListRows
{
    /// <summary>One row of the available updates list.</summary>
    public class XNetUpdateSLRow : SmartListRow
    {
        public const string COL_ID = "ID";
        public const string COL_PRODUCT = "Product";
        public const string COL_DESCRIPTION = "Description";
        public const string COL_TARGET = "Target";
        public const string COL_SIZE = "Size";

        /// <summary>
        /// Row Keys
        /// </summary>
        private static readonly string[] _keyColumns = new[] { COL_ID };

        /// <summary>
        /// Starts at zero until ID is set.
        /// </summary>
        private int _id;

        /// <summary>
        /// Product name of the update item
        /// </summary>
        [NotNull]
        private string _product;

        /// <summary>
        /// Description of the update item
        /// </summary>
        [NotNull]
        private string _description;

        /// <summary>
        /// Target version of the update item
        /// </summary>
        [NotNull]
        private string _target;

        /// <summary>
        /// Size of the update item
        /// </summary>
        [NotNull]
        private string _size;

        /// <summary>
        /// Create an empty instance
        /// </summary>
        public XNetUpdateSLRow()
        {
        }

        /// <summary>
        /// Update Item ID
        /// </summary>
        [DataMember]
        public int ID
        {
			get { return _id; }
            set
            {
				// Setting the same ID again raises no change.
				if (value != _id)
                {
					_id = value;
                    OnChange (COL_ID);
                }
            }
        }

        /// <summary>
        /// Product name of update item
        /// </summary>
        [NotNull, DataMember]
        public string Product
        {
            get { return _product; }
            set
            {
                // A first assignment over the initial null raises OnChange even when the value is
                // an empty string.
                if (value != _product)
                {
                    _product = value;
                    OnChange(COL_PRODUCT);
                }
            }
        }

        /// <summary>
        /// Description of the update item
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
                    OnChange (COL_DESCRIPTION);
                }
            }
        }

        /// <summary>
        /// Target Version of update item
        /// </summary>
        [DataMember, NotNull]
        public string Target
        {
			get { return _target; }
            set
            {
				if (value != _target)
                {
					_target = value;
                    OnChange (COL_TARGET);
                }
            }
        }

        /// <summary>
        /// Size of the update item
        /// </summary>
        [DataMember, NotNull]
        public string Size
        {
			get { return _size; }
            set
            {
				if (value != _size)
                {
					_size = value;
                    OnChange (COL_SIZE);
                }
            }
        }

        /// <summary>
        /// Enable rows to be selectable.
        /// </summary>
        public override object GetColVal (string columnName)
        {
            switch (columnName)
            {
                case COL_ID:
                    // The ID is returned boxed as an int; the other columns are strings.
                    return ID;

                case COL_PRODUCT:
                    return Product;
				
				case COL_DESCRIPTION:
                    return Description;

				case COL_TARGET:
                    return Target;

				case COL_SIZE:
                    return Size;

				default:
					// Unknown column names throw, so callers must use the five COL_ constants.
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
	}
}
