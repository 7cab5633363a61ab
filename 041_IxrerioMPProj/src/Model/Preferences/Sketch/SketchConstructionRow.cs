/*
 * Holds one sketch construction region setting as a list row of five text values: the raw name,
 * its translated form, a description, and the created and modified dates. Each property setter
 * stores a new value and calls OnChange with that column's name only when the value differs.
 * GetColVal maps the same column-name constants back to the properties, so the list can read cells
 * by name, and the Name column is the row's key.
 */
using System;
using Core.Data;

namespace Ixrerio.MP.Proj.Model.Preferences.Sketch
{
    /// <summary>
    /// Smart list row for a sketch construction region setting.
    /// </summary>
    public class SketchConstructionRow : SmartListRow
    {
        #region Constructors.


        /// <summary>
        /// Sets the fields directly, so building a row raises no OnChange; created and modified may
        /// be empty strings, as the list model passes for default regions.
        /// </summary>
        public SketchConstructionRow(string name, string transName, string description, string created, string modified) 
        {
            _name = name;
            _transName = transName;
            _description = description;
            _created = created;
            _modified = modified;
        }
        #endregion Constructors.

        #region Class Variables.

        private string _name;
        
        private string _description;
        
        private string _created;

        private string _modified;
        
        private string _transName;

        #endregion Class Variables.

        #region Attributes.

        #region Created

        public string Created
        {
            get
            {
                return _created;
            }
            set
            {
                // String != compares by value, so assigning an equal string, or null over null,
                // raises no change notification.
                if (value != _created)
                {
                    _created = value;
                    OnChange(CREATED_COL);
                }
            }
        }

        #endregion Created

        #region Description

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (value != _description)
                {
                    _description = value;
                    OnChange(DESC_COL);
                }

            }
        }

        #endregion Description

        #region Modified

        public string Modified
        {
            get
            {
                return _modified;
            }
            set
            {
                if (value != _modified)
                {
                    _modified = value;
                    OnChange(MODIFIED_COL);
                }
            }
        }

        #endregion Modified

        #region Name

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                if (value != _name)
                {
                    _name = value;
                    OnChange(NAME_COL);
                }
            }
        }
        #endregion

        #region TransName

        public string TransName
        {
            get
            {
                return _transName;
            }

            set
            {
                if (value != _transName)
                {
                    _transName = value;
                    OnChange(TRANSNAME_COL);
                }
            }
        }
        #endregion

        #endregion Attributes.

        #region Constants.

        /// <summary>
        /// These names link the row to its columns: the list model builds its columns with the same
        /// constants and GetColVal switches on them, so a changed value must match in both places.
        /// </summary>
        internal const string NAME_COL = "Name";

        internal const string DESC_COL = "Description";
        
        internal const string CREATED_COL = "Created";

        internal const string MODIFIED_COL = "Modified";

        internal const string TRANSNAME_COL = "TransName";
        #endregion

        #region Methods.

		/// <summary>
		/// Returns the property whose column constant matches columnName exactly; the match is case
		/// sensitive, so "name" falls to the default branch and throws ArgumentException naming the
		/// bad value.
		/// </summary>
		public override object GetColVal(string columnName)
		{
			switch (columnName)
			{
				case CREATED_COL:
					return Created;
				case DESC_COL:
					return Description;
				case MODIFIED_COL:
					return Modified;
				case NAME_COL:
					return Name;  									
				case TRANSNAME_COL:
					return TransName;
                default:
					throw new ArgumentException(String.Format("Invalid column name: {0}", columnName), "columnName");
			}

		}
        #endregion Methods.

		#region ColumnKeys property
		/// <summary>
		/// Rows are keyed by the untranslated Name rather than TransName; one static array serves
		/// every row and is returned as is by ColumnKeys.
		/// </summary>
		private static readonly string[] _keyColumns = new string[] { NAME_COL };

		public override string[] ColumnKeys
		{
			get { return _keyColumns; }
		}
		#endregion ColumnKeys property
    }
}
