/*
 * Represents one selectable jurisdiction row in a smart list, with a name and a text flag that is
 * "Yes" for zip-code jurisdictions and empty otherwise. Property setters report changes by column
 * name, and GetColVal returns values by those same column names.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Proj.Model.TaxJurisdiction
{
    public class TaxJurisdictionRow : SmartListRow
    {
        #region Fields

        #region Constants

        internal const string NAME_COL = "Name";
        internal const string IS_ZIPCODE_JURIS_COL = "IsZipCodeJursidiction";

        #endregion//Constants

        #region Privates

        private string _name;
        /// <summary>
        /// Starts empty so that rows built without the flag read as not zip-code; the list model's
        /// zip filter compares this text with "Yes".
        /// </summary>
        private string _isZipCodeJursidiction = string.Empty;

        #endregion //Privates

        #endregion //Fields

        #region Properties

        public string Name
        {
            get { return _name; }
            // OnChange fires only when the value really differs; since _name starts null, the
            // constructor raises it for any non-null name.
            set { if (value != _name) { _name = value; OnChange(NAME_COL); } }
        }

        public string IsZipCodeJursidiction
        {
            get { return _isZipCodeJursidiction; }
            set { if (value != _isZipCodeJursidiction) { _isZipCodeJursidiction = value; OnChange(IS_ZIPCODE_JURIS_COL); } }
        }

        #endregion //Properties

        #region Constructor

        public TaxJurisdictionRow(string name) : this(name, false) { }
        
        public TaxJurisdictionRow(string name, bool isZipCodeJursidiction)
        {
            Name = name;

            if (isZipCodeJursidiction)
            { IsZipCodeJursidiction = "Yes"; }
        }

        #endregion //Constructor

        #region Public Methods

        public static TaxJurisdictionRow CreateEmptyInstance()
        {
            return new TaxJurisdictionRow(string.Empty, false);
        }

        #endregion //Public Methods

        #region SmartListRow Overrides

        public override object GetColVal(string columnName)
        {
            switch (columnName)
            {
                case NAME_COL:
                    return Name;
                case IS_ZIPCODE_JURIS_COL:
                    return IsZipCodeJursidiction;
                default:
                    // Any name other than the two column constants is rejected here instead of
                    // returning null.
                    throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
            }
        }

        /// <summary>
        /// Only the name forms the row key, so two rows with the same name share one key.
        /// </summary>
        private static readonly string[] _keyColumns = { NAME_COL };
        public override string[] ColumnKeys { get { return _keyColumns; } }

        #endregion//SmartListRow Overrides
    }
}
