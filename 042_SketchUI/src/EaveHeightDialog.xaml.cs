/*
 * Modal dialog that collects an eave height, a roof slope and eave and rake overhangs. A caller
 * builds it, calls Initialize with the host and starting values, shows it, and reads the
 * properties after OK sets DialogResult to true. The host's metric feature decides the spinner
 * units, the height increment and how the slope spinner value converts back. The overhang getters
 * return -1 when the caller passed the matching "is mult" flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;
using Core.UI;
using Core.Sys;
using RC = Sketch.Data.Res.RC;

namespace Sketch.UI
{
    /// <summary>
    /// Interaction logic for EaveHeightDialog.xaml
    /// </summary>
    public partial class EaveHeightDialog : UIWindowBase
    {
        /// <summary>
        /// Millimetres: 495 × 12 × 2.54 × 10 = 150876 mm, or 495 ft.
        /// </summary>
        public const double MAX_LEFT_EAVE_HEIGHT = 495 * 12 * 2.54 * 10;
        public const double MAX_RIGHT_EAVE_HEIGHT = 495 * 12 * 2.54 * 10;
        /// <summary>
        /// Adds 3048 mm, which is ten feet in the same units.
        /// </summary>
        public const double MAX_HIGHEST_EAVE_HEIGHT = MAX_LEFT_EAVE_HEIGHT + 3048;

        public EaveHeightDialog()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Focus is requested here; the Loaded handler requests it again and highlights the
            // text.
            _spEaveHeight.Focus();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
        private bool _eaveOverIsMult;
        private bool _rakeOverIsMult;
        private bool _isMetric;
        public void Initialize(Sketch.Interface.IHost host, double eaveHeight, double minHeight, double slope, double eaveOver, double rakeOver, bool eaveOverIsMult, bool rakeOverIsMult)
        {
            // The gap between the two heights becomes the spinner minimum; for example, 3000 and
            // 2500 give 500.
            double minEaveChange = eaveHeight - minHeight;

            _isMetric = host.HasFeature(Sketch.Interface.ClientFeature.Metric);
            Sketch.Interface.DimDefs dimDefs = Sketch.Interface.DimDefs.GetDimDef(_isMetric);

            // set up metric stuff
            if (_isMetric)
            {
                _spEaveHeight.Unit = SketchDimensionUnit.Centimeter;
                // Steps are 50 mm in metric and 127 mm (5 × 25.4, five inches) otherwise.
                _spEaveHeight.Increment = 50;
                _spEaveOver.Unit = SketchDimensionUnit.Centimeter;
                _spRakeOver.Unit = SketchDimensionUnit.Centimeter;
            }
            else
            {
                _spEaveHeight.Unit = SketchDimensionUnit.Inch;
                _spEaveHeight.Increment = 127;
                _spEaveOver.Unit = SketchDimensionUnit.Foot;
                _spRakeOver.Unit = SketchDimensionUnit.Foot;
            }
            // set up text box ranges
            _spEaveHeight.Minimum = minEaveChange;
            _spEaveHeight.Maximum = MAX_LEFT_EAVE_HEIGHT;
            if (_isMetric)
            {
                _udSlope.Minimum = dimDefs.MinRoofSlope;
                _udSlope.Maximum = dimDefs.MaxRoofSlope;
                label5.Content = "";
            }
            else
            {
                // The non-metric slope spinner shows the stored slope divided by 127, and Slope
                // multiplies by 127 to convert back. For example, 635 is shown as 5.
                _udSlope.Minimum = dimDefs.MinRoofSlope / 127.0;
                _udSlope.Maximum = dimDefs.MaxRoofSlope / 127.0;
            }
            _spEaveOver.Maximum = dimDefs.MaxEaveOverhang;
            _spRakeOver.Maximum = dimDefs.MaxRakeOverhang;

            // Always starts at 6096 mm (20 ft). The eaveHeight argument only feeds the minimum.
            _spEaveHeight.Value = 20 * 12 * 2.54 * 10; // 20 ft
            _udSlope.Value = slope;
            _spEaveOver.Value = eaveOver;
            // The flags are kept for the overhang getters, which ignore the spinner value while
            // the matching flag is set.
            _eaveOverIsMult = eaveOverIsMult;
            _spRakeOver.Value = rakeOver;
            _rakeOverIsMult = rakeOverIsMult;

            _spEaveHeight.DistoConnection = Sketch.Sys.DistoConnectionHolder.DistoConnection;
            _spEaveOver.DistoConnection = Sketch.Sys.DistoConnectionHolder.DistoConnection;
            _spRakeOver.DistoConnection = Sketch.Sys.DistoConnectionHolder.DistoConnection;

            // Speech is switched off for all three spinners in this dialog.
            _spEaveHeight.SpeechEnabled = false;
            _spEaveHeight.SpeechInterface = null;
            _spEaveOver.SpeechEnabled = false;
            _spEaveOver.SpeechInterface = null;
            _spRakeOver.SpeechEnabled = false;
            _spRakeOver.SpeechInterface = null;
        }

        public double EaveHeight
        {
            get
            {
                return _spEaveHeight.Value;
            }
        }

        public double Slope
        {
            get
            {
                if (!_isMetric)
                {
                    // _udSlope.Value is nullable, so reading .Value throws
                    // InvalidOperationException when the field is empty. In metric the spinner
                    // value is treated as degrees and converted.
                    return _udSlope.Value.Value * 127.0;
                }
                else
                {
                    return Sketch.Sys.SysCore.DegreesToSlope(_udSlope.Value.Value);
                }
            }
        }

        public double EaveOverhang
        {
            get
            {
                if (_eaveOverIsMult)
                {
                    // -1 stands for "leave as multiple" instead of a real overhang length.
                    return -1;
                }
                return _spEaveOver.Value;
            }
        }

        public double RakeOverhang
        {
            get
            {
                if (_rakeOverIsMult)
                {
                    return -1;
                }
                return _spRakeOver.Value;
            }
        }

/// <summary>
/// Swaps the illustration to match the focused field; any other sender restores the general dormer
/// picture.
/// </summary>
private void FieldGotFocus( object sender, RoutedEventArgs e )
{
    if ( sender == _spEaveHeight )
        image1.Source = RC.GetImageResource( "illus.dormer_eave.jpg" );

    else if ( sender == _spEaveOver )
        image1.Source = RC.GetImageResource( "illus.dormer_eave_over.png" );

    else if ( sender == _spRakeOver )
        image1.Source = RC.GetImageResource( "illus.dormer_rake_over.png" );

    else
        image1.Source = RC.GetImageResource( "illus.dormer.jpg" );
}

/// <summary>
/// On load, the eave height field gets focus with its text selected.
/// </summary>
private void BasePropDlg_Loaded( object sender, RoutedEventArgs e )
{
    _spEaveHeight.SetFocusAndHighlightText( this );
}
    }
}
