/*
 * Describes how a property is formatted on Excel export and builds the matching Excel format
 * string. FormatString delegates to GetFormatString, which picks a base pattern by FormatType and
 * pads zeros for DecimalPlaces. ExcelColInfo pairs a column heading with such a format and
 * totalling options. ExcelData holds the object grid and an optional list of column infos.
 */
using System;
using System.Collections.Generic;

namespace Core.Sys
{
	/// <summary>
	/// User to indicate how to provide for Excel export.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class ExcelField : Attribute
	{
		public ExcelFormatType FormatType
		{
			get;
			set;
		}

		public int DecimalPlaces
		{
			get;
			set;
		}

		public bool Div100
		{
			get;
			set;
		}
		
		public string FormatString
		{
			get { return GetFormatString(this); }
		}

		public ExcelField(ExcelFormatType formatType)
		{
			FormatType = formatType;
		}

		public ExcelField(ExcelFormatType formatType, int decimalPlaces, bool div100)
		{
			FormatType = formatType;
			DecimalPlaces = decimalPlaces;
			Div100 = div100;
		}

		#region Public Methods

	    /// <summary>
	    /// Get the Excel format string given the attributes of the ExcelField.
	    /// </summary>
	    /// <param name="ef"></param>
	    /// <returns></returns>
	    public static string GetFormatString([NotNull] ExcelField ef)
	    {
	        var formatType = ef.FormatType;

	        switch (formatType)
	        {
	            case ExcelFormatType.Currency:
	                var currFmt = "$#,##0.00";
	                // The currency base already has two decimals, so only extra places are padded.
	                // DecimalPlaces 4 gives "$#,##0.0000"; values of 2 or less keep two decimals.
	                if (ef.DecimalPlaces > 2)
	                {
	                    currFmt = currFmt.PadRight(currFmt.Length + ef.DecimalPlaces - 2, '0');
	                }
	                return currFmt;
	            case ExcelFormatType.Percentage:
	                var percFmt = "0";
	                // DecimalPlaces 2 gives "0.00%"; zero or negative values give "0%".
	                if (ef.DecimalPlaces > 0)
	                {
	                    percFmt += ".";
	                    percFmt = percFmt.PadRight(percFmt.Length + ef.DecimalPlaces, '0');
	                }
	                percFmt += "%";
	                return percFmt;
	            case ExcelFormatType.Number:
	                var numFmt = "#,##0";
	                // DecimalPlaces 3 gives "#,##0.000"; zero or negative values give "#,##0".
	                if (ef.DecimalPlaces > 0)
	                {
	                    numFmt += ".";
	                    numFmt = numFmt.PadRight(numFmt.Length + ef.DecimalPlaces, '0');
	                }
	                return numFmt;
	            case ExcelFormatType.String:
	                // "@" is Excel's text format, so the cell content is shown as typed.
	                return "@";
	            case ExcelFormatType.Date:
	                return "mm/dd/yyyy";
	        }

	        // Any FormatType without a case falls back to Excel's General format.
	        return "General";
	    }
        #endregion
        
    }

	public class ExcelColInfo
	{

        public ExcelColInfo([NotNull] string colHeading, [NotNull] ExcelField format, bool total, [CanBeNull] Object totalValue)
		{
			ColHeading = colHeading;
			FieldFormat = format;
			Total = total;
			TotalValue = totalValue;

			// Alignment and auto-fit are not constructor parameters; they start with these
			// defaults and can be changed through their setters.
			ColumnAlignment = ColumnAlignment.Left;
			AutoFitColumn = true;
		}

        [NotNull]
		public string ColHeading
		{
			get;
			set;
		}

        [NotNull]
		public ExcelField FieldFormat
		{
			get;
			set;
		}

		public bool Total
		{
			get;
			set;
		}

        [CanBeNull]
        public Object TotalValue
        {
            get;
            set;
        }

		public ColumnAlignment ColumnAlignment
		{
			get;
			set;
		}

		public bool AutoFitColumn
		{
			get;
			set;
		}
		

	}
	
	public class ExcelData
	{
		[NotNull]
		private readonly Object[,]				_gridData;
        [CanBeNull]
		private List<ExcelColInfo>				_columnInfo;

		/// <summary>
		/// The grid array is stored by reference, not copied.
		/// </summary>
		public ExcelData([NotNull] Object[,] gridData, [CanBeNull] List<ExcelColInfo> colInfo)
		{
			_gridData = gridData;
			_columnInfo = colInfo;
		}

		[NotNull]
		public Object[,] GridData
		{
			get {return _gridData;}
		}

        [CanBeNull]
		public List<ExcelColInfo> ColumnInfo
		{
			get {return _columnInfo;}
		}

		/// <summary>
		/// Replaces any existing column list with a new empty one. numCols only sets the initial
		/// capacity, so the caller must still add each entry.
		/// </summary>
		public void SetColumnInfo(int numCols)
		{
			_columnInfo = new List<ExcelColInfo>(numCols);
		}
	}
}
