/*
 * Represents one supporting event in a selection list as a code, a description and a rate. Setters
 * store a new value and report the column through OnChange only when the value differs, and
 * GetColVal returns the value for a column name. Code is the key column, so codes must be unique
 * within a list.
 */
using System;
using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Proj.Model
{
    public class SupportingEventListRow : SmartListRow
    {
        internal const string CODE_COL = "Code";
        internal const string DESCRIPTION_COL = "Description";
        internal const string RATE_COL = "Rate";

        private string _code;
        private string _description;
        private double _rate;

        public string Code
        {
            get
            {
                return _code;
            }
            set
            {
                if (_code != value)
                {
                    _code = value;
                    OnChange(CODE_COL);
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnChange(DESCRIPTION_COL);
                }
            }
        }

        public double Rate
        {
            get
            {
                return _rate;
            }

            set
            {
                // Doubles are compared through SysMath.CompareDoubles rather than !=, so a change
                // is reported only when that helper judges the values unequal.
                if (SysMath.CompareDoubles(_rate, value) != 0)
                {
                    _rate = value;
                    OnChange(RATE_COL);
                }

            }
        }

        /// <summary>
        /// Leaves Code and Description null and Rate zero until they are set.
        /// </summary>
        public SupportingEventListRow()
        {           
        }

        /// <summary>
        /// Assigns the fields directly, so construction raises no OnChange.
        /// </summary>
        public SupportingEventListRow(string code, string description, double rate)
        {
            _code = code;
            _description = description;
            _rate = rate;
        }

        /// <summary>
        /// Get row value from its data member
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
		public override object GetColVal(string columnName)
		{
			// Rate comes back boxed as a double; any name other than the three constants, compared
			// case sensitively, throws ArgumentException.
			switch (columnName)
			{
				case CODE_COL:
					return Code;

				case RATE_COL:
					return Rate;

				case DESCRIPTION_COL:
					return Description;

                default:
					throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
			}
        }

        #region ColumnKeys property
        /// <summary>
        /// Code must be unique as it is used as a key column
        /// </summary>
        private static readonly string[] _keyColumns = new string[]    { CODE_COL };
       
		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
		#endregion ColumnKeys property
	}
}
