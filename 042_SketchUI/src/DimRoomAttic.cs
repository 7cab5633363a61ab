/*
 * Builds the dimension panel for an attic room on top of BaseRoomControl: the constructor lays
 * seven labels and seven spinners into the base CustomRoot grid, mixing the inherited length,
 * width and wall controls with the attic ones. Initialize then wires every spinner's GotFocus to
 * SpinnerEnter and runs InitFields, which sets units, ranges, the speech interface and the
 * starting picture. While the panel is open, focusing a spinner swaps the illustration and may
 * speak its name. CommitChanges copies spinner values onto the Room properties before the base
 * commit, and CleanUp detaches the handlers and drops the spinner references.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Core.UI.Extended;
using Sketch.Busi;
using Sketch.Interface;
using Jalterel.Core.Project;
using SketchDimensionUnit = Core.Sys.SketchDimensionUnit;

namespace Sketch.UI
{
    public class DimRoomAttic : BaseRoomControl
    {
        // The names of the attic's properties (as BaseRoomControl's PEAK_HEIGHT and DISTANCE_TO_PEAK).
        public const string ATTIC_HEIGHT = "ATTIC_HEIGHT";
        public const string DISTANCE_TO_ATTIC = "DISTANCE_TO_ATTIC";
        public const string ATTIC_WIDTH = "ATTIC_WIDTH";

        /// <summary>The attic values CommitChanges copies from the spinners (as BaseRoomControl's RoomPeakHeight).</summary>
        public double RoomAtticHeight { get; set; }
        public double RoomAtticWidth { get; set; }
        public double RoomDistanceToAttic { get; set; }

        private System.Windows.Controls.Label _lblAtticHeight;
        private System.Windows.Controls.Label _lblDistanceToAttic;
        private System.Windows.Controls.Label _lblAtticWidth;
        private Sketch.UI.Controls.SketchUnitUpDown _spAtticHeight;
        /// <summary>
        /// Fills the tall-wall row beside the inherited _lblTallWallHeight, and CommitChanges and
        /// SetFieldFocus route the tall wall height through it.
        /// </summary>
        private Sketch.UI.Controls.SketchUnitUpDown _spAtticTallWallHeight;
        private Sketch.UI.Controls.SketchUnitUpDown _spDistanceToAttic;
        private Sketch.UI.Controls.SketchUnitUpDown _spAtticWidth;

        #region Constructors
        public DimRoomAttic()
        {
            // Runs after the base constructor, so the inherited _lbl and _sp controls that
            // InitializeComponent adds to CustomRoot must already exist by then.
            InitializeComponent();
        }
        #endregion
        #region Methods
        /// <summary>
        /// Creates the attic labels and spinners, then places labels in column 0 and spinners in
        /// column 1, one row per dimension: length, width, attic height, short wall, tall wall,
        /// distance to attic, attic width (rows 0 to 6). The bounds given here are only starting
        /// ones; InitFields later overrides several maximums.
        /// </summary>
        public void InitializeComponent()
        {
            // The attic's own labels and spinners, made like BaseRoomControl's peaked-room ones.
            _lblAtticHeight = new System.Windows.Controls.Label() { Content = Sketch.Data.Res.RC.GetStr("SKPROPDEF_ATTIC_HEIGHT") + ":", Name = "_lblAtticHeight" };
            Initializelabel(_lblAtticHeight);
            _lblDistanceToAttic = new System.Windows.Controls.Label() { Content = Sketch.Data.Res.RC.GetStr("SKPROPDEF_DIST_TO_ATTIC") + ":", Name = "_lblDistanceToAttic" };
            Initializelabel(_lblDistanceToAttic);
            _lblAtticWidth = new System.Windows.Controls.Label() { Content = Sketch.Data.Res.RC.GetStr("SKPROPDEF_ATTIC_WIDTH") + ":", Name = "_lblAtticWidth" };
            Initializelabel(_lblAtticWidth);
            _spAtticHeight = new Sketch.UI.Controls.SketchUnitUpDown() { Increment = 127, Maximum = int.MaxValue, Minimum = 1524, Value = 19812, Name = "_spAtticHeight" };
            InitializeSprinner(_spAtticHeight);
            _spAtticTallWallHeight = new Sketch.UI.Controls.SketchUnitUpDown() { Increment = 127, Maximum = int.MaxValue, Minimum = 1524, Value = 18288, Name = "_spAtticTallWallHeight" };
            InitializeSprinner(_spAtticTallWallHeight);
            _spDistanceToAttic = new Sketch.UI.Controls.SketchUnitUpDown() { Increment = 127, Maximum = 18288, Minimum = 1524, Value = 9144, Name = "_spDistanceToAttic" };
            InitializeSprinner(_spDistanceToAttic);
            _spAtticWidth = new Sketch.UI.Controls.SketchUnitUpDown() { Increment = 127, Maximum = 18288, Minimum = 1524, Value = 9144, Name = "_spAtticWidth" };
            InitializeSprinner(_spAtticWidth);

            this.CustomRoot.Children.Add(this._lblLength);
            Grid.SetColumn(this._lblLength, 0);
            Grid.SetRow(this._lblLength, 0);
            this.CustomRoot.Children.Add(this._lblWidth);
            Grid.SetColumn(this._lblWidth, 0);
            Grid.SetRow(this._lblWidth, 1);
            this.CustomRoot.Children.Add(this._lblAtticHeight);
            Grid.SetColumn(this._lblAtticHeight, 0);
            Grid.SetRow(this._lblAtticHeight, 2);
            this.CustomRoot.Children.Add(this._lblShortWallHeight);
            Grid.SetColumn(this._lblShortWallHeight, 0);
            Grid.SetRow(this._lblShortWallHeight, 3);
            this.CustomRoot.Children.Add(this._lblTallWallHeight);
            Grid.SetColumn(this._lblTallWallHeight, 0);
            Grid.SetRow(this._lblTallWallHeight, 4);
            this.CustomRoot.Children.Add(this._lblDistanceToAttic);
            Grid.SetColumn(this._lblDistanceToAttic, 0);
            Grid.SetRow(this._lblDistanceToAttic, 5);
            this.CustomRoot.Children.Add(this._lblAtticWidth);
            Grid.SetColumn(this._lblAtticWidth, 0);
            Grid.SetRow(this._lblAtticWidth, 6);
            this.CustomRoot.Children.Add(this._spLength);
            Grid.SetColumn(this._spLength, 1);
            Grid.SetRow(this._spLength, 0);
            this.CustomRoot.Children.Add(this._spWidth);
            Grid.SetColumn(this._spWidth, 1);
            Grid.SetRow(this._spWidth, 1);
            this.CustomRoot.Children.Add(this._spAtticHeight);
            Grid.SetColumn(this._spAtticHeight, 1);
            Grid.SetRow(this._spAtticHeight, 2);
            this.CustomRoot.Children.Add(this._spShortWallHeight);
            Grid.SetColumn(this._spShortWallHeight, 1);
            Grid.SetRow(this._spShortWallHeight, 3);
            this.CustomRoot.Children.Add(this._spAtticTallWallHeight);
            Grid.SetColumn(this._spAtticTallWallHeight, 1);
            Grid.SetRow(this._spAtticTallWallHeight, 4);
            this.CustomRoot.Children.Add(this._spDistanceToAttic);
            Grid.SetColumn(this._spDistanceToAttic, 1);
            Grid.SetRow(this._spDistanceToAttic, 5);
            this.CustomRoot.Children.Add(this._spAtticWidth);
            Grid.SetColumn(this._spAtticWidth, 1);
            Grid.SetRow(this._spAtticWidth, 6);
        }

        public override void Initialize(IHost host)
        {
            base.Initialize(host);

            // Each subscription here is undone one by one in CleanUp, so a spinner added to the
            // panel needs a matching pair.
            this._spLength.GotFocus += new RoutedEventHandler(SpinnerEnter);
            this._spWidth.GotFocus += new RoutedEventHandler(SpinnerEnter);
            this._spShortWallHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            this._spAtticTallWallHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            this._spDistanceToAttic.GotFocus += new RoutedEventHandler(SpinnerEnter);
            this._spAtticHeight.GotFocus += new RoutedEventHandler(SpinnerEnter);
            this._spAtticWidth.GotFocus += new RoutedEventHandler(SpinnerEnter);

            // InitFields reads _iHost and _speechInterface, so it is called after
            // base.Initialize(host) rather than from the constructor.
            InitFields();
        }

        /// <summary>
        /// apply anything to the fields that needs to be done, i.e. set min and max, 
        /// default data, etc.
        /// </summary>
        protected override void InitFields()
        {
            // Metric clients get millimetre units on all seven spinners; otherwise each keeps the
            // Unit it started with. The same flag picks the DimDefs set below.
            bool isMetric = _iHost.HasFeature(ClientFeature.Metric);
            Sketch.Interface.DimDefs dims = Sketch.Interface.DimDefs.GetDimDef(isMetric);

            if (isMetric)
            {
                _spLength.Unit = SketchDimensionUnit.Millimeters;
                _spWidth.Unit = SketchDimensionUnit.Millimeters;
                _spShortWallHeight.Unit = SketchDimensionUnit.Millimeters;
                _spAtticTallWallHeight.Unit = SketchDimensionUnit.Millimeters;
                _spAtticHeight.Unit = SketchDimensionUnit.Millimeters;
                _spDistanceToAttic.Unit = SketchDimensionUnit.Millimeters;
                _spAtticWidth.Unit = SketchDimensionUnit.Millimeters;
            }

            // Wall and attic heights take their bounds from that DimDefs set; the attic height
            // only gets a maximum, so its Minimum of 1524 from InitializeComponent remains.
            _spShortWallHeight.Maximum = dims.MaxCeilingHeight;
            _spShortWallHeight.Minimum = dims.MinCeilingHeight;
            _spAtticTallWallHeight.Maximum = dims.MaxCeilingHeight;
            _spAtticTallWallHeight.Minimum = dims.MinCeilingHeight;
            _spAtticHeight.Maximum = dims.MaxCeilingHeight;

            // Distance to attic and attic width are capped at length minus 1524, read once from
            // the length value at this moment; e.g. a length of 9144 gives a maximum of 7620.
            // Nothing in this class recomputes the cap when the length spinner changes later.
            _spDistanceToAttic.Maximum = _spLength.Value - 1524d;                    
            _spAtticWidth.Maximum = _spLength.Value - 1524d;
                        
            _spAtticTallWallHeight.Maximum = dims.MaxCeilingHeight;

            // Hands every spinner the panel's speech interface; EnableSpeech sets their on/off
            // flags.
            _spLength.SpeechInterface = _speechInterface;
            _spWidth.SpeechInterface = _speechInterface;
            _spShortWallHeight.SpeechInterface = _speechInterface;
            _spAtticTallWallHeight.SpeechInterface = _speechInterface;
            _spDistanceToAttic.SpeechInterface = _speechInterface;
            _spAtticHeight.SpeechInterface = _speechInterface;
            _spAtticWidth.SpeechInterface = _speechInterface;

            // Speech starts off, both for the panel flag and for each spinner.
            this.EnableSpeech(false);

            // The general illustration stays until a spinner gets focus and SpinnerEnter swaps it.
            this.SetImage("illus.propcat.jpg");
        }

        /// <summary>
        /// Sets the speech enabled flag and propagates it to all speech fields
        /// </summary>
        /// <param name="enabled">true if speech should be enabled</param>
        public override void EnableSpeech(bool enabled)
        {
            //base member will set flag
            base.EnableSpeech(enabled);

            // Keep this list in step with the seven spinners, or one would keep an old speech
            // setting.
            _spLength.SpeechEnabled = enabled;
            _spWidth.SpeechEnabled = enabled;
            _spShortWallHeight.SpeechEnabled = enabled;
            _spAtticTallWallHeight.SpeechEnabled = enabled;
            _spAtticHeight.SpeechEnabled = enabled;
            _spDistanceToAttic.SpeechEnabled = enabled;
            _spAtticWidth.SpeechEnabled = enabled;
        }

        /// <summary>
        /// puts the current values held on the spinner controls into the property 
        /// objects, appends the property objects to the changeset, and then commits 
        /// the changes with the parent
        /// </summary>
        public override void CommitChanges()
        {
            //first, set the values from the controls onto the properties
            this.RoomLength = _spLength.Value;
            this.RoomWidth = _spWidth.Value;
            this.RoomAtticHeight = _spAtticHeight.Value;
            this.RoomAtticWidth = _spAtticWidth.Value;
            this.RoomShortWallHeight = _spShortWallHeight.Value;
            // The tall wall height comes from the attic's own tall-wall spinner.
            this.RoomTallWallHeight = _spAtticTallWallHeight.Value;
            this.RoomDistanceToAttic = _spDistanceToAttic.Value;

            // Runs last, so the base commit sees the values copied above.
            base.CommitChanges();
        }

        public override void CleanUp()
        {
            if (this._spLength != null)
            {
                // Removing a newly built delegate works because delegates compare equal by target
                // and method, so this detaches the handler added in Initialize.
                this._spLength.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                // Nulling the field makes the check above skip this spinner if CleanUp runs again.
                this._spLength = null;
            }

            if (this._spWidth != null)
            {
                this._spWidth.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                this._spWidth = null;
            }

            if (this._spShortWallHeight != null)
            {
                this._spShortWallHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                this._spShortWallHeight = null;
            }

            if (this._spAtticTallWallHeight != null)
            {
                this._spAtticTallWallHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                this._spAtticTallWallHeight = null;
            }

            if (this._spDistanceToAttic != null)
            {
                this._spDistanceToAttic.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                this._spDistanceToAttic = null;
            }

            if (this._spAtticHeight != null)
            {
                this._spAtticHeight.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                this._spAtticHeight = null;
            }

            if (this._spAtticWidth != null)
            {
                this._spAtticWidth.GotFocus -= new RoutedEventHandler(SpinnerEnter);
                this._spAtticWidth = null;
            }
            
            base.CleanUp();
        }

        /// <summary>
        /// Maps a property name to its spinner and focuses it, returning true on a match; any other
        /// name, null included, leaves focus alone and returns false. LENGTH, WIDTH and the wall
        /// names are inherited constants reached through this class.
        /// </summary>
        public override bool SetFieldFocus(string propName)
        {
            bool focusSet = false;
            if (propName == DimRoomAttic.LENGTH)
            {
                this._spLength.Focus();
                focusSet = true;
            }
            else if (propName == DimRoomAttic.WIDTH)
            {
                this._spWidth.Focus();
                focusSet = true;
            }
            else if (propName == DimRoomAttic.SHORT_WALL_HEIGHT)
            {
                this._spShortWallHeight.Focus();
                focusSet = true;
            }
            else if (propName == DimRoomAttic.TALL_WALL_HEIGHT)
            {
                this._spAtticTallWallHeight.Focus();
                focusSet = true;
            }
            else if (propName == DimRoomAttic.ATTIC_HEIGHT)
            {
                this._spAtticHeight.Focus();
                focusSet = true;
            }
            else if (propName == DimRoomAttic.DISTANCE_TO_ATTIC)
            {
                this._spDistanceToAttic.Focus();
                focusSet = true;
            }
            else if (propName == DimRoomAttic.ATTIC_WIDTH)
            {
                this._spAtticWidth.Focus();
                focusSet = true;
            }

            return focusSet;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Picks spoken text and an illustration for whichever spinner took focus; the wall heights
        /// join two resource strings with a space, e.g. the short-wall text, a space, then the
        /// height text. A sender matching no spinner leaves the text empty and restores the general
        /// illustration.
        /// </summary>
        private void SpinnerEnter(object sender, RoutedEventArgs e)
        {
            string speak = "";

            if (sender == this._spLength)
            {
                speak = Sketch.Data.Res.RS.LENGTH;
                this.SetImage("illus.propcat5.jpg");
            }
            else if (sender == this._spWidth)
            {
                speak = Sketch.Data.Res.RS.WIDTH;
                this.SetImage("illus.propcat6.jpg");
            }
            else if (sender == this._spShortWallHeight)
            {
                speak = Sketch.Data.Res.RS.SKPROPDEF_SHORT_WALL;
                speak += " ";
                speak += Sketch.Data.Res.RS.HEIGHT;
                this.SetImage("illus.propcat1.jpg");
            }
            else if (sender == this._spAtticTallWallHeight)
            {
                speak = Sketch.Data.Res.RS.SKPROPDEF_TALL_WALL;
                speak += " ";
                speak += Sketch.Data.Res.RS.HEIGHT; 
                this.SetImage("illus.propcat7.jpg");
            }
            else if (sender == this._spDistanceToAttic)
            {
                speak = Sketch.Data.Res.RS.SKPROPDEF_DIST_TO_ATTIC;
                this.SetImage("illus.propcat2.jpg");
            }
            else if (sender == this._spAtticHeight)
            {
                speak = Sketch.Data.Res.RS.SKPROPDEF_ATTIC_HEIGHT;
                this.SetImage("illus.propcat4.jpg");
            }
            else if (sender == this._spAtticWidth)
            {
                speak = Sketch.Data.Res.RS.SKPROPDEF_ATTIC_WIDTH;
                this.SetImage("illus.propcat3.jpg");
            }
            else
            {
                this.SetImage("illus.propcat.jpg");
            }

            // Speaks only when an interface was handed in and speech is on; the flags make the
            // call return at once and drop any speech still queued, so quick tabbing does not pile
            // up announcements.
            if (_speechInterface != null && _speechEnabled)
            {
                _speechInterface.Speak(speak, Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFlagsAsync | Speech.SpeechInterface.SpeechVoiceSpeakFlags.SVSFPurgeBeforeSpeak);
            }
        }       
        #endregion
    }
}
