namespace Ixrerio.MP.Proj.Model
{
    using System;
    using Core.Data;
    using Core.Sys;

    /// <summary>
    /// Summarizes data on a row element of items using a supporting event
    /// </summary>
    public class ItemUsingSupportingEventRow : SmartListRow
    {
        /// <summary>
        /// Column name for id (not shown in grid)
        /// </summary>
        public const string COL_ID = "ID";
        /// <summary>
        /// Column name for cost catalog
        /// </summary>
        public const string COL_CAT = "CatDisplay";
        /// <summary>
        /// Column name for selector
        /// </summary>
        public const string COL_SEL = "SelDisplay";
        /// <summary>
        /// Column name for activity
        /// </summary>
        public const string COL_ACT = "ActDisplay";
        /// <summary>
        /// Column name for description
        /// </summary>
        public const string COL_DESC = "DescDisplay";
        /// <summary>
        /// ID is the only key column, so rows count as the same when their summary item IDs are
        /// equal.
        /// </summary>
        private static readonly string[] _keyColumns = new string[] { COL_ID };
        private int _id;
        private string _catDisplay;
        private string _selDisplay;
        private string _actDisplay;
        private string _descDisplay;

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemUsingSupportingEventRow" /> class.
        /// </summary>
        /// <param name="index">    Identifer given to this item </param>
        /// <param name="catDisplay">The cost catalog</param>
        /// <param name="selDisplay">The selector</param>
        /// <param name="actDisplay">The activity</param>
        /// <param name="descriptionDisplay">The item description</param>
        public ItemUsingSupportingEventRow(int index, string catDisplay, string selDisplay, string actDisplay, string descriptionDisplay)
        {
            // The index is the summary item ID, which the model uses to remove duplicates.
            this._id = index;
            this._catDisplay = catDisplay;
            this._actDisplay = actDisplay;
            this._descDisplay = descriptionDisplay;
            this._selDisplay = selDisplay;
        }

        /// <summary>
        /// Gets or sets id
        /// </summary>
        public int ID
        {
            get
            {
                return this._id;
            }

            set
            {
                // The setters raise OnChange only when the value actually changes, which avoids
                // needless grid refreshes.
                if (value != this._id)
                {
                    this._id = value;
                    this.OnChange(COL_ID);
                }
            }
        }

        /// <summary>
        /// Gets or sets the cat
        /// </summary>
        public string CatDisplay
        {
            get
            {
                return this._catDisplay;
            }

            set
            {
                // String inequality here compares values, not references, so assigning an equal
                // string raises no change.
                if (value != this._catDisplay)
                {
                    this._catDisplay = value;
                    this.OnChange(COL_CAT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the display of the sel
        /// </summary>
        public string SelDisplay
        {
            get
            {
                return this._selDisplay;
            }

            set
            {
                if (value != this._selDisplay)
                {
                    this._selDisplay = value;
                    this.OnChange(COL_SEL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the display of the act
        /// </summary>
        public string ActDisplay
        {
            get
            {
                return this._actDisplay;
            }

            set
            {
                if (value != this._actDisplay)
                {
                    this._actDisplay = value;
                    this.OnChange(COL_ACT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the display of the description
        /// </summary>
        public string DescDisplay
        {
            get
            {
                return this._descDisplay;
            }

            set
            {
                if (value != this._descDisplay)
                {
                    this._descDisplay = value;
                    this.OnChange(COL_DESC);
                }
            }
        }

        /// <summary> Gets class column value. requires custom implementation </summary>
        /// <param name="columnName"> work class column name </param>
        /// <returns> value </returns>
        public override object GetColVal(string columnName)
        {
            // Each case must match a column name registered by the model; an unknown name throws
            // rather than returning null.
            switch (columnName)
            {
                case COL_ACT:
                    return ActDisplay;
                case COL_CAT:
                    return CatDisplay;
                case COL_DESC:
                    return DescDisplay;
                case COL_ID:
                    return ID;
                case COL_SEL:
                    return SelDisplay;
                default:
                    // This exception names the bad column and the parameter, which points straight
                    // to a mismatch between the column constants.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// Gets Column Keys
        /// </summary>
        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
    }
}
