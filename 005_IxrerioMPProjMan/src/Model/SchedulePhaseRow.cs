/*
 * Wraps one schedule phase name as a smart-list row with a single column, "Description", which is
 * both the only value GetColVal can return and the only key column. Setting Description raises a
 * change notification for that column only when the value actually differs.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.MP.ProjMan.Model
{
    public class SchedulePhaseRow : SmartListRow
    {
        #region Constants
		#region Internal

	    internal const string PHASE_DESC_COL = "Description";
	    #endregion

	    /// <summary>
	    /// Shared by every instance; ColumnKeys hands out this same array for all rows.
	    /// </summary>
	    private static readonly string[] _keyColumns = { PHASE_DESC_COL };
	    #endregion

		#region Instance Properties & Fields

		#region Private

	    [NotNull]
		private string _description;
		#endregion 
		#endregion

		[NotNull]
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
				    OnChange(PHASE_DESC_COL);
			    }
		    }
	    }

	    #region Instance Methods
		#region Public
		public override object GetColVal(String columnName)
        {
            switch (columnName)
            {
                case PHASE_DESC_COL:
                    return Description;
            }

            // Any column name other than Description, including null, ends here with
            // ArgumentException.
            throw new ArgumentException(string.Format("Invalid column name: {0}", columnName), "columnName");
        }
		#endregion

		#region Protected

        public override string[] ColumnKeys
        {
            get
            {
                return _keyColumns;
            }
        }
		#endregion
		#region Constructors

        public SchedulePhaseRow([NotNull] string description)
        {
            _description = description;
        }
		#endregion 
		#endregion 
    }
}
