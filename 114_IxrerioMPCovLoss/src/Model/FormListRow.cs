/*
 * A single row of the forms list that holds one form's code and edition and serves both to the
 * list by column name. Only the code column is declared as the row key, so selection keys for this
 * row hold just the code.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.CovLoss.Model
{
	public class FormListRow : SmartListRow
	{
		#region Constants

		public const string FORM_NO_COL = "Code";
		public const string EDITION_COL = "Edition";
        private string _code;
        private string _edition;
		/// <summary>
		/// One shared array that every row returns from ColumnKeys. Edition is left out of it, so
		/// two rows with the same code and different editions have the same key.
		/// </summary>
		private static readonly string[] _keyColumns = new[]
			{
				FORM_NO_COL
			};
		#endregion
		#region Properties
		#endregion
		#region Constructors

		public FormListRow(string code, string edition)
			: base()
		{
			_code = code;
			_edition = edition;
		}
		#endregion
		#region Methods

	    #endregion
	    #region Implementation of SmartListRow

        /// <summary>
        /// The setter calls OnChange with the column name only when the value actually changes, so
        /// assigning the same code raises nothing.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                if (_code != value)
                {
					_code = value;
                    OnChange(FORM_NO_COL);
                }
            }
        }

        public string Edition
        {
            get { return _edition; }
            set
            {
                if (_edition != value)
                {
                    _edition = value;
                    OnChange(EDITION_COL);
                }
            }
        }

        /// <summary>
        /// Column names are matched exactly against the two constants. Any other name throws
        /// ArgumentException rather than returning null.
        /// </summary>
        public override object GetColVal(string columnName)
	    {
	        switch (columnName)
	        {
	            case FORM_NO_COL:
	                return Code;
	            case EDITION_COL:
	                return Edition;
	            default:
	                throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
	        }
	    }

	    public override string[] ColumnKeys
	    {
			get { return _keyColumns; }
		}

	    #endregion
	}
}
