/*
 * A WPF dialog picks a level of the current sketch document and exports it as DXF, XAML or JPEG.
 * Initialize takes the WorkspaceController, its document and the export type, then fills the level
 * combo box. On OK, the chosen display name is mapped back to a level ID and a save-file dialog
 * asks for a path. The dialog closes before the export runs. Every export uses a fixed 800 by 600
 * rectangle: DXF and XAML go through the controller's WrapDoc, while JPEG renders the level onto a
 * WPF canvas and encodes it.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sketch.UI.Logic;
using Sketch.Busi;
using Core.MP.Presenter;
using Sketch.Interface;
using System.IO;
using System.Windows.Forms;
using Core.UI;
using Sketch.Busi.Render2D;
using Sketch.Sys;
using System.Xml.Linq;
using System.Windows.Media.Imaging;
using Telerik.Windows.Controls;

namespace Sketch.UI
{
    /// <summary>
    /// Interaction logic for ExportLevelDlg.xaml
    /// </summary>
    public partial class ExportLevelDlg : UIWindowBase
    {
        /// <summary>
        /// FormInit resets this to 0, and _okBtn_Click sets it only when a Level matches the
        /// selected name; otherwise the exports receive 0.
        /// </summary>
        public long LevelID
        {
            get;
            private set;
        }

        Document _doc;
        WorkspaceController _wc;
        ExportType _exportType;

        public ExportLevelDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the dialog is shown, because FormInit reads the document taken from the
        /// controller.
        /// </summary>
        public void Initialize(bool addAllEntry, WorkspaceController controller, ExportType type)
        {
            _wc = controller;
            _doc = _wc.SktDoc;
            _exportType = type;
            FormInit(addAllEntry);
        }

        /// <summary>
        /// OK button clicked
        /// </summary>
        private void _okBtn_Click(object sender, RoutedEventArgs e)
        {
            //Get the chosen level
            Level level = _doc.GetLevelByUIName(_levelsCbx.SelectedItem.ToString());
            // When no Level matches the selected name, LevelID keeps the 0 set by FormInit.
            if (level != null)
                LevelID = (long)level.ID;

            //Set dialog result and close dialog
            DialogResult = true;

            //Start save operation
            String extension;
            String filter;
            // Chooses the filter and default extension for the save dialog; any type other than
            // DXF or XAML falls back to the JPEG settings.
            switch (_exportType)
            {
                case ExportType.DXF:
                    filter = Sketch.Data.Res.RC.GetStr("SAVE_DXF_FILTER");
                    extension = "dxf";
                    break;
                case ExportType.XAML:
                    filter = Sketch.Data.Res.RC.GetStr("SAVE_XAML_FILTER");
                    extension = "xaml";
                    break;
                case ExportType.JPEG:
                    filter = Sketch.Data.Res.RC.GetStr("SAVE_BMP_FILTER");
                    extension = "jpg";
                    break;
                default:
                    filter = Sketch.Data.Res.RC.GetStr("SAVE_BMP_FILTER");
                    extension = "jpg";
                    break;
            }

            String filename = "";
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.DefaultExt = extension;
            // Trailing '|' characters are removed from the resource filter; for example,
            // "Drawing|*.dxf|" becomes "Drawing|*.dxf".
            saveFileDialog.Filter = filter.TrimEnd("|".ToCharArray());
            saveFileDialog.FilterIndex = 1;

            // If the save dialog is cancelled, filename stays empty and the method returns right
            // after closing.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                filename = saveFileDialog.FileName;

            // The dialog closes before the export work starts.
            Close();

            if (filename.Length == 0)
                return;

            // All three exports draw into this fixed 800 by 600 rectangle.
            SketchRect exportRect = new SketchRect(0, 0, 800, 600);
            switch (_exportType)
            {
                case ExportType.DXF:
                    {
                        Renddxf renddxf = new Renddxf();
                        // SaveDXF receives both the path and renddxf. The text collected in
                        // renddxf is then written as UTF-8 through OpenFile, which opens the
                        // chosen file for writing.
                        _wc.WrapDoc.SaveDXF(exportRect, renddxf, filename, (SktID)LevelID);       

                        using (Stream fileStream = saveFileDialog.OpenFile())
                        {
                            byte[] pngBytes = System.Text.Encoding.UTF8.GetBytes(renddxf.ToString());
                            fileStream.Write(pngBytes, 0, pngBytes.Length);
                            fileStream.Close();
                        }
                        // CleanUp runs only after the stream has been written and disposed.
                        renddxf.CleanUp();

                        Busi.SktFeatureCount.IncrementUsageCount(MESSAGE_ID.SKT_DXF_SAVE);
                        break;
                    }
                case ExportType.XAML:
                    _wc.WrapDoc.SaveXaml(exportRect, filename, (SktID)LevelID);
                    Busi.SktFeatureCount.IncrementUsageCount(MESSAGE_ID.SKT_XAML_SAVE);
                    break;

                case ExportType.JPEG:
                    {
                        Rend2D rend2D = new Rend2D();
                        // The canvas has a white background, so areas without drawn content come
                        // out white in the JPEG.
                        var canvas = new System.Windows.Controls.Canvas { Background = new SolidColorBrush(Colors.White), Width = exportRect.Width, Height = exportRect.Height };
                        rend2D.SetCanvas(canvas);
                        rend2D.Start(new Sketch.Sys.Rect(exportRect));

                        WrapPrintModule wrapPrint = new WrapPrintModule();

                        UInt32 size = 0;
                        XDocument xmlStorage = new XDocument();

                        // Draws the chosen level into rend2D's canvas; the size and XML outputs
                        // are not used afterwards here.
                        wrapPrint.PrintLevelToDisplay(_wc.WrapDoc.SktDoc, rend2D, new Sketch.Sys.Rect(exportRect), (SktID)LevelID, 0, 1, 0, false, out size, 1, false, null, ref xmlStorage, false);

                        var exportSize = new System.Windows.Size(exportRect.Width, exportRect.Height);
                        // The canvas is not in a visual tree, so it must be measured and arranged
                        // by hand or RenderTargetBitmap has nothing laid out to render.
                        canvas.Measure(exportSize);
                        canvas.Arrange(new System.Windows.Rect(0, 0, exportRect.Width, exportRect.Height));
                        // At 96 DPI, one device-independent unit is one pixel, so the image is 800
                        // by 600 pixels.
                        var bitmap = new RenderTargetBitmap((Int32)exportSize.Width, (Int32)exportSize.Height, 96, 96, PixelFormats.Default);
                        bitmap.Render(canvas);

                        // FileMode.Create replaces any existing file at the chosen path.
                        using (FileStream stream = new FileStream(filename, FileMode.Create))
                        {
                            JpegBitmapEncoder encoder = new JpegBitmapEncoder { QualityLevel = 95 };
                            encoder.Frames.Add(BitmapFrame.Create(bitmap));
                            encoder.Save(stream);
                        }

                        break;
                    }
            }

        }

        /// <summary>
        /// Cancel button clicked
        /// </summary>
        private void _cancelBtn_Click(object sender, RoutedEventArgs e)
        {
            // Cancel closes without setting DialogResult.
            Close();
        }

        #region Private Methods
        /// <summary>
        /// One-time initialization
        /// </summary>
        void FormInit(bool addAllEntry)
        {
            // Reset so that an OK click with no matching level reports 0.
            LevelID = 0;
            // When requested, the all-levels entry goes first, at index 0.
            if(addAllEntry)
                _levelsCbx.Items.Add(Data.Res.RC.GetStr("ALL_LEVELS"));
            // The document's levels (Document.GetAllLevels, over all its structures). Names are shown in display form,
            // and _okBtn_Click maps the display name back to a level.
            foreach (Level level in _doc.GetAllLevels())
            {
                string levelName = _doc.Host.TranslateGroupNameToDisplay(level.Name);
                _levelsCbx.Items.Add(levelName);
            }

            // Selects the first entry, which is the all-levels entry when one was added; an empty
            // list leaves nothing selected.
            if (_levelsCbx.Items.Count > 0)
            {
                _levelsCbx.SelectedIndex = 0;
            }
        }
        #endregion
    }
}
