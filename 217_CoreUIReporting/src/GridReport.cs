/*
 * Turns a DevExpress GridView into report pages. Create asks GridPrinter.SetColWidths to fit the
 * visible columns to the printable width, and shrinks the font when a scale factor below one comes
 * back. It then fills a TableLayoutManager with the primary grid's rows and, optionally, a
 * secondary grid's rows. Whenever the manager needs room it raises eNewContainer, and
 * Tlm_NewContainer adds a page with the title lines above the table. Afterwards every page gets
 * its orientation and a centered page number. Orientation, ColScale and SecGridView must be set
 * before Create runs.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Root.Reports;
using Page = Root.Reports.Page;

namespace Core.UI.Reporting
{
    /// <summary>
    /// The GridReport extends the Report class to build a report from a GridView.
    /// It gets column and data from the GridView and then builds and adds the 
    /// TableLayoutManager to the report before it is built.
    /// </summary>
    public class GridReport : Report, IDisposable
    {
        private GridView _gridView = null;
        private GridView _secGridView = null;
        private string[] _title = null;
        private string _filename = null;
        private FontDef _fontDef = null;
        private bool _landscape = false;
        private GridColScaleTypes _colScale = GridColScaleTypes.Grid;
        /// <summary>
        /// The same half-inch margin is used left, top, right and bottom. The fields below are
        /// millimetre positions measured from the page's top-left corner.
        /// </summary>
        public const float INCH_MARGIN = 0.5f;
        private readonly float _margin = Converter.InchesToMM( INCH_MARGIN );
        /// <summary>
        /// These start as portrait values. If PageSize.Width were 8.5, the right edge would sit at
        /// 8.0 inches, converted to millimetres.
        /// </summary>
        private float _rightSide = Converter.InchesToMM( PageSize.Width - 
            INCH_MARGIN );
        private float _pageBottom = Converter.InchesToMM( PageSize.Height - 
            INCH_MARGIN );

        /// <summary>
        /// Constructor for GridView source
        /// </summary>
        /// <param name="gridView">GridView source</param>
        /// <param name="title">Report title</param>
        /// <param name="filename">Name of PDF output file</param>
        public GridReport( GridView gridView, string[] title, string filename )
        {
            this._gridView = gridView;
            this._title = title;
            this._filename = filename;
        }

        /// <summary>
        /// Swaps which page dimension limits the width and which limits the height. The pages
        /// themselves are only rotated at the end of Create.
        /// </summary>
        public void SetToLandscape()
        {
            this._rightSide = Converter.InchesToMM( PageSize.Height - INCH_MARGIN );
            this._pageBottom = Converter.InchesToMM( PageSize.Width - INCH_MARGIN );
            this._landscape = true;
        }

        public void SetToPortrait()
        {
            this._rightSide = Converter.InchesToMM( PageSize.Width - INCH_MARGIN );
            this._pageBottom = Converter.InchesToMM( PageSize.Height - INCH_MARGIN );
            this._landscape = false;
        }

        #region Overrides

        protected override void Create()
        {
            this._fontDef = new FontDef( this, "Arial" );
            // This is the starting text size. It shrinks with the column scale and is also used as
            // a millimetre height when reserving space at the bottom of each page.
            float fontPointSize = 10F * 0.208F;

            Dictionary<string, float>colWidths = new Dictionary<string, float>();
            float widthScale;
            // The printable width is passed in pixels because the grid's column widths are pixels.
            // colWidths comes back keyed by FieldName for every visible column. widthScale stays 1
            // unless uniform scaling was chosen. For example, 1000 px of columns on a 750 px width
            // gives 0.75, so the font drops to three quarters of its size.
            GridPrinter.SetColWidths( this._gridView, colWidths, 
                Converter.MMtoPixels(_rightSide - _margin), _colScale, out widthScale );

            // adjust column width
            if( widthScale < 1 )
                fontPointSize *= widthScale;

            // convert point size to mm
            FontProp font = new FontPropMM( this._fontDef, fontPointSize );
            // The header uses the same size as the cells, only bold.
            FontProp headerFont = new FontPropMM( this._fontDef, fontPointSize );
            headerFont.bBold = true;
            PenProp pen = new PenPropMM( this, 0.5F, System.Drawing.Color.Black );
            // This pen draws invisibly. It is used only for the spacer that pushes check marks
            // toward the column centre.
            PenProp whitePen = new PenProp( this, .01F, System.Drawing.Color.Transparent );
            // make table manager
            TableLayoutManager tlm = new TableLayoutManager( headerFont );
            try
            {
                // Three font heights are reserved at the bottom for the page number.
                // Tlm_NewContainer also subtracts each title line from every container.
                tlm.rContainerHeightMM = this._pageBottom - _margin - (fontPointSize * 3);
                tlm.headerCellDef.rAlignV = 0.5F;
                tlm.cellDef.pp_LineBottom = new PenProp( this, 0.5F, System.Drawing.Color.DarkGray );
                // Long cell text is cut at its end so each row stays one line high.
                tlm.cellDef.textMode = TextMode.TruncateEnd;
                // Attached before any row is added so the first page also comes from
                // Tlm_NewContainer.
                tlm.eNewContainer += new Root.Reports.TlmBase.NewContainerEventHandler( Tlm_NewContainer );
                // make columns
                Dictionary<string, float> colWidthsMM = new Dictionary<string, float>();
                int visColCount = this._gridView.VisibleColumnCount;
                for( int colIx = 0; colIx < visColCount; ++colIx )
                {
                    GridColumn gridColumn = this._gridView.GetVisibleColumn( colIx );
                    // Millimetre widths are also kept by field name to size the spacer in boolean
                    // cells.
                    float pxToMM = Converter.PixelsToMM( colWidths[gridColumn.FieldName] );
                    colWidthsMM[gridColumn.FieldName] = pxToMM;
                    TableLayoutManager.Column newCol = new TableLayoutManager.ColumnMM(
                        tlm, gridColumn.NoCaption ? "" : gridColumn.Caption,
                        pxToMM );
                    if( gridColumn.Style != null )
                    {
                        // Maps the grid's horizontal alignment onto the cell's 0 to 1 ratio: Far
                        // is right (1), Center is middle (0.5), anything else is left (0). Columns
                        // without a Style keep the manager's default.
                        switch( gridColumn.Style.HAlignment )
                        {
                            case DevExpress.Utils.HorzAlignment.Far:
                                newCol.cellDef.rAlignH = 1;
                                break;
                            case DevExpress.Utils.HorzAlignment.Center:
                                newCol.cellDef.rAlignH = 0.5F;
                                break;
                            default:
                                newCol.cellDef.rAlignH = 0;
                                break;
                        }
                    }
                }

                if( widthScale < 1 )
                {
                    // The columns were built at their unscaled widths. Scaling the whole table by
                    // the same factor as the font makes it fit the printable width.
                    tlm.ScaleWidthMM(tlm.rWidthMM * widthScale);
                }

                // fill cells
                int rowMax = this._gridView.TotalRowCount;
                for( int rowIx = 0; rowIx < rowMax; ++rowIx )
                {
                    tlm.NewRow();
                    for( int colIx = 0; colIx < visColCount; ++colIx )
                    {
                        GridColumn gridColumn = this._gridView.GetVisibleColumn( colIx );
                        object data = this._gridView.GetRowCellValue( rowIx, gridColumn );
                        // A true boolean draws a checked box and a false one leaves the cell
                        // empty. Every other value prints the grid's display text, so the
                        // formatting matches what is on screen.
                        if( data is bool )
                        {
                            // boolean column add box and/or check
                            if( (bool)data )
                            {
                                // The invisible line, half the column width long, shifts the marks
                                // added after it toward the middle of the cell.
                                RepLine line = new RepLine( whitePen,
                                    colWidthsMM[gridColumn.FieldName] / 2, 0 );
                                tlm.Add( colIx, line );
                                // inner check
                                RepLine checkLine = new RepLineMM( pen, 0.7F, 1.2F );
                                // center it
                                checkLine.rAlignV = -1;
                                tlm.Add( colIx, checkLine );
                                // outer box
                                RepLine boxLine = new RepLineMM( pen, 1.2F, -3 );
                                // Raises the box slightly relative to the check mark.
                                boxLine.rAlignV -= .2F;
                                tlm.Add( colIx, boxLine );
                            }
                        }
                        else
                            tlm.Add( colIx, new RepString( font, 
                                this._gridView.GetRowCellDisplayText( rowIx, gridColumn )) );
                    }
                }

                // second grid
                if( this._secGridView != null )
                {
                    // Adds an empty row that separates the secondary grid from the primary one.
                    tlm.NewRow();
                    rowMax = this._secGridView.TotalRowCount;
                    for( int rowIx = 0; rowIx < rowMax; ++rowIx )
                    {
                        tlm.NewRow();
                        // The column count is read from the secondary view. Its boolean columns
                        // are still looked up in colWidthsMM by field name, so they must match
                        // visible columns of the primary view.
                        visColCount = this._secGridView.VisibleColumnCount;
                        for( int colIx = 0; colIx < visColCount; ++colIx )
                        {
                            GridColumn gridColumn = this._secGridView.GetVisibleColumn( colIx );
                            object data = this._secGridView.GetRowCellValue( rowIx, gridColumn );
                            if( data is bool )
                            {
                                // boolean column add box and/or check
                                if( (bool)data )
                                {
                                    RepLine line = new RepLine( whitePen,
                                        colWidthsMM[gridColumn.FieldName] / 2, 0 );
                                    tlm.Add( colIx, line );
                                    // inner check
                                    RepLine checkLine = new RepLineMM( pen, 0.7F, 1.2F );
                                    // center it
                                    checkLine.rAlignV = -1;
                                    tlm.Add( colIx, checkLine );
                                    // outer box
                                    RepLine boxLine = new RepLineMM( pen, 1.2F, -3 );
                                    boxLine.rAlignV -= .2F;
                                    tlm.Add( colIx, boxLine );
                                }
                            }
                            else
                                tlm.Add( colIx, new RepString( font, 
                                    this._secGridView.GetRowCellDisplayText( rowIx, gridColumn )) );
                        }
                    }
                }
            }
            finally
            {
                if( tlm != null )
                    tlm.Dispose();
            }

            // page numbers
            foreach( Page p in this.enum_Page )
            {
                // Layout was done on portrait pages, so orientation is applied only after all
                // pages exist.
                if( this._landscape )
                    p.SetLandscape();
                // The page number sits one font height above the bottom margin line, inside the
                // strip reserved by rContainerHeightMM.
                float shiftV = this._pageBottom - fontPointSize;
                p.AddCenteredMM( shiftV, new RepString( font, 
                    RS.GP_UI_PAGE(p.iPageNo, iPageCount)) );
            }
        }
        #endregion

        /// <summary>
        /// New page container has been created.  All pages including the first are created 
        /// at this time.
        /// </summary>
        /// <param name="oSender"></param>
        /// <param name="ea"></param>
        private void Tlm_NewContainer(object oSender, TlmBase.NewContainerEventArgs ea)
        {
            // Each page is created at portrait size; landscape is applied afterwards in Create.
            Page p = new Page( this );
            p.rHeightMM = Converter.InchesToMM( PageSize.Height );
            p.rWidthMM = Converter.InchesToMM( PageSize.Width );
            // add the container
            float shiftVMM = this._margin;
            // title should not overflow
            foreach( string lineTitle in this._title )
            {
                // Titles are 3 mm bold text, cut to the printable width so the centred line cannot
                // run past either margin. Title must be non-null because it is enumerated
                // directly.
                FontPropMM fcTitle = new FontPropMM( this._fontDef, 3 );
                fcTitle.bBold = true;
                string truncateTitle = fcTitle.sTruncateTextMM( lineTitle, 
                    this._rightSide - this._margin );
                p.AddCT_MM( this._margin + (this._rightSide - this._margin) / 2, 
                   shiftVMM, new RepString( fcTitle, truncateTitle ) );
                // Each title line takes one line feed from the container's height and moves the
                // container down. This keeps the titles and the table together within the page.
                ea.container.rHeightMM -= fcTitle.rLineFeedMM;
                shiftVMM += fcTitle.rLineFeedMM;
            }
            // The container is placed at the left margin just below the last title line.
            p.AddMM( this._margin, shiftVMM, ea.container );
        }

        #region Properties
        /// <summary>
        /// Source GridView
        /// </summary>
        public GridView GridView
        {
            get{ return this._gridView; }
            set{ this._gridView = value; }
        }

        public GridView SecGridView
        {
            get{ return this._secGridView; }
            set{ this._secGridView = value; }
        }

        /// <summary>
        /// Report title
        /// </summary>
        public string[] Title
        {
            get{ return this._title; }
            set{ this._title = value; }
        }

        /// <summary>
        /// PDF filename
        /// </summary>
        public string Filename
        {
            get{ return this._filename; }
            set{ this._filename = value; }
        }

        [System.ComponentModel.DefaultValue(GridColScaleTypes.Grid)]
        public GridColScaleTypes ColScale
        {
            get{ return this._colScale; }
            set{ this._colScale = value; }
		}
        #endregion

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the grid view references are dropped, so a disposed report no longer keeps the
        /// views reachable.
        /// </summary>
        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                this._gridView = null;
                this._secGridView = null;
            }
        }
        #endregion
    }
}
