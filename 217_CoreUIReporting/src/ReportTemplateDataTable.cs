using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Rpt.Data;
using Core.Sys;

namespace Core.UI.Reporting
{
    /// <summary>
    /// Report template display table with column constants and helper methods.
    /// </summary>
    public class ReportTemplateDataTable : DataTable
    {
        /// <summary>
        /// Column names are shared with the row filter and FillItemFromRow. All four columns hold
        /// strings.
        /// </summary>
        public const string NAME = "Name";
        public const string TYPE = "Type";
        public const string DESC = "Description";
        public const string PERMANENT = "Permanent";
        private const string FormatTypeEquals = "Type = '{0}'";
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReportTemplateDataTable() : base()
        {
            Columns.Add(NAME);
            Columns.Add(TYPE);
            Columns.Add(DESC);
            Columns.Add(PERMANENT);
            AcceptChanges();
        }

        /// <summary>
        /// Load the list of ReportTemplateSelectionItem objects into the rows.
        /// </summary>
        /// <param name="items">The items to load.</param>
        public void Load(List<ReportTemplateSelectionItem> items)
        {
            if (items == null)
                return;
            // A null list leaves the table unchanged. Rows are appended to the rows already
            // present.
            EnumDbUIList<TemplateTypeEnum> map = new TemplateType().TemplateTypeList;
            DataRow dr;
            foreach (ReportTemplateSelectionItem item in items)
            {
                dr = NewRow();
                dr[NAME] = item.Name;
                // Stores the database code from TemplateTypeList, which FillItemFromRow maps back
                // with GetEnumValue.
                dr[TYPE] = map.GetDbValue(item.Type);
                dr[DESC] = item.Desc;
                // Stored as "Y" or "N", and read back through ColumnAsBoolean.
                dr[PERMANENT] = item.Permanent ? "Y" : "N";
                Rows.Add(dr);
            }
        }

        /// <summary>
        /// Return a row filter string for the given TemplateTypeEnum.
        /// </summary>
        /// <param name="type">TemplateTypeEnum enum to filter.</param>
        /// <returns>Row filter string</returns>
        public static string TypeFilterString(TemplateTypeEnum type)
        {
            EnumDbUIList<TemplateTypeEnum> map = new TemplateType().TemplateTypeList;
            return string.Format(FormatTypeEquals, map.GetDbValue(type));
        }

        /// <summary>
        /// Fill the given properties of the ReportTemplateSelectionItem with this row's data.
        /// </summary>
        /// <param name="item">ReportTemplateSelectionItem reference.</param>
        /// <param name="row">Source row.</param>
        public static void FillItemFromRow(ReportTemplateSelectionItem item, DataRow row)
        {
            EnumDbUIList<TemplateTypeEnum> map = new TemplateType().TemplateTypeList;
            item.Name = IDbUtils.ColumnAsString(row, NAME, false);
            item.Type = map.GetEnumValue(IDbUtils.ColumnAsString(row, TYPE, false));
            item.Desc = IDbUtils.ColumnAsString(row, DESC, false);
            item.Permanent = IDbUtils.ObjectToBoolean(row[PERMANENT]);
        }

        /// <summary>
        /// Replaces the report descriptions in the DataView with their localized versions.
        /// When two templates end up with the same description, the template name is
        /// appended to the later one so the descriptions stay unique.
        /// </summary>
        /// <param name="dView"></param>
        public static void FormatDataViewForCulture(ref DataView dView)
        {
            // Sorting by name decides which duplicate keeps the plain text. If templates A and B
            // both localize to "Summary", B becomes "Summary (B)". Because the sort is on NAME,
            // rewriting DESC does not move rows during enumeration.
            string currentSort = dView.Sort;
            // first sort the table back by template name
            dView.Sort = NAME;

            // Holds first-seen descriptions. Contains compares with exact, case-sensitive string
            // equality.
            List<string> FoundDescriptions = new List<string>();

            string culture = Core.Rpt.Data.Report.GetReportCultureName();

            System.Data.DataRowView Row;
            System.Data.DataColumnCollection Cols;
            string valueFromColumn = "";


            foreach ( System.Data.DataRowView R in dView )
            {
                Row = (System.Data.DataRowView)R;
                Cols = dView.Table.Columns;
                string filename = string.Empty;

                foreach ( System.Data.DataColumn C  in Cols ) 
                {
                   // NAME must come before DESC in column order, as the constructor adds them;
                   // otherwise the appended name is empty.
                   if ( C.ColumnName == NAME )
                       filename = Row[ C.ColumnName ].ToString();
                   if ( C.ColumnName == DESC )
                   {
                       valueFromColumn = Row[ C.ColumnName ].ToString();
                       string description = Core.Rpt.Data.Report.GetReportDescription(culture, 
                           valueFromColumn);
                       // duplicate descriptions get the template name appended to keep them unique
                       if ( FoundDescriptions.Contains( description ) )
	                   {
                           description += " (" + filename + ")";
	                   }
                       else
                           FoundDescriptions.Add( description );

                       // Writes through the view into the underlying table row.
                       Row[ C.ColumnName ] = description;
                   }
                }
                
            }
            // set the sort back to its original because this function gets called multiple times as user moves around
            dView.Sort = currentSort;

        }
    }
}
