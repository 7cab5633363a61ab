/*
 * A WinForms row control for one garage entry holds a cars combo, a style combo and follow-on
 * controls that depend on the chosen style: living space above with a percent sign, or number of
 * exterior walls and built-in storage. AdjustControlSpacing lays the controls out left to right
 * from the car label. It sizes combos to their widest item and sets the row width to end just past
 * the add/remove link. The Hide properties and SetVisibleControls toggle visibility, store private
 * flags that AdjustControlSpacing reads to pick its branch, and re-run the layout. Combo changes
 * are forwarded as GarageItemChanged, style changes also as GarageTypeSelectedIndexChanged, and
 * link clicks as GarageAddRemoveClicked.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ixrerio.Data.XV;

namespace XV.UI.Residential
{
    public class GarageItem : UserControl
    {
        #region Constants
        /// <summary>
        /// Pixel gap after the car label and after the style label in the layout, and the right
        /// margin added after the add/remove link when the row width is set.
        /// </summary>
        private const int SPACE_BETWEEN_CONTROLS = 5;

        /// <summary>
        /// Row height, used by the designer size and applied again in the constructor after
        /// InitializeComponent.
        /// </summary>
        private const int DEFAULT_HEIGHT = 28;
        #endregion Constants

        #region Member Variables
        // Used for hiding/unhiding the controls for Living Space Above value for residential garages
        bool _hideLivingSpaceAbove = false;

        // Used for hiding/unhiding the option for a garage style of "Carport"
        bool _hideCarportOption = false;

        // Used for hiding/unhiding the controls for Num Ext Walls & Built-In Storage value for residential 
        // garages of style "Carport"
        bool _hideNumExtWalls = false;
        bool _hideBuiltInStorage = false;
        #endregion Member Variables

        #region Property Variables
        /// <summary>
        /// Text of the style item that HideCarportOption removes or re-adds; while it is null,
        /// HideCarportOption only records the flag and leaves the items alone.
        /// </summary>
        private string _carportOptionText = null;
        #endregion Property Variables

        #region Controls
        public ComboBox _cmbGarageStyle;
        public ComboBox _cmbCars;
        protected LinkLabel _lblAddRemove;
        public Label _lblLivingSpaceAbove;
        public ComboBox _cmbLivingSpaceAbove;
        public Label _lblPercentSign;
        protected Label _lblCar;
        protected Label _lblStyle;
        
        public ComboBox _cmbNumExtWalls;
        public ComboBox _cmbBuiltInStorage;
        public Label _lblNumExtWalls;
        public Label _lblBuiltInStorage;

        private readonly System.ComponentModel.Container components = null;
        #endregion Controls

        #region Events

        #region Event Definitions
        public delegate void GarageAddRemoveClickedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised only from the add/remove link's LinkClicked handler; the sender is this row, not
        /// the link.
        /// </summary>
        public event GarageAddRemoveClickedEventHandler GarageAddRemoveClicked;

        public delegate void GarageTypeSelectedIndexChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised from the designer-wired style handler; because that hookup precedes the
        /// constructor's, it fires before GarageItemChanged for the same style change.
        /// </summary>
        public event GarageTypeSelectedIndexChangedEventHandler GarageTypeSelectedIndexChanged;

        public delegate void GarageItemChangedEventHandler(object sender, EventArgs e);
        /// <summary>
        /// Raised when the cars, style, living space, exterior walls or built-in storage selection
        /// changes, including changes made through the SelectedIndex properties.
        /// </summary>
        public event GarageItemChangedEventHandler GarageItemChanged;
        #endregion Event Definitions

        #region Event Handlers        
        private void NumberOfCarsChanged(object sender, EventArgs e)
        {
            OnGarageItemChanged();
        }

        private void GarageStyleChanged(object sender, EventArgs e)
        {
            OnGarageItemChanged();
        }

        private void LivingSpaceAboveChanged(object sender, EventArgs e)
        {
            OnGarageItemChanged();
        }

        /// <summary>
        /// The delegate is copied to a local before the null check so a subscriber removed between
        /// the check and the call cannot leave a null invocation; each raise passes a new
        /// EventArgs.
        /// </summary>
        protected virtual void OnGarageItemChanged()
        {
            GarageItemChangedEventHandler handler = GarageItemChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }

        }

        /// <summary>
        /// The child focus handlers re-raise focus as this row's own GotFocus so a parent listening
        /// on the row sees it gain focus; the walls and storage combos are not wired to any of
        /// them.
        /// </summary>
        private void CarsGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void GarageStyleGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void LivingSpaceAboveGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void AddRemoveGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }
        #endregion Event Handlers

        #endregion Events

        #region Properties        
        /// <summary>
        /// Value stored for callers; nothing in this class reads it.
        /// </summary>
        public int Key { get; set; }
        
        /// <summary>
        /// Read and write straight through to the link's text, for example to switch between add
        /// and remove wording.
        /// </summary>
        public string AddRemoveText
        {
            get
            {
                return _lblAddRemove.Text;
            }
            set
            {
                _lblAddRemove.Text = value;
            }
        }

        /// <summary>
        /// Flag kept for callers; this class never reads it.
        /// </summary>
        public bool IsAddItem { get; set; }

        public string StyleComboBoxText
        {
            get
            {
                return _cmbGarageStyle.Text;
            }
            set
            {
                _cmbGarageStyle.Text = value;
            }
        }

        public int StyleComboBoxItemCount
        {
            get
            {
                return _cmbGarageStyle.Items.Count;
            }
        }

        public int CarsComboBoxItemCount
        {
            get
            {
                return _cmbCars.Items.Count;
            }
        }

        public int LivingSpaceAboveComboBoxItemCount
        {
            get
            {
                return _cmbLivingSpaceAbove.Items.Count;
            }
        }

        /// <summary>
        /// Used for hiding/unhiding the controls for Living Space Above value for residential garages
        /// </summary>
        public bool HideLivingSpaceAbove
        {
            get
            {
                return _hideLivingSpaceAbove;
            }
            // The flag is also read by AdjustControlSpacing, so it must be stored before the
            // relayout; hiding leaves the percent-sign label's visibility unchanged.
            set
            {
                _hideLivingSpaceAbove = value;
                _lblLivingSpaceAbove.Visible = !value;
                _cmbLivingSpaceAbove.Visible = !value;

                AdjustControlSpacing();
            }
        }

        /// <summary>
        /// Used for hiding/unhiding the controls for Num Ext Walls for residential garages of style "Carport"
        /// </summary>
        public bool HideNumExtWalls
        {
            get
            {
                return _hideNumExtWalls;
            }
            set
            {
                // Stored before the relayout because AdjustControlSpacing skips the carport branch
                // while this flag is true.
                _hideNumExtWalls = value;
                _lblNumExtWalls.Visible = !value;
                _cmbNumExtWalls.Visible = !value;

                AdjustControlSpacing();
            }
        }

        /// <summary>
        /// Used for hiding/unhiding the controls for Built-In Storage value for residential garages of style "Carport"
        /// </summary>
        public bool HideBuiltInStorage
        {
            get
            {
                return _hideBuiltInStorage;
            }
            set
            {
                // When true, the carport branch of AdjustControlSpacing places the link right
                // after the walls combo instead of after storage.
                _hideBuiltInStorage = value;
                _lblBuiltInStorage.Visible = !value;
                _cmbBuiltInStorage.Visible = !value;

                AdjustControlSpacing();
            }
        }

        /// <summary>
        /// Used for hiding/unhiding the option of the style combobox for a garage style of "Carport"
        /// </summary>
        public bool HideCarportOption
        {
            get
            {
                return _hideCarportOption;
            }
            // Removal matches the item by equality with the stored text; re-adding appends at the
            // end of the list, so indexes of later-added items may shift relative to before. Only
            // the add path relays out, so after a removal the style combo keeps its previous width
            // until the next layout.
            set
            {
                _hideCarportOption = value;
                if (value)
                {
                    if ((_carportOptionText != null) && (_cmbGarageStyle.Items.Contains(_carportOptionText)))
                    {
                        _cmbGarageStyle.Items.Remove(_carportOptionText);
                    }
                }
                else
                {
                    if ((_carportOptionText != null) && (!_cmbGarageStyle.Items.Contains(_carportOptionText)))
                    {
                        _cmbGarageStyle.Items.Add(_carportOptionText);
                        AdjustControlSpacing();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the text for the style combobox's description of the "Carport" option
        /// </summary>
        public string CarportOptionText
        {
            set
            {
                // Must be set before HideCarportOption is used, or hiding and showing have no item
                // to act on.
                _carportOptionText = value;
            }
        }
        #endregion Properties

        #region Constructors        
        public GarageItem()
        {
            // Double-buffered user painting done entirely in WM_PAINT reduces flicker while
            // controls move during relayout.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();

            // Called after InitializeComponent so the child controls already exist when this
            // control is passed in.
            Core.UI.LanguageReplacer.Replace(this);

            this.Height = DEFAULT_HEIGHT;            

            // These subscriptions come after the designer's, so for a style change
            // GarageTypeSelectedIndexChanged is raised before GarageItemChanged.
            _cmbCars.SelectedIndexChanged += new EventHandler(NumberOfCarsChanged);
            _cmbGarageStyle.SelectedIndexChanged += new EventHandler(GarageStyleChanged);
            _cmbLivingSpaceAbove.SelectedIndexChanged += new EventHandler(LivingSpaceAboveChanged);

            // Walls and storage combos are not wired here, so focusing them does not raise this
            // row's GotFocus.
            _cmbCars.GotFocus += new EventHandler(CarsGotFocus);
            _cmbGarageStyle.GotFocus += new EventHandler(GarageStyleGotFocus);
            _cmbLivingSpaceAbove.GotFocus += new EventHandler(LivingSpaceAboveGotFocus);
            _lblAddRemove.GotFocus += new EventHandler(AddRemoveGotFocus);
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Positions controls left to right from the car label. With designer values, the car label
        /// at X=48 and width 40 puts the style label at 48+40+5=93; its width 32 puts the style
        /// combo at 93+32+5=130. The next branch is chosen by the style combo's current text:
        /// carport, attached, or neither.
        /// </summary>
        public void AdjustControlSpacing()
        {
            int numLocation = 0;
            int numLabelWidth = 0;
            int numNextGarageStyleLabelLocation = 0;
            int numLivingSpaceAboveLabelWidth = 0;
            int numLivingSpaceAboveComboBoxWidth = 0;
            int numNextLabelLocationPercentSign = 0;

            int numNumExtWallsLabelWidth = 0;
            int numNumExtWallsComboBoxWidth = 0;

            int numBuiltInStorageLabelWidth = 0;
            int numBuiltInStorageComboBoxWidth = 0;

            numLocation = _lblCar.Location.X;
            numLabelWidth = _lblCar.Width;
            // Only the car label's current position and width anchor the layout; the cars combo is
            // never moved.
            numNextGarageStyleLabelLocation = numLocation + numLabelWidth + SPACE_BETWEEN_CONTROLS;

            numLabelWidth = _lblStyle.Width;
            // The style combo is resized to its widest item first, because every later position
            // depends on its width.
            _cmbGarageStyle.Width = CalcComboBoxWidth(_cmbGarageStyle.Items);
            int numNextGarageStyleComboBoxLocation = numNextGarageStyleLabelLocation + numLabelWidth + SPACE_BETWEEN_CONTROLS;
            int numLengthOfGarageStyleComboBox = _cmbGarageStyle.Width;
            string strGarageStyleSelection = _cmbGarageStyle.Text;

            string strCarportStyle = Ixrerio.Data.XVRes.XVRS.CARPORT;
            string strAttachedStyle = Ixrerio.Data.XVRes.XVRS.ATTACHED;

            // string.Compare is case-sensitive and culture-aware, so the selection text must match
            // the resource string exactly for the carport branch to run.
            if ((string.Compare(strGarageStyleSelection, strCarportStyle) == 0) && (!_hideNumExtWalls))
            {
                // The walls label sits 20 px after the style combo; with the combo at 130 and
                // width 90 that is 240, and the walls combo follows the label with no gap.
                int numNextNumExtWallsLabelLocation = numNextGarageStyleComboBoxLocation + numLengthOfGarageStyleComboBox + 20;

                numNumExtWallsLabelWidth = _lblNumExtWalls.Width;

                int numNextNumExtWallsComboBoxLocation = numNextNumExtWallsLabelLocation + numNumExtWallsLabelWidth;

                // The walls combo keeps its current width; only the storage combo is resized from
                // its items.
                numNumExtWallsComboBoxWidth = _cmbNumExtWalls.Width;

                if (!_hideBuiltInStorage)
                {
                    _cmbBuiltInStorage.Width = CalcComboBoxWidth(_cmbBuiltInStorage.Items);

                    int numNextBuiltInStorageLabelLocation = numNextNumExtWallsComboBoxLocation + numNumExtWallsComboBoxWidth + 20;

                    numBuiltInStorageLabelWidth = _lblBuiltInStorage.Width;

                    int numNextBuiltInStorageComboBoxLocation = numNextBuiltInStorageLabelLocation + numBuiltInStorageLabelWidth;

                    numBuiltInStorageComboBoxWidth = _cmbBuiltInStorage.Width;

                    // The link sits 18 px after the storage combo, the last visible control in
                    // this branch.
                    int numNextRemoveButtonLocation = numNextBuiltInStorageComboBoxLocation + numBuiltInStorageComboBoxWidth + 18;

                    // The style label and combo are moved only in the carport and attached
                    // branches; the plain branch leaves them where they are.
                    _lblStyle.Left = numNextGarageStyleLabelLocation;

                    _cmbGarageStyle.Left = numNextGarageStyleComboBoxLocation;

                    _lblNumExtWalls.Left = numNextNumExtWallsLabelLocation;

                    _cmbNumExtWalls.Left = numNextNumExtWallsComboBoxLocation;

                    _lblBuiltInStorage.Left = numNextBuiltInStorageLabelLocation;

                    _cmbBuiltInStorage.Left = numNextBuiltInStorageComboBoxLocation;

                    _lblAddRemove.Left = numNextRemoveButtonLocation;
                }
                else
                {
                    // With storage hidden, the link follows the walls combo, 18 px after it.
                    int numNextRemoveButtonLocation = numNextNumExtWallsComboBoxLocation + numNumExtWallsComboBoxWidth + 18;

                    _lblStyle.Left = numNextGarageStyleLabelLocation;

                    _cmbGarageStyle.Left = numNextGarageStyleComboBoxLocation;

                    _lblNumExtWalls.Left = numNextNumExtWallsLabelLocation;

                    _cmbNumExtWalls.Left = numNextNumExtWallsComboBoxLocation;

                    _lblAddRemove.Left = numNextRemoveButtonLocation;
                }
            }
            else if ((string.Compare(strGarageStyleSelection, strAttachedStyle) == 0) && (!_hideLivingSpaceAbove))
            {
                // Example: with the style combo at 130 and width 90, the living space label goes
                // to 240; with label width 104 the combo starts at 344.
                int numNextLivingSpaceAboveLabelLocation = numNextGarageStyleComboBoxLocation + numLengthOfGarageStyleComboBox + 20;

                numLivingSpaceAboveLabelWidth = _lblLivingSpaceAbove.Width;
                _cmbLivingSpaceAbove.Width = CalcComboBoxWidth(_cmbLivingSpaceAbove.Items);

                int numNextLivingSpaceAboveComboBoxLocation = numNextLivingSpaceAboveLabelLocation + numLivingSpaceAboveLabelWidth;

                numLivingSpaceAboveComboBoxWidth = _cmbLivingSpaceAbove.Width;

                // The percent sign starts exactly at the end of the living space combo, and the
                // link starts 15 px after that point.
                numNextLabelLocationPercentSign = numNextLivingSpaceAboveComboBoxLocation + numLivingSpaceAboveComboBoxWidth;

                int numNextRemoveButtonLocation = numNextLabelLocationPercentSign + 15;

                _lblStyle.Left = numNextGarageStyleLabelLocation;

                _cmbGarageStyle.Left = numNextGarageStyleComboBoxLocation;

                _lblLivingSpaceAbove.Left = numNextLivingSpaceAboveLabelLocation;

                _cmbLivingSpaceAbove.Left = numNextLivingSpaceAboveComboBoxLocation;

                _lblPercentSign.Left = numNextLabelLocationPercentSign;

                _lblAddRemove.Left = numNextRemoveButtonLocation;
            }
            else
            {
                // With neither follow-on group laid out, only the link moves, 18 px after the
                // style combo; hidden controls keep their old positions.
                int numNextRemoveButtonLocation = numNextGarageStyleComboBoxLocation + numLengthOfGarageStyleComboBox + 18;

                _lblAddRemove.Left = numNextRemoveButtonLocation;
            }

            // The row width ends 5 px after the link. Continuing the attached example, a 40 px
            // combo puts the percent sign at 384, the link at 399, and a 26 px link gives a width
            // of 430.
            this.Width = _lblAddRemove.Left + _lblAddRemove.Width + SPACE_BETWEEN_CONTROLS;
        }

        /// <summary>
        /// Sets the visible state of certain UI controls based on the UserControl state
        /// </summary>
        /// <param name="showLivingSpaceAbove"></param>
        /// <param name="showCarportNumberOfWalls"></param>
        public void SetVisibleControls(bool showLivingSpaceAbove, bool showCarportNumberOfWalls)
        {
            // Every group is hidden first so at most one is shown; each setter relays out on its
            // own, and the final call lays out once more with all flags settled.
            HideLivingSpaceAbove = true;
            HideNumExtWalls = true;
            HideBuiltInStorage = true;

            // When both arguments are true, living space wins and the carport controls stay
            // hidden.
            if (showLivingSpaceAbove)
            {
                HideLivingSpaceAbove = false;
                _cmbLivingSpaceAbove.BringToFront();
            }
            else if (showCarportNumberOfWalls)
            {
                HideNumExtWalls = false;

                // Index 0 is the first walls item; storage is shown only for a later choice,
                // matching the rule in the walls change handler.
                if (_cmbNumExtWalls.SelectedIndex > 0)
                {
                    HideBuiltInStorage = false;
                }

                _cmbNumExtWalls.BringToFront();
            }

            AdjustControlSpacing();
        }

        /// <summary>
        /// Sets the focus to the GarageStyle ComboBox
        /// </summary>
        public void SetStyleComboBoxFocus()
        {
            _cmbGarageStyle.Focus();
        }

        /// <summary>
        /// Adds an item to the GarageStyle ComboBox
        /// </summary>
        /// <param name="item"></param>
        public void AddStyleComboBoxItem(object item)
        {
            _cmbGarageStyle.Items.Add(item);
        }

        /// <summary>
        /// Adds an item to the numberOfCars ComboBox
        /// </summary>
        /// <param name="item"></param>
        public void AddCarsComboBoxItem(object item)
        {
            _cmbCars.Items.Add(item);
        }

        /// <summary>
        /// Adds an item to the LivingSpaceAbove ComboBox
        /// </summary>
        /// <param name="item"></param>
        public void AddLivingSpaceAboveComboBoxItem(object item)
        {
            _cmbLivingSpaceAbove.Items.Add(item);
        }

        /// <summary>
        /// Gets an item from the GarageStyle ComboBox
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public object GetStyleComboBoxItem(int index)
        {
            return _cmbGarageStyle.Items[index];
        }

        /// <summary>
        /// Gets an item from the Cars ComboBox
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public object GetCarsComboBoxItem(int index)
        {
            return _cmbCars.Items[index];
        }

        /// <summary>
        /// Gets an item from the LivingSpaceAbove ComboBox
        /// </summary>
        /// <param name="index"></param>        
        /// <returns></returns>
        public object GetLivingSpaceAboveComboBoxItem(int index)
        {
            return _cmbLivingSpaceAbove.Items[index];
        }

        /// <summary>
        /// Gets or sets the selected garage style ComboBox index
        /// </summary>
        public int StyleComboBoxSelectedIndex
        {
            get
            {
                return _cmbGarageStyle.SelectedIndex;
            }
            set
            {
                _cmbGarageStyle.SelectedIndex = value;
                // Setting SelectedIndex raises the change events before this relayout runs, so
                // handlers see the old positions.
                AdjustControlSpacing();
            }
        }

        /// <summary>
        /// Gets or sets the selected Cars ComboBox index
        /// </summary>
        public int CarsComboBoxSelectedIndex
        {
            get
            {
                return _cmbCars.SelectedIndex;                
            }
            set
            {
                _cmbCars.SelectedIndex = value;                
            }
        }

        /// <summary>
        /// Gets or sets the selected LivingSpaceAbove ComboBox index
        /// </summary>
        public int LivingSpaceAboveComboBoxSelectedIndex
        {
            get
            {
                return _cmbLivingSpaceAbove.SelectedIndex;                
            }
            set
            {
                _cmbLivingSpaceAbove.SelectedIndex = value;                
            }
        }

        /// <summary>
        /// Gets or sets the selected NumberCarportWalls ComboBox index
        /// </summary>
        public int NumberCarportWallsComboBoxSelectedIndex
        {
            get
            {
                return _cmbNumExtWalls.SelectedIndex;
            }
            set
            {
                _cmbNumExtWalls.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected BuiltInStorage ComboBox index
        /// </summary>
        public int BuiltInStorageComboBoxSelectedIndex
        {
            get
            {
                return _cmbBuiltInStorage.SelectedIndex;
            }
            set
            {
                _cmbBuiltInStorage.SelectedIndex = value;
            }
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// Measures each item's ToString with this control's font and returns the widest width plus
        /// 20 px of room for the drop-down button. Items measuring 45 and 62 give 82; an empty list
        /// gives 20.
        /// </summary>
        private int CalcComboBoxWidth(ComboBox.ObjectCollection cbxItemsList)
        {
            int numMaxWidth = 0;
            string strListItem;
            System.Drawing.Size szItem;
            foreach (Object item in cbxItemsList)
            {
                strListItem = item.ToString();
                szItem = TextRenderer.MeasureText(strListItem, this.Font);
                numMaxWidth = Math.Max(numMaxWidth, szItem.Width);
            }

            return numMaxWidth + 20;
        }
        #endregion Private Methods

        #region Control Event Handlers
        private void _cmbGarageStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnGarageTypeSelectedIndexChanged();
        }

        /// <summary>
        /// Index 0 hides storage, while any other index, including -1 with nothing selected, shows
        /// it; the Hide setter relays out before GarageItemChanged is raised.
        /// </summary>
        private void _cmbNumExtWalls_SelectedIndexChanged(object sender, EventArgs e)
        {
            int numVisiblityIndex = _cmbNumExtWalls.SelectedIndex;

            HideBuiltInStorage = (numVisiblityIndex == 0);

            OnGarageItemChanged();
        }

        private void _cmbBuiltInStorage_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnGarageItemChanged();
        }

        protected virtual void OnGarageTypeSelectedIndexChanged()
        {
            GarageTypeSelectedIndexChangedEventHandler handler = GarageTypeSelectedIndexChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnGarageAddRemoveClicked();
        }

        protected virtual void OnGarageAddRemoveClicked()
        {
            GarageAddRemoveClickedEventHandler handler = GarageAddRemoveClicked;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }     
        #endregion Control Event Handlers 

        /// <summary>
        /// Only the cars, style and living space combos and the link change state; the walls and
        /// storage combos keep their current Enabled value.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _cmbCars.Enabled = enabled;
            _cmbGarageStyle.Enabled = enabled;
            _cmbLivingSpaceAbove.Enabled = enabled;
            _lblAddRemove.Enabled = enabled;
        }

        #region Windows Form Designer Generated Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Components are disposed only on an explicit dispose, not during finalization, and
            // only when the container exists.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            // The base call disposes the child controls added in InitializeComponent.
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._lblCar = new System.Windows.Forms.Label();
            this._lblStyle = new System.Windows.Forms.Label();
            this._cmbGarageStyle = new System.Windows.Forms.ComboBox();
            this._cmbCars = new System.Windows.Forms.ComboBox();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();            
            this._lblLivingSpaceAbove = new System.Windows.Forms.Label();
            this._cmbLivingSpaceAbove = new System.Windows.Forms.ComboBox();
            this._lblPercentSign = new System.Windows.Forms.Label();
            this._cmbNumExtWalls = new System.Windows.Forms.ComboBox();
            this._cmbBuiltInStorage = new System.Windows.Forms.ComboBox();            
            this._lblNumExtWalls = new System.Windows.Forms.Label();
            this._lblBuiltInStorage = new System.Windows.Forms.Label();

            this.SuspendLayout();

            this._lblCar.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblCar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));            
            this._lblCar.Location = new System.Drawing.Point(48, 6);
            this._lblCar.Name = "_lblCar";
            this._lblCar.Size = new System.Drawing.Size(40, 16);
            this._lblCar.TabIndex = 1;
            this._lblCar.Text = "car";
            this._lblCar.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this._lblStyle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblStyle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._lblStyle.Location = new System.Drawing.Point(93, 6);
            this._lblStyle.Name = "_lblStyle";
            this._lblStyle.Size = new System.Drawing.Size(32, 16);
            this._lblStyle.TabIndex = 2;
            this._lblStyle.Text = "Style:";
            this._lblStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            this._cmbGarageStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;            
            this._cmbGarageStyle.Location = new System.Drawing.Point(131, 3);
            this._cmbGarageStyle.Name = "_cmbGarageStyle";
            this._cmbGarageStyle.Size = new System.Drawing.Size(90, 21);
            this._cmbGarageStyle.TabIndex = 3;
            this._cmbGarageStyle.SelectedIndexChanged += new System.EventHandler(this._cmbGarageStyle_SelectedIndexChanged);

            this._cmbCars.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;            
            this._cmbCars.Location = new System.Drawing.Point(2, 4);
            this._cmbCars.MaxDropDownItems = 17;
            this._cmbCars.Name = "_cmbCars";
            this._cmbCars.Size = new System.Drawing.Size(42, 21);
            this._cmbCars.TabIndex = 0;

            this._lblAddRemove.AutoSize = true;
            this._lblAddRemove.Location = new System.Drawing.Point(824, 8);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(26, 13);
            this._lblAddRemove.TabIndex = 11;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);

            this._lblLivingSpaceAbove.AutoSize = true;
            this._lblLivingSpaceAbove.FlatStyle = System.Windows.Forms.FlatStyle.System;            
            this._lblLivingSpaceAbove.Location = new System.Drawing.Point(227, 6);
            this._lblLivingSpaceAbove.Name = "_lblLivingSpaceAbove";
            this._lblLivingSpaceAbove.Size = new System.Drawing.Size(104, 13);
            this._lblLivingSpaceAbove.TabIndex = 4;
            this._lblLivingSpaceAbove.Text = "Living Space Above:";

            this._cmbLivingSpaceAbove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;            
            this._cmbLivingSpaceAbove.Location = new System.Drawing.Point(337, 4);
            this._cmbLivingSpaceAbove.Name = "_cmbLivingSpaceAbove";
            this._cmbLivingSpaceAbove.Size = new System.Drawing.Size(48, 21);
            this._cmbLivingSpaceAbove.TabIndex = 5;

            this._lblPercentSign.FlatStyle = System.Windows.Forms.FlatStyle.System;            
            this._lblPercentSign.Location = new System.Drawing.Point(392, 8);
            this._lblPercentSign.Name = "_lblPercentSign";
            this._lblPercentSign.Size = new System.Drawing.Size(16, 16);
            this._lblPercentSign.TabIndex = 6;
            this._lblPercentSign.Text = "%";

            this._cmbNumExtWalls.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbNumExtWalls.Items.AddRange(new object[] { "0", "1", "2", "3" });            
            this._cmbNumExtWalls.Location = new System.Drawing.Point(544, 4);
            this._cmbNumExtWalls.Name = "_cmbNumExtWalls";
            this._cmbNumExtWalls.Size = new System.Drawing.Size(48, 21);
            this._cmbNumExtWalls.TabIndex = 8;
            this._cmbNumExtWalls.Visible = false;
            this._cmbNumExtWalls.SelectedIndexChanged += new System.EventHandler(this._cmbNumExtWalls_SelectedIndexChanged);

            this._cmbBuiltInStorage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;            
            this._cmbBuiltInStorage.Location = new System.Drawing.Point(698, 4);
            this._cmbBuiltInStorage.Name = "_cmbBuiltInStorage";
            this._cmbBuiltInStorage.Size = new System.Drawing.Size(115, 21);
            this._cmbBuiltInStorage.TabIndex = 10;
            this._cmbBuiltInStorage.Visible = false;
            this._cmbBuiltInStorage.SelectedIndexChanged += new System.EventHandler(this._cmbBuiltInStorage_SelectedIndexChanged);

            this._lblNumExtWalls.AutoSize = true;
            this._lblNumExtWalls.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblNumExtWalls.Location = new System.Drawing.Point(414, 8);
            this._lblNumExtWalls.Name = "_lblNumExtWalls";
            this._lblNumExtWalls.Size = new System.Drawing.Size(130, 13);
            this._lblNumExtWalls.TabIndex = 7;
            this._lblNumExtWalls.Text = "Number of Exterior Walls:";
            this._lblNumExtWalls.Visible = false;

            this._lblBuiltInStorage.AutoSize = true;
            this._lblBuiltInStorage.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblBuiltInStorage.Location = new System.Drawing.Point(612, 8);
            this._lblBuiltInStorage.Name = "_lblBuiltInStorage";
            this._lblBuiltInStorage.Size = new System.Drawing.Size(86, 13);
            this._lblBuiltInStorage.TabIndex = 9;
            this._lblBuiltInStorage.Text = "Built-In Storage:";
            this._lblBuiltInStorage.Visible = false;

            this.Controls.Add(this._lblBuiltInStorage);
            this.Controls.Add(this._lblNumExtWalls);
            this.Controls.Add(this._cmbBuiltInStorage);
            this.Controls.Add(this._cmbNumExtWalls);
            this.Controls.Add(this._cmbLivingSpaceAbove);
            this.Controls.Add(this._lblPercentSign);
            this.Controls.Add(this._lblLivingSpaceAbove);
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._cmbCars);
            this.Controls.Add(this._cmbGarageStyle);
            this.Controls.Add(this._lblStyle);
            this.Controls.Add(this._lblCar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "GarageItem";
            this.Size = new System.Drawing.Size(912, DEFAULT_HEIGHT);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
