using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Core.UI.Reporting
{
    /// <summary>
    /// Print utility for DevExpress GridView data
    /// </summary>
    public class GridPrinter
    {
        /// <summary>
        /// Calculate the width of the grid using the column info
        /// </summary>
        /// <param name="gridView">The GridView containing the columns</param>
        /// <param name="colWidths">Column width and name dictionary</param>
        /// <param name="fix">True to include fixed width columns</param>
        /// <param name="var">True to include variable width columns</param>
        /// <returns>Grid width used</returns>
        public static float GetGridWidth( GridView gridView, Dictionary<string, float> colWidths, 
            bool fix, bool var )
        {
            // A null view or an empty width table gives 0. Only columns that have an entry in
            // colWidths are summed, so hidden columns add nothing.
            if( gridView == null || colWidths == null || colWidths.Count == 0 )
                return 0;

            float rtn = 0;
            foreach( GridColumn col in gridView.Columns )
            {
                if( colWidths.ContainsKey(col.FieldName) )
                {
                    // A clear FixedWidth flag marks a variable width column.
                    if( (col.Options & DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth) == 0 )
                    {
                        // variable width column
                        if( !var )
                            continue;
                    }
                    else
                    {
                        // fixed width column
                        if( !fix )
                            continue;
                    }
                    
                    rtn += colWidths[col.FieldName];
                }
            }

            return rtn;
        }

        /// <summary>
        /// Set the column widths for printing.  Fixed width columns take priority. Variable
        /// columns either expand or contract to fill remaining space (with baseline fixed 
        /// column width always available).
        /// </summary>
        /// <param name="gridView">Source GridView</param>
        /// <param name="colWidths">ref Column widths</param>
        /// <param name="pageWidth">Target width in pixels</param>
        /// <param name="colScale">Column scale type enum</param>
        /// <param name="widthScale">Scaling used for future printing</param>
        public static bool SetColWidths( GridView gridView, Dictionary<string, float> colWidths,
                float pageWidth, GridColScaleTypes colScale, out float widthScale )
        {
            // Stays 1 unless the columns cannot be fitted otherwise. Callers shrink the font and
            // the table by it when it is below 1.
            widthScale = 1;

            if( gridView == null || colWidths == null )
                return false;	// guard

            // The table is rebuilt from the visible columns, keyed by FieldName. Two visible
            // columns with the same FieldName would make Add throw.
            colWidths.Clear();
            // initialize with the visible column widths
            for( int ix=0, count = gridView.VisibleColumnCount; ix < count; ++ix )
            {
                GridColumn col = gridView.GetVisibleColumn( ix );
                colWidths.Add( col.FieldName, col.VisibleWidth );
            }

            // Display always scales uniformly, up or down. DisplayContractOnly scales only when the
            // grid is too wide, e.g. 1200 px on an 800 px page gives 0.667. Grid first shrinks
            // columns in stages, or, when under the page width, grows only the variable columns to
            // fill it.
            if( colScale == GridColScaleTypes.Display || 
                (colScale == GridColScaleTypes.DisplayContractOnly &&
                    GridPrinter.GetGridWidth(gridView, colWidths, true, true) > pageWidth) )
            {
                // simple scaling
                widthScale = pageWidth / GridPrinter.GetGridWidth(gridView, colWidths, true, true);
            }
            else if( GridPrinter.GetGridWidth(gridView, colWidths, true, true) > pageWidth )
            {
                // proportional adjust of variable columns
                GridPrinter.AdjustColsProportionally( gridView, colWidths, pageWidth, false,
                    true, true );
                // The first pass shrank every column, but not below its design Width. This pass
                // shrinks only the variable columns, now down to MinWidth. Fixed columns are left
                // as they are.
                if( GridPrinter.GetGridWidth(gridView, colWidths, true, true) > pageWidth )
                {
                    // proportional adjust FIX design columns
                    GridPrinter.AdjustColsProportionally( gridView, colWidths, pageWidth, 
                        true, true, false );
                    // This pass lets every column shrink down to its MinWidth.
                    if( GridPrinter.GetGridWidth(gridView, colWidths, true, true) > pageWidth )
                    {
                        // proportional adjust FIX & VAR columns
                        GridPrinter.AdjustColsProportionally( gridView, colWidths, pageWidth,
                                false, false, false );
                        // When the MinWidths alone exceed the page, uniform scaling makes up the
                        // rest.
                        if( GridPrinter.GetGridWidth(gridView, colWidths, true, true) > pageWidth )
                        {
                            // simple scaling last resort
                            widthScale = pageWidth / GridPrinter.GetGridWidth(gridView, colWidths, true, true);
                        }
                    }
                }
            }
            else if( colScale == GridColScaleTypes.Grid )
            {
                // we're under the width so adjust the VAR columns
                GridPrinter.AdjustColsProportionally( gridView, colWidths, pageWidth, 
                    true, true, true );
            }

            return true;
        }

        /// <summary>
        /// Proportionally adjust the columns to fit the target width
        /// </summary>
        /// <param name="gridView">Source GridView</param>
        /// <param name="colWidths">ref Column widths</param>
        /// <param name="width">Target width in pixels</param>
        /// <param name="varOnly">True = variable width columns only</param>
        /// <param name="fixDesign">True = include fixed columns which span design widths</param>
        /// <param name="varDesign">True = include variable columns which span design widths</param>
        /// <returns>bool True if success, False if not</returns>
        public static bool AdjustColsProportionally( GridView gridView, 
            Dictionary<string, float> colWidths, float width, bool varOnly,
            bool fixDesign, bool varDesign )
        {
            if( gridView == null || colWidths == null )
                return false;	// guard

            // The weight table lists the columns this call may change: those in colWidths and,
            // when varOnly is set, only those without FixedWidth.
            Dictionary<string, float> currentWeights = new Dictionary<string, float>();
            // build a weight table for one pass
            foreach( GridColumn col in gridView.Columns )
            {
                if( colWidths.ContainsKey(col.FieldName) )
                {
                    if( varOnly )
                    {
                        if( (col.Options & DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth) == 0 )
                        {
                            // variable width column
                            currentWeights.Add( col.FieldName, 0 );
                        }
                    }
                    else
                        currentWeights.Add( col.FieldName, 0 );
                }
            }

            float designWidth;
            // mult flips the comparison, so one loop either shrinks toward the target or grows
            // toward it.
            bool increasing = (GridPrinter.GetGridWidth(gridView, colWidths, true, true) > width);
            int mult = increasing ? 1 : -1;
            // Ends when the target is reached, when a full pass leaves every column at its
            // floor, or when a pass no longer changes the grid width. In the latter cases the
            // grid can still miss the target, so callers measure again.
            float lastGridWidth = -1;
            float gridWidth;
            while( (gridWidth = GridPrinter.GetGridWidth(gridView, colWidths, true, true)) * mult > width * mult )
            {
                // stop once every column is held at its design width
                bool done = true;
                if( gridWidth == lastGridWidth )
                    break;
                lastGridWidth = gridWidth;
                foreach( GridColumn col in gridView.Columns )
                {
                    string fieldName = col.FieldName;
                    if( colWidths.ContainsKey(fieldName) && currentWeights.ContainsKey(fieldName) )
                    {
                        // Weight is the column's share of the adjustable total. For example, with
                        // 100 px out of 400 variable px, a 500 px grid and a 450 px target, the
                        // column becomes 100 + 0.25 × (450 − 500) = 87.5. The total is measured
                        // again after each column changes.
                        currentWeights[fieldName] = colWidths[fieldName] / (varOnly ? 
                            GridPrinter.GetGridWidth(gridView, colWidths, false, true) : 
                            GridPrinter.GetGridWidth(gridView, colWidths, true, true) );
                        // increment/decrement the width by the weight percentage
                        colWidths[fieldName] = colWidths[fieldName] + currentWeights[fieldName] *
                            (width - GridPrinter.GetGridWidth(gridView, colWidths, true, true));
                        
                        // now we must check that we are not beyond the width of the original grid
                        designWidth = ((col.Options & DevExpress.XtraGrid.Columns.ColumnOptions.FixedWidth)
                            == 0) ? (varDesign ? col.Width : col.MinWidth) :
                            (fixDesign ? col.Width : col.MinWidth);

                        // The floor is the design Width or the MinWidth, chosen per column type by
                        // fixDesign and varDesign.
                        if( colWidths[fieldName] < designWidth )
                        {
                            // must reset to at least the design width
                            colWidths[fieldName] = designWidth;
                        }
                        else
                            done = false;
                    }
                }
                if( done )
                    break;
            }

            return true;
        }
    }
}
