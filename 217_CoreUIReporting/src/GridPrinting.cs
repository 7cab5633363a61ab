using System;
using System.IO;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using Core.Data;
using Core.Sys;
using Root.Reports;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.Rpt.Data;

namespace Core.UI.Reporting
{
    /// <summary>
    /// A GridView printing container component that converts a GridView to PDF and returns
    /// a path to the temporary PDF file.  The file is removed but may be viewed and printed now.
    /// </summary>
    public class GridPrinting : Component
    {
        #region IMembersPrivate
        protected GridView _gridView = null;
        protected GridView _secondaryGridView = null;
        protected GridColScaleTypes _scaling = GridColScaleTypes.Grid;
        private bool _landscape;
        #endregion

        #region Contructors
        public GridPrinting()
        {
        }

        public GridPrinting( GridColScaleTypes scaling, bool landscape )
        {
            this._scaling = scaling;

            this._landscape = landscape;
        }
        #endregion

        /// <summary>
        /// Only drops the references to the grid views; the views themselves are not disposed.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                this._gridView = null;
                this._secondaryGridView = null;
            }
            base.Dispose( disposing );
        }

        #region properties

        /// <summary>
        /// The GridView to print
        /// </summary>
        [Description("The grid view that will be printed")]
        public GridView GridView
        {
            get{ return this._gridView; }
            set{ this._gridView = value; }
        }

        /// <summary>
        /// A second grid view to print.  It's data layout must match GridView.
        /// </summary>
        [Description("A second grid view to print.  Its data layout must match GridView")]
        public GridView SecondaryView
        {
            get{ return this._secondaryGridView; }
            set{ this._secondaryGridView = value; }
        }

        /// <summary>
        /// The column scaling to use when converting to PDF
        /// </summary>
        [DefaultValue(GridColScaleTypes.Grid)]
        [Description("The column scaling used when printing")]
        public GridColScaleTypes ColumnScaling
        {
            get{ return this._scaling; }
            set{ this._scaling = value; }
        }

        [DefaultValue(false)]
        public bool Landscape
        {
            get{ return this._landscape; }
            set{ this._landscape = value; }
        }
        #endregion

        /// <summary>
        /// Exports the GridView to PDF.  It is saved in the temporary directory and not
        /// FLD_OUTPUT_PATH as usual.
        /// </summary>
        /// <param name="title">A multi-line title to show</param>
        /// <param name="reportName">GridView report name</param>
        /// <param name="directToPrinter">True to print without previewing</param>
        /// <example>
        /// <code>
        /// using( GridPrinting prt = new GridPrinting( GridColScaleTypes.Grid, true ) )
        /// {
        ///     prt.GridView = this._grid;
        ///     prt.SendToPDF( new string[]{this._lblTitle.Text}, "TEST_REPORT", true );
        /// }
        /// </code>
        /// </example>
        public void SendToPDF( string[] title, string reportName, bool directToPrinter )
        {
            SendToPDF(title, reportName, directToPrinter, false);
        }
        
        /// <summary>
        /// Returns "" when no GridView is set. With returnTempFile the PDF is kept and the caller
        /// must delete it. Otherwise it is previewed or printed and then deleted, so the returned
        /// path no longer exists.
        /// </summary>
        public string SendToPDF( string[] title, string reportName, bool directToPrinter, bool returnTempFile )
        {
            if( this._gridView == null )
                return String.Empty;

            // make the PDF
            // Only the report's name is made legal; the temp folder's separators stay.
            string basePath = Path.Combine( Paths.TempPath, SysFile.MakeFileNameLegal(reportName));
            string path = basePath + ".pdf";
            int idx = 0;
            // Numbers the file until the name is unused, e.g. Report.pdf, then Report1.pdf,
            // Report2.pdf.
            while( File.Exists(path) )
            {
                ++idx;
                path = basePath + idx + ".pdf";
            }

            using( GridReport rep = new GridReport( this._gridView, title, path ) )
            {
                rep.SecGridView = this._secondaryGridView;
                rep.ColScale = this._scaling;
                if( this._landscape )
                    rep.SetToLandscape();
                // The path returned by SavePDF is the one used from here on.
                path = RT.SavePDF( rep, rep.Filename );
            }

            // The first title line names the print group. An empty array gives "", and title must
            // not be null.
            string groupName = "";
            if( title.Length > 0 )
                groupName = title[0];
            // view PDF
            if( !returnTempFile )
            {
                using( FrmPreview prt = new FrmPreview() )
                {
                    prt.Init( null, path, groupName, false );
                    if( directToPrinter )
                        prt.PrintAll( true, false );
                    else
                        prt.ShowDialog();
                }

                // Runs only after the preview has closed or printing has finished.
                SysFile.SafeDeleteFile( path );
            }

            return path;
        }      
    }
}
