/*
 * Lays out rows of PicklistItem controls inside a user control, grouped by their check box
 * caption, in one or two columns, and keeps their values consistent. Rows are loaded through
 * AddPicklistItem, which sets _onLoad so no redistribution runs while loading. After that, each
 * row's check, spinner, combo and link events come back into handlers here. These refresh the
 * total, share the remaining percentage among unedited rows, enforce exclusive DisableTags keys
 * and raise PicklistChanged. Column counts, group lists, total label positions and the order of
 * _picklistItemList are shared by nearly every method, so the layout relies on rows entering and
 * leaving through these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Res;
using Core.UI;
using Core.Busi;

namespace Core.UI
{
    /// <summary>
    /// Placeholder controls built in InitializeComponent show one row's layout in the designer.
    /// Their positions seed the layout fields, and they are disposed when the first real row
    /// arrives in AddPicklist.
    /// </summary>
    public class Picklist : UserControl, IPickListResizable
    {
        #region Variables

        /// <summary>
        /// These step sizes are forced onto UpDownIncrement and UpDownDecrement by the column
        /// layout methods whenever Percent is off, so count-style spinners move by one.
        /// </summary>
        private const int COUNT_DECREMENT_VALUE = 1;
        private const int COUNT_INCREMENT_VALUE = 1;
        /// <summary>
        /// Height in pixels of one row. Every row Top, container Height and the vertical centring
        /// in SetControlTops is derived from _picklistItemHeight, which starts from this value.
        /// </summary>
        private const int DEFAULT_PICKLIST_ITEM_HEIGHT = 25;
        private const int DEFAULT_UP_DOWN_DECREMENT = 1;
        /// <summary>
        /// Default step of the percentage spinners. DistributeValues also gives the row that
        /// triggered a distribution this step when nothing else is left for it.
        /// </summary>
        private const int DEFAULT_UP_DOWN_INCREMENT = 10;
        /// <summary>
        /// Besides seeding UpDownMax, this is the fixed target of 100 that SetTotalPercent and
        /// SetError compare the total against, whatever UpDownMax is later set to.
        /// </summary>
        private const int DEFAULT_UP_DOWN_MAX = 100;

        private const int DEFAULT_UP_DOWN_MAX_LENGTH = 3;
        private const int DEFAULT_UP_DOWN_MIN = 0;

        /// <summary>
        /// Upper bound applied by the ComboBoxWidth setter; a request of 250 is stored as 200.
        /// </summary>
        private const int MAX_COMBO_BOX_WIDTH = 200;
        /// <summary>
        /// The two total labels, which are the only controls left in Controls besides the rows once
        /// the placeholders are gone. SetProperties subtracts this from Controls.Count to find the
        /// slot for a new row.
        /// </summary>
        private const int NON_DELETED_CONTROLS = 2;
        /// <summary>
        /// Group names are split over this many columns. ChangeFirstColumnGroups and
        /// SetPropertiesForTwoColumns use n / 2 + n % 2, which rounds the first column up.
        /// </summary>
        private const int NUMBER_OF_COLUMNS = 2;
        /// <summary>
        /// Added to the integer share for the rows that absorb the division remainder, so 100 over
        /// 3 rows becomes 34, 33 and 33.
        /// </summary>
        private const int SMOOTHING_FACTOR = 1;
        private const int SPACE_BETWEEN_COLUMNS = 20;
        /// <summary>
        /// Horizontal gap between neighbouring elements of a row. It is also the right-hand margin
        /// added whenever a width is derived from the rightmost visible element.
        /// </summary>
        private const int SPACE_BETWEEN_CONTROLS = 15;

        private const int SPACE_BETWEEN_SPIN_AND_PERCENT = 1;
        private const int SPACE_BETWEEN_TOTAL_LABELS = 6;
        /// <summary>
        /// Gap between the last row and the total labels. The labels sit at row Top +
        /// _picklistItemHeight + 10.
        /// </summary>
        private const int VERTICAL_SPACE_BETWEEN_CONTROLS = 10;
        private int _addRemoveLeft;
        private int _addRemoveSecondColumnLeft;
        private bool _addRemove = true;
        private bool _allowZero = true;
        private Color _backColor;

        private int _checkBoxLeft;
        private int _checkBoxSecondColumnWidth;

        private int _checkBoxWidth;
        private bool _checkBox = true;
        private int _comboBoxLeft;
        private int _comboBoxSecondColumnLeft;
        private int _comboBoxSecondColumnWidth;
        private int _comboBoxWidth;
        private bool _comboBox = true;
        private bool _distributePercentsOverGroupsOnly;
        /// <summary>
        /// Keys that act exclusively. When any row with one of these keys holds a value,
        /// DisablePicklistItems clears and disables every row carrying a different key.
        /// </summary>
        private List<string> _disableTags = new List<string>();
        /// <summary>
        /// Number of rows in the first column when OneColumn is false. SetPropertiesForTwoColumns
        /// and ResetColors treat the first _firstColumnCount entries of _picklistItemList as that
        /// column.
        /// </summary>
        private int _firstColumnCount;
        /// <summary>
        /// Group names assigned to the first column, rebuilt from _groupNames by
        /// ChangeFirstColumnGroups.
        /// </summary>
        private List<string> _firstColumnGroups = new List<string>();
        /// <summary>
        /// True until the first AddPicklist call, which removes and disposes the design-time
        /// placeholders exactly once.
        /// </summary>
        private bool _firstTimeFlag = true;
        /// <summary>
        /// Distinct group captions in the order they were first added. That order decides which
        /// groups fall into the first column.
        /// </summary>
        private List<string> _groupNames = new List<string>();
        /// <summary>
        /// Groups that have been given extra rows. In DistributePercentsOverGroupsOnly mode their
        /// rows are left out of the overall share and are shared within the group instead.
        /// </summary>
        private List<string> _groupsWithChildren = new List<string>();
        /// <summary>
        /// Set while DistributeValues walks the rows, so a nested call arriving during that walk
        /// returns at once.
        /// </summary>
        private bool _inDistributingValues;
        private Label _lblTotal;
        private LinkLabel _lblAddRemoveDummy;
        private Label _lblTotalValue;
        private Label _lblPercentDummy;
        private System.Windows.Forms.ComboBox _cmbDummy;
        private System.Windows.Forms.CheckBox _ckbDummy;
        private IContainer components;

        /// <summary>
        /// Caption given to the link of every child row created by SetUpPicklistItem. Together with
        /// IsAddItem = false, this makes that row's link a remove action in
        /// AddNewPicklistRowIsPossible.
        /// </summary>
        private readonly string REMOVE_LINK_LABEL_TEXT = RS.PICKLIST_REMOVE;
        public ErrorProvider _ep;
        private int _percentSignSecondColumnLeft;
        private int _squareFootageSecondColumnLeft;

        private bool _oneColumn = true;
        /// <summary>
        /// True while AddPicklistItem loads rows. Every handler skips DistributePercentages while
        /// it is set, so loaded values are kept as given.
        /// </summary>
        private bool _onLoad = true;
        private bool _percent = true;
        /// <summary>
        /// Cached by AreAnyHidden. When it is true, OnPaint stripes only the visible rows.
        /// </summary>
        private bool _picklistItemIsHidden;
        private int _picklistItemHeight = DEFAULT_PICKLIST_ITEM_HEIGHT;
        /// <summary>
        /// All rows in display order. New children are inserted right after the row that spawned
        /// them, and two-column layout assumes first-column rows come first in the list.
        /// </summary>
        public List<PicklistItem> _picklistItemList = new List<PicklistItem>();
        /// <summary>
        /// Set by RemovePicklistRow when no row of the group follows the removed position. It makes
        /// the next DistributePercentages call in groups-only mode share within that group, and
        /// RemovePicklistRowHelper clears it afterwards.
        /// </summary>
        private bool _removedLastChild;
        private int _secondColumnCount;
        private bool _showErrorIcons;
        private int _totalGroupCount;
        /// <summary>
        /// Suppresses the recolouring in OnPaint while rows are taken out of and put back into
        /// Controls.
        /// </summary>
        private bool _updating;
        private bool _upDown = true;
        private int _upDownDecrement = DEFAULT_UP_DOWN_DECREMENT;
        private Core.UI.AsymSpinner2 _upDownDummy;
        private int _upDownIncrement = DEFAULT_UP_DOWN_INCREMENT;

        private int _upDownLeft;
        private int _upDownMax = DEFAULT_UP_DOWN_MAX;
        private int _upDownMaxLength = DEFAULT_UP_DOWN_MAX_LENGTH;
        private int _upDownMin;
        /// <summary>
        /// Cleared by DisablePicklistItems while it rewrites row values. This turns off the reentry
        /// guard in DistributeValues for that time.
        /// </summary>
        private bool _useInDistributingValues = true;
        private bool _useSystemColors = true;

        private int _upDownSecondColumnLeft;

        private int _upDownSecondColumnWidth;
        private int _upDownWidth;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Order matters here. InitializeComponent creates the placeholders whose positions
        /// DoCommonConstructorInitialization then copies into the layout fields.
        /// </summary>
        public Picklist()
        {
            InitializeComponent();

            LanguageReplacer.Replace(this);


            DoCommonConstructorInitialization();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the placeholder row (check box, combo, spinner, percent label and link) and the
        /// two total labels at fixed pixel positions. Only the total labels and the error provider
        /// outlive the first AddPicklist call.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _cmbDummy = new System.Windows.Forms.ComboBox();
            _lblPercentDummy = new Label();
            _ckbDummy = new System.Windows.Forms.CheckBox();
            _lblTotal = new Label();
            _lblTotalValue = new Label();
            _lblAddRemoveDummy = new LinkLabel();
            _ep = new ErrorProvider(components);
            _upDownDummy = new Core.UI.AsymSpinner2();
            ((ISupportInitialize)_ep).BeginInit();
            SuspendLayout();
            // 
            // _cmbDummy
            // 
            _cmbDummy.ForeColor = SystemColors.InfoText;
            _cmbDummy.Location = new Point(172, 20);
            _cmbDummy.Name = "_cmbDummy";
            _cmbDummy.Size = new Size(152, 21);
            _cmbDummy.TabIndex = 7;
            _cmbDummy.TabStop = false;
            _cmbDummy.Text = "________";
            // 
            // _lblPercentDummy
            // 
            _lblPercentDummy.FlatStyle = FlatStyle.System;
            _lblPercentDummy.Location = new Point(400, 22);
            _lblPercentDummy.Name = "_lblPercentDummy";
            _lblPercentDummy.Size = new Size(16, 16);
            _lblPercentDummy.TabIndex = 10;
            _lblPercentDummy.Text = "%";
            _lblPercentDummy.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _ckbDummy
            // 
            _ckbDummy.BackColor = Color.Transparent;
            _ckbDummy.FlatStyle = FlatStyle.System;
            _ckbDummy.Location = new Point(10, 22);
            _ckbDummy.Name = "_ckbDummy";
            _ckbDummy.Size = new Size(152, 16);
            _ckbDummy.TabIndex = 6;
            _ckbDummy.TabStop = false;
            _ckbDummy.Text = "________";
            _ckbDummy.UseVisualStyleBackColor = false;
            // 
            // _lblTotal
            // 
            _lblTotal.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            _lblTotal.Location = new Point(302, 52);
            _lblTotal.Name = "_lblTotal";
            _lblTotal.Size = new Size(40, 16);
            _lblTotal.TabIndex = 11;
            _lblTotal.Text = "Total: ";
            // 
            // _lblTotalValue
            // 
            _lblTotalValue.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            _lblTotalValue.Location = new Point(358, 52);
            _lblTotalValue.Name = "_lblTotalValue";
            _lblTotalValue.Size = new Size(50, 16);
            _lblTotalValue.TabIndex = 12;
            _lblTotalValue.Text = "100%";
            // 
            // _lblAddRemoveDummy
            // 
            _lblAddRemoveDummy.Location = new Point(426, 25);
            _lblAddRemoveDummy.Name = "_lblAddRemoveDummy";
            _lblAddRemoveDummy.Size = new Size(46, 16);
            _lblAddRemoveDummy.TabIndex = 17;
            _lblAddRemoveDummy.TabStop = true;
            _lblAddRemoveDummy.Text = "Add";
            // 
            // _ep
            // 
            _ep.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            _ep.ContainerControl = this;
            // 
            // _upDownDummy
            // 
            _upDownDummy.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            _upDownDummy.Location = new Point(358, 20);
            _upDownDummy.Name = "_upDownDummy";
            _upDownDummy.Size = new Size(42, 23);
            _upDownDummy.TabIndex = 18;
            // 
            // Picklist
            // 
            Controls.Add(_upDownDummy);
            Controls.Add(_lblAddRemoveDummy);
            Controls.Add(_lblTotalValue);
            Controls.Add(_lblTotal);
            Controls.Add(_cmbDummy);
            Controls.Add(_lblPercentDummy);
            Controls.Add(_ckbDummy);
            Name = "Picklist";
            Size = new Size(500, 72);
            ((ISupportInitialize)_ep).EndInit();
            ResumeLayout(false);
        }

        #endregion

        #region Properties

        #region Reference Properties

        [Category("Picklists")]
        public bool OneColumn
        {
            get
            {
                return _oneColumn;
            }
            set
            {
                _oneColumn = value;
            }
        }

        [Category("Picklist Item")]
        public int PicklistItemHeight
        {
            get
            {
                return _picklistItemHeight;
            }
            set
            {
                _picklistItemHeight = value;
            }
        }


        [Category("Picklist Item")]
        public int NumberOfPicklistItems
        {
            get;
            set;
        }

        /// <summary>
        /// Direct access to a row by list position. Assigning through it replaces the list entry
        /// only, without touching Controls, layout or event wiring.
        /// </summary>
        public PicklistItem this[int index]
        {
            get
            {
                return _picklistItemList[index];
            }
            set
            {
                _picklistItemList[index] = value;
            }
        }

        public int SecondColumnLeft { get; set; }

        /// <summary>
        /// Takes effect at once. Turning it on evaluates the total rules in SetError; turning it
        /// off clears the icon.
        /// </summary>
        public bool ShowErrorIcons
        {
            get { return _showErrorIcons; }
            set
            {
                _showErrorIcons = value;
                SetError(value);
            }
        }

        [Browsable(false)]
        public bool SuspendColumnProperties { get; set; }

        [Browsable(false)]
        public bool SuspendTotalLabelsVisibilites { get; set; }

        [Category("Picklists")]
        private int TotalValue { get; set; }

        public bool UseSecondColumnProperties { get; set; }

        public bool UseSystemColors
        {
            get { return _useSystemColors; }
            set { _useSystemColors = value; }
        }

        /// <summary>
        /// At run time only the stored flag changes. Rows read it the next time
        /// SetCommonColumnProperties or SetPropertiesSecondColumn lays them out; only in design
        /// mode does the placeholder's visibility follow.
        /// </summary>
        [Category("CheckBox")]
        public bool CheckBox
        {
            get { return _checkBox; }
            set
            {
                _checkBox = value;
                if (DesignMode)
                    _ckbDummy.Visible = _checkBox;
            }
        }

        /// <summary>
        /// Setting this starts a cascade. AdjustControlsFromCheckBox moves ComboBoxLeft, whose
        /// setter moves UpDownLeft, whose setter moves AddRemoveLeft and the total labels and
        /// re-lays every row.
        /// </summary>
        [Category("CheckBox")]
        public int CheckBoxLeft
        {
            get { return _checkBoxLeft; }
            set
            {
                _checkBoxLeft = value;
                AdjustControlsFromCheckBox();
            }
        }

        public int CheckBoxSecondColumnWidth
        {
            get { return _checkBoxSecondColumnWidth; }
            set { _checkBoxSecondColumnWidth = value; }
        }

        /// <summary>
        /// With the placeholder layout (left 10, width 152), the cascade started here gives
        /// ComboBoxLeft = 10 + 152 + 15 = 177.
        /// </summary>
        [Category("CheckBox")]
        public int CheckBoxWidth
        {
            get { return _checkBoxWidth; }
            set
            {
                _checkBoxWidth = value;
                AdjustControlsFromCheckBox();
            }
        }

        /// <summary>
        /// Like CheckBox, this changes only the flag and the design-time placeholder. A row with no
        /// choices keeps its combo hidden whatever this says.
        /// </summary>
        [Category("ComboBox")]
        public bool ComboBox
        {
            get { return _comboBox; }
            set
            {
                _comboBox = value;
                if (DesignMode)
                    _cmbDummy.Visible = _comboBox;
            }
        }

        [Category("ComboBox")]
        public int ComboBoxLeft
        {
            get { return _comboBoxLeft; }
            set
            {
                _comboBoxLeft = value;
                AdjustControlsFromComboBox();
            }
        }

        public int ComboBoxSecondColumnLeft
        {
            get { return _comboBoxSecondColumnLeft; }
            set { _comboBoxSecondColumnLeft = value; }
        }

        public int ComboBoxSecondColumnWidth
        {
            get { return _comboBoxSecondColumnWidth; }
            set { _comboBoxSecondColumnWidth = value; }
        }

        /// <summary>
        /// The width is clamped before the cascade runs, so UpDownLeft is computed from the clamped
        /// width.
        /// </summary>
        [Category("ComboBox")]
        public int ComboBoxWidth
        {
            get { return _comboBoxWidth; }
            set
            {
                _comboBoxWidth = value > MAX_COMBO_BOX_WIDTH ? MAX_COMBO_BOX_WIDTH : value;
                AdjustControlsFromComboBox();
            }
        }

        /// <summary>
        /// Read by the row layout methods and by AddPicklistItem when it decides whether to show a
        /// row's spinner.
        /// </summary>
        [Category("UpDown")]
        public bool UpDown
        {
            get { return _upDown; }
            set
            {
                _upDown = value;
                if (DesignMode)
                    _upDownDummy.Visible = _upDown;
            }
        }

        [Category("UpDown")]
        public int UpDownDecrement
        {
            get { return _upDownDecrement; }
            set { _upDownDecrement = value; }
        }

        [Category("UpDown")]
        public int UpDownIncrement
        {
            get { return _upDownIncrement; }
            set { _upDownIncrement = value; }
        }

        /// <summary>
        /// Recomputes AddRemoveLeft and the total label positions, then re-lays every row through
        /// UpdateItemsLayout.
        /// </summary>
        [Category("UpDown")]
        public int UpDownLeft
        {
            get { return _upDownLeft; }
            set
            {
                _upDownLeft = value;
                AdjustControlsFromSpinBox();
            }
        }

        [Category("UpDown")]
        public int UpDownMax
        {
            get { return _upDownMax; }
            set { _upDownMax = value; }
        }

        [Category("UpDown")]
        public int UpDownMaxLength
        {
            get { return _upDownMaxLength; }
            set { _upDownMaxLength = value; }
        }

        [Category("UpDown")]
        public int UpDownMin
        {
            get { return _upDownMin; }
            set { _upDownMin = value; }
        }

        public int UpDownSecondColumnLeft
        {
            get { return _upDownSecondColumnLeft; }
            set { _upDownSecondColumnLeft = value; }
        }

        public int UpDownSecondColumnWidth
        {
            get { return _upDownSecondColumnWidth; }
            set { _upDownSecondColumnWidth = value; }
        }

        [Category("UpDownUseCommas")]
        public bool UpDownUseCommas { get; set; }

        [Category("UpDown")]
        public int UpDownWidth
        {
            get { return _upDownWidth; }
            set
            {
                _upDownWidth = value;
                AdjustControlsFromSpinBox();
            }
        }

        /// <summary>
        /// Unlike the other visibility flags, this also switches the total labels at run time.
        /// Distribution, the total check and the height rules all depend on this flag.
        /// </summary>
        [Category("Percent")]
        public bool Percent
        {
            get { return _percent; }
            set
            {
                _percent = value;
                _lblPercentDummy.Visible = _percent;
                _lblTotal.Visible = _percent;
                _lblTotalValue.Visible = _percent;
            }
        }

        public int PercentSignSecondColumnLeft
        {
            get { return _percentSignSecondColumnLeft; }
            set { _percentSignSecondColumnLeft = value; }
        }

        public int SquareFootageSecondColumnLeft
        {
            get { return _squareFootageSecondColumnLeft; }
            set { _squareFootageSecondColumnLeft = value; }
        }

        /// <summary>
        /// Copied onto each row as its link visibility during layout. Rows without combo choices
        /// still end up with the link hidden.
        /// </summary>
        [Category("AddRemoveButton")]
        public bool AddRemoveButton
        {
            get { return _addRemove; }
            set
            {
                _addRemove = value;
                if (DesignMode)
                    _lblAddRemoveDummy.Visible = _addRemove;
            }
        }

        /// <summary>
        /// Overwritten whenever UpDownLeft or UpDownWidth changes, because
        /// AdjustControlsFromSpinBox recomputes it.
        /// </summary>
        [Category("AddRemoveButton")]
        public int AddRemoveLeft
        {
            get { return _addRemoveLeft; }
            set
            {
                _addRemoveLeft = value;
                if (DesignMode)
                    _lblAddRemoveDummy.Left = _addRemoveLeft;
            }
        }

        public int AddRemoveSecondColumnLeft
        {
            get { return _addRemoveSecondColumnLeft; }
            set { _addRemoveSecondColumnLeft = value; }
        }

        #endregion

        #region Non-Reference Properties

        public bool AllowPast100 { get; set; }

        public bool AllowUnder100 { get; set; }


        public bool AllowZero
        {
            get { return _allowZero; }
            set { _allowZero = value; }
        }

        [Category("Colors")]
        public Color AlternatingBackColor { get; set; }

        /// <summary>
        /// In every branch, _backColor ends as Color.Empty before it reaches the base control; in
        /// Windows Forms an empty BackColor makes the control take its ambient colour. The getter
        /// therefore returns Color.Empty after any assignment, and that is the colour ResetColors
        /// gives the non-alternating rows.
        /// </summary>
        [Category("Colors")]
        public new Color BackColor
        {
            get { return _backColor; }
            set
            {
                if (UseSystemColors)
                {
                    if (Parent != null)
                    {
                        _backColor = Parent.BackColor;
                    }
                }
                else
                {
                    _backColor = value;
                }

                // clear _backColor so ResetBackColor()
                // in OnPaint() is triggered properly
                _backColor = Color.Empty;

                base.BackColor = _backColor;
                UpdateBackColors(_backColor);
            }
        }

        /// <summary>
        /// Counts every row, including child rows and hidden ones.
        /// </summary>
        public int Count
        {
            get { return _picklistItemList.Count; }
        }

        /// <summary>
        /// The setter stores the given list itself, so Initialize leaves two picklists sharing one
        /// list object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<string> DisableTags
        {
            get { return _disableTags; }
            set { _disableTags = value; }
        }

        /// <summary>
        /// When true, groups with several rows share their remaining percentage among themselves
        /// (see DistributePercentages) and are left out of the overall share.
        /// </summary>
        public bool DistributePercentsOverGroupsOnly
        {
            get { return _distributePercentsOverGroupsOnly; }
            set { _distributePercentsOverGroupsOnly = value; }
        }

        #endregion

        #endregion

        #region Event Handling

        /// <summary>
        /// Raised with the row's Key after a spinner or combo change, and with an empty tag after a
        /// row has been removed.
        /// </summary>
        public event PicklistChangedEventHandler PicklistChanged;

        /// <summary>
        /// Raised before a row is added or removed. PicklistFinishResize follows with the new or
        /// focused row as sender, or null when AddNewPicklistItemRow added nothing.
        /// </summary>
        public event PicklistStartResizeEventHandler PicklistStartResize;

        public event PicklistFinishResizeEventHandler PicklistFinishResize;

        #endregion            
        
        #region Methods

        /// <summary>
        /// Copies settings only, not rows. Assignment order has side effects: CheckBoxLeft,
        /// ComboBoxLeft, UpDownLeft and UpDownWidth each trigger the layout cascade, so the
        /// AddRemoveLeft copied early is recomputed from the later spinner values. BackColor also
        /// runs before UseSystemColors is copied, so it uses this control's previous
        /// UseSystemColors.
        /// </summary>
        public void Initialize(Picklist peer)
        {
            AddRemoveButton = peer.AddRemoveButton;
            AddRemoveLeft = peer.AddRemoveLeft;
            AddRemoveSecondColumnLeft = peer.AddRemoveSecondColumnLeft;
            AllowPast100 = peer.AllowPast100;
            AllowUnder100 = peer.AllowUnder100;
            AllowZero = peer.AllowZero;
            AlternatingBackColor = peer.AlternatingBackColor;
            BackColor = peer.BackColor;
            CheckBox = peer.CheckBox;
            CheckBoxLeft = peer.CheckBoxLeft;
            CheckBoxSecondColumnWidth = peer.CheckBoxSecondColumnWidth;
            CheckBoxWidth = peer.CheckBoxWidth;
            ComboBox = peer.ComboBox;
            ComboBoxLeft = peer.ComboBoxLeft;
            ComboBoxSecondColumnLeft = peer.ComboBoxSecondColumnLeft;
            ComboBoxSecondColumnWidth = peer.ComboBoxSecondColumnWidth;
            ComboBoxWidth = peer.ComboBoxWidth;
            DisableTags = peer.DisableTags;
            DistributePercentsOverGroupsOnly = peer.DistributePercentsOverGroupsOnly;
            Enabled = peer.Enabled;
            Location = peer.Location;
            OneColumn = peer.OneColumn;
            Percent = peer.Percent;
            PercentSignSecondColumnLeft = peer.PercentSignSecondColumnLeft;
            SquareFootageSecondColumnLeft = peer.SquareFootageSecondColumnLeft;
            PicklistItemHeight = peer.PicklistItemHeight;
            SecondColumnLeft = peer.SecondColumnLeft;
            ShowErrorIcons = peer.ShowErrorIcons;
            Size = peer.Size;
            SuspendColumnProperties = peer.SuspendColumnProperties;
            SuspendTotalLabelsVisibilites = peer.SuspendTotalLabelsVisibilites;
            UpDown = peer.UpDown;
            UpDownDecrement = peer.UpDownDecrement;
            UpDownIncrement = peer.UpDownIncrement;
            UpDownLeft = peer.UpDownLeft;
            UpDownMax = peer.UpDownMax;
            UpDownMaxLength = peer.UpDownMaxLength;
            UpDownMin = peer.UpDownMin;
            UpDownSecondColumnLeft = peer.UpDownSecondColumnLeft;
            UpDownSecondColumnWidth = peer.UpDownSecondColumnWidth;
            UpDownUseCommas = peer.UpDownUseCommas;
            UpDownWidth = peer.UpDownWidth;
            UseSecondColumnProperties = peer.UseSecondColumnProperties;
            UseSystemColors = peer.UseSystemColors;
        }

        /// <summary>
        /// Handler for a row's add/remove link. It finds the sender's current list position and
        /// lets AddNewPicklistRowIsPossible decide between adding and removing.
        /// </summary>
        private void AddPicklistItemResponse(object sender, EventArgs e)
        {
            int index = _picklistItemList.IndexOf(((PicklistItem)sender));
            AddNewPicklistRowIsPossible(index);
        }

        /// <summary>
        /// Keeps the check box and the value in step. Unchecking drops the value to the
        /// control-wide UpDownMin; checking a row still at its own minimum gives it a starting
        /// value that depends on its type.
        /// </summary>
        private void CheckBoxPicklistItemResponse(object sender, EventArgs e)
        {
            var item = ((PicklistItem)sender);
            if (!item.CheckBoxChecked)
            {
                item.UpDownValue = UpDownMin;
            }
            else
                if (item.ItemType == PicklistItemType.Default)
                {
                    // A Default row gets its Increment only when Percent is off. In percent mode
                    // its value is left to DistributePercentages below.
                    if (!Percent && item.UpDownValue == item.UpDownMin)
                    {
                        item.UpDownValue = item.Increment;
                    }
                }
                else
                    if (item.ItemType == PicklistItemType.Count &&
                        item.UpDownValue == item.UpDownMin ||
                        item.ItemType == PicklistItemType.SquareFootage &&
                        item.UpDownValue == item.UpDownMin)
                    {
                        // Because && binds tighter than ||, the condition reads as
                        // Count-at-minimum or SquareFootage-at-minimum. Both kinds start at one
                        // Increment.
                        item.UpDownValue = item.Increment;
                    }
                    else
                        if (item.ItemType == PicklistItemType.Percent &&
                            item.UpDownValue == item.UpDownMin)
                        {
                            // A Percent-typed row checked at its minimum jumps to its own
                            // UpDownMax.
                            item.UpDownValue = item.UpDownMax;
                        }
            // Skipped while _onLoad is set, so checks applied during loading keep the loaded
            // values.
            if (Percent && !_onLoad)
            {
                DistributePercentages(item.CheckBoxText, sender);
            }
            // Runs after redistribution, so an exclusive key that now holds a value clears the
            // other rows last.
            DisablePicklistItems(item.Key);
        }

        /// <summary>
        /// Applies each exclusive key in DisableTags in order and stops at the first one that holds
        /// a value. When two exclusive keys both have values, the one listed first wins.
        /// </summary>
        public void DisablePicklistItems()
        {
            int count = DisableTags.Count;
            for (int i = 0; i < count; i++)
            {
                string key = DisableTags[i];
                bool returnResult = DisablePicklistItems(key);
                if (returnResult)
                    return;
            }
        }

        /// <summary>
        /// Sets every row's check box to the widest caption plus 30 pixels; captions measuring 80
        /// and 120 pixels both give 150. Elements to the right of the check box are not moved here.
        /// </summary>
        public void AdjustPicklistItemWidthsToContent()
        {
            int maxTextWidth = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                var testSize = TextRenderer.MeasureText(item._checkBox.Text, item._checkBox.Font);
                if (testSize.Width > maxTextWidth)
                    maxTextWidth = testSize.Width;
            }
            foreach (var item in _picklistItemList)
                item._checkBox.Width = maxTextWidth + 30;
        }

        /// <summary>
        /// Returns false at once for a null key or a key outside DisableTags. Otherwise the key's
        /// summed value decides: above zero, every row with a different Key is unchecked, zeroed
        /// and disabled, and true is returned. At zero or below, those rows are re-enabled. Rows
        /// carrying the key itself are left alone.
        /// </summary>
        private bool DisablePicklistItems(string key)
        {
            if ((key == null) ||
                (DisableTags == null) ||
                (!DisableTags.Contains(key)))
                return false;

            // Cleared for the duration, which turns off the reentry guard in DistributeValues
            // while the values below are rewritten.
            _useInDistributingValues = false;
            bool returnResult;

            int valueOfKey = GetValueByKey(key);
            if (valueOfKey > 0)
            {
                returnResult = true;
                foreach (PicklistItem item in _picklistItemList)
                {
                    if (item.Key != key)
                    {
                        item.CheckBoxChecked = false;
                        item.UpDownValue = 0;
                        item.Enabled = false;
                    }
                }
            }
            else
            {
                returnResult = false;
                foreach (PicklistItem item in _picklistItemList)
                {
                    if (item.Key != key)
                        item.Enabled = true;
                }
            }

            // The total and its error state are refreshed once, after all rows have been
            // rewritten.
            SetTotalPercent();
            _useInDistributingValues = true;
            return returnResult;
        }

        protected virtual void OnPicklistChanged(string tag)
        {
            // Copy to a temporary variable to be thread-safe.
            PicklistChangedEventHandler handler = PicklistChanged;
            if (handler != null)
            {
                handler(this, new PicklistChangedEventArgs(tag));
            }
        }

        /// <summary>
        /// Passes the new or focused row as sender instead of this control, so subscribers can
        /// scroll to or inspect it.
        /// </summary>
        protected virtual void OnPicklistFinishAddingRow(object visibleObject)
        {
            // Copy to a temporary variable to be thread-safe.
            PicklistFinishResizeEventHandler handler = PicklistFinishResize;
            if (handler != null)
                handler(visibleObject, new EventArgs());
        }

        protected virtual void OnPicklistStartAddingRow()
        {
            // Copy to a temporary variable to be thread-safe.
            PicklistStartResizeEventHandler handler = PicklistStartResize;
            if (handler != null)
                handler(this, new EventArgs());
        }

        /// <summary>
        /// Re-raises a row's GotFocus as this control's own GotFocus, so subscribers see focus
        /// entering the picklist.
        /// </summary>
        private void MyPicklistItemGotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        /// <summary>
        /// Order matters. First the total is refreshed. A value back at the row's minimum then
        /// unchecks the row and clears its edited flag. Percentages are redistributed next,
        /// exclusive keys enforced, and finally PicklistChanged is raised with the row's Key.
        /// </summary>
        private void NumericUpDownResponse(object sender, EventArgs e)
        {
            PicklistItem picklistItem = ((PicklistItem)sender);
            SetTotalPercent();
            if (picklistItem.UpDownValue == picklistItem.UpDownMin)
            {
                picklistItem.CheckBoxChecked = false;
                picklistItem.SetSpinBoxHasBeenEdited(false);
            }
            if (Percent && !_onLoad)
            {
                DistributePercentages(picklistItem.CheckBoxText, sender);
            }
            DisablePicklistItems(picklistItem.Key);
            OnPicklistChanged(picklistItem.Key);
        }

        /// <summary>
        /// Each combo choice carries its own limit, item type and increment. Choosing one copies
        /// them onto the row and pulls a value above the row's UpDownMax down to it. No
        /// redistribution runs here.
        /// </summary>
        private void ComboBoxPicklistItemResponse(object sender, EventArgs e)
        {
            PicklistItem picklistItem = ((PicklistItem)sender);
            picklistItem.Limit = picklistItem.GetComboBoxLimit(picklistItem.ComboBoxSelectedIndex);
            picklistItem.ItemType =
                picklistItem.GetComboBoxItemType(picklistItem.ComboBoxSelectedIndex);
            picklistItem.Increment = picklistItem.GetComboBoxIncrement(picklistItem.ComboBoxSelectedIndex);
            if (picklistItem.UpDownValue > picklistItem.UpDownMax)
            {
                picklistItem.UpDownValue = picklistItem.UpDownMax;
            }
            SetTotalPercent();
            OnPicklistChanged(picklistItem.Key);
        }

        /// <summary>
        /// Recolours rows on each paint unless _updating is set. With system colours it first
        /// adopts the parent's colour. It then stripes all rows, or only the visible ones when
        /// AreAnyHidden found hidden rows, so the stripes alternate on screen.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (!_updating)
            {
                if (UseSystemColors && Parent != null)
                {
                    _backColor = Parent.BackColor;
                    BackColor = Parent.BackColor;
                }
                if (!_picklistItemIsHidden)
                {
                    ResetColors();
                }
                else
                {
                    ResetVisibleItemColors();
                }
            }
        }

        /// <summary>
        /// These five helpers wire a row's events to the handlers above. AddPicklist,
        /// SetUpPicklistItem and CopyPicklistItem each call all five for every row they create.
        /// </summary>
        private void RegisterAddRemoveClickedEvent(PicklistItem picklistItem)
        {
            picklistItem.AddRemoveClicked += AddPicklistItemResponse;
        }

        private void RegisterCheckBoxCheckedChangedEvent(PicklistItem picklistItem)
        {
            picklistItem.CheckBoxCheckedChanged += CheckBoxPicklistItemResponse;
        }

        private void RegisterComboBoxSelectedIndexChangedEvent(PicklistItem picklistItem)
        {
            picklistItem.ComboBoxSelectedIndexChanged += ComboBoxPicklistItemResponse;
        }

        private void RegisterNumericUpDownChangedEvent(PicklistItem picklistItem)
        {
            picklistItem.NumericUpDownValueChanged += NumericUpDownResponse;
        }

        private void RegisterPicklistItemGotFocusEvent(Control picklistItem)
        {
            picklistItem.GotFocus += MyPicklistItemGotFocus;
        }

        #endregion
        
        #region Helper Methods

        /// <summary>
        /// Shows the combo only when the ComboBox flag is on. The add link appears only once the
        /// row has two or more choices, because a group is capped at one row per choice.
        /// </summary>
        public void AddComboBoxItem(int picklistIndex, object item)
        {
            PicklistItem picklistItem = _picklistItemList[picklistIndex];
            picklistItem.ComboBoxAddItem(item);
            if (ComboBox)
            {
                picklistItem.ComboBoxIsVisible = true;
                picklistItem.AddRemoveIsVisible = (picklistItem.ComboBoxItemCount > 1);
            }
        }

        public void AddComboBoxItemKeyTypeLimitIncrement(int picklistIndex, string item, string key,
                                                         PicklistItemType itemType, int limit, int increment)
        {
            PicklistItem picklistItem = _picklistItemList[picklistIndex];
            picklistItem.ComboBoxAddItemKeyTypeLimitIncrement(item, key, itemType, limit, increment);
            if (ComboBox)
            {
                picklistItem.ComboBoxIsVisible = true;
                picklistItem.AddRemoveIsVisible = (picklistItem.ComboBoxItemCount > 1);
            }
        }

        /// <summary>
        /// Adds every row to Controls in list order. The total labels are not included;
        /// RedoTotalLabels puts them back.
        /// </summary>
        private void AddControls()
        {
            foreach (PicklistItem item in _picklistItemList)
            {
                Controls.Add(item);
            }
        }

        /// <summary>
        /// Counts all rows whose caption equals the given caption, the original row included; a
        /// group with one child returns 2.
        /// </summary>
        private int GetChildCount(string parentCheckBoxText)
        {
            int returnValue = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.CheckBoxText == parentCheckBoxText)
                {
                    returnValue++;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Copies each choice with its text, key, type, limit and increment, so a child row offers
        /// the same options as its parent.
        /// </summary>
        private static void CopyComboBoxItemsToNewPicklist(PicklistItem newPicklistItem,
                                                           PicklistItem parentPicklistItem)
        {
            for (int i = 0; i < parentPicklistItem.ComboBoxItemCount; i++)
            {
                newPicklistItem.ComboBoxAddItemKeyTypeLimitIncrement(parentPicklistItem.GetComboBoxItem(i).ToString(),
                                                                     parentPicklistItem.GetComboBoxKey(i).ToString(),
                                                                     parentPicklistItem.GetComboBoxItemType(i),
                                                                     parentPicklistItem.GetComboBoxLimit(i),
                                                                     parentPicklistItem.GetComboBoxIncrement(i));
            }
        }


        /// <summary>
        /// Turns a new row into a removable child (remove caption, IsAddItem false), inserts it at
        /// insertAt and wires its events. Positioning is left to the caller.
        /// </summary>
        private void SetUpPicklistItem(PicklistItem newPicklistItem, int insertAt)
        {
            newPicklistItem.AddRemoveText = REMOVE_LINK_LABEL_TEXT;
            newPicklistItem.IsAddItem = false;
            _picklistItemList.Insert(insertAt, newPicklistItem);
            RegisterAddRemoveClickedEvent(_picklistItemList[insertAt]);
            RegisterCheckBoxCheckedChangedEvent(_picklistItemList[insertAt]);
            RegisterComboBoxSelectedIndexChangedEvent(_picklistItemList[insertAt]);
            RegisterNumericUpDownChangedEvent(_picklistItemList[insertAt]);
            RegisterPicklistItemGotFocusEvent(_picklistItemList[insertAt]);
        }

        /// <summary>
        /// Marks the row as edited before setting its type and value, so the distribution code
        /// treats a loaded child value as fixed.
        /// </summary>
        private static void SetPicklistValue(PicklistItem picklistItem, string type, int upDownValue)
        {
            picklistItem.SetSpinBoxHasBeenEdited(true);
            picklistItem.ComboBoxText = type;
            picklistItem.UpDownValue = upDownValue;
        }

        private static void SetPicklistFocus(PicklistItem picklistItem)
        {
            picklistItem.SetComboBoxFocus();
            picklistItem.Select();
        }

        /// <summary>
        /// Used while loading, when a group that already holds a value receives another type with a
        /// value: it inserts a child row after the parent carrying that type and value. Nothing is
        /// added unless the parent shows an add link and the group has fewer rows than the parent
        /// has choices; the finish event then receives null.
        /// </summary>
        private void AddNewPicklistItemRow(int index, string type, int upDownValue)
        {
            OnPicklistStartAddingRow();
            PicklistItem newPicklistItem = null;
            PicklistItem parentPicklistItem = _picklistItemList[index];
            if (OneColumn)
            {
                if (parentPicklistItem.AddRemoveIsVisible && parentPicklistItem.IsAddItem)
                {
                    // Example: a parent with 3 choices and one existing child gives count 2, so a
                    // third row is added. With count now 3, the parent's add link is disabled.
                    int count = GetChildCount(parentPicklistItem.CheckBoxText);
                    if (count < parentPicklistItem.ComboBoxItemCount)
                    {
                        int insertAt = index + 1;
                        newPicklistItem = new PicklistItem
                                              {
                                                  CheckBoxText = parentPicklistItem.CheckBoxText
                                              };
                        count++;
                        if (count >= parentPicklistItem.ComboBoxItemCount)
                        {
                            parentPicklistItem.AddRemoveIsEnabled = false;
                        }
                        CopyComboBoxItemsToNewPicklist(newPicklistItem, parentPicklistItem);
                        SetUpPicklistItem(newPicklistItem, insertAt);
                        SetProperties(newPicklistItem);
                        MovePicklistRowsDown(insertAt);
                        Controls.Add(newPicklistItem);
                        RedoTotalLabels(true);
                        AdjustContainerHeight();
                        SetTabOrder();
                        SetPicklistFocus(newPicklistItem);
                        SetPicklistValue(newPicklistItem, type, upDownValue);
                    }
                }
            }
            else
            {
                if (parentPicklistItem.AddRemoveIsVisible && parentPicklistItem.IsAddItem)
                {
                    int count = GetChildCount(parentPicklistItem.CheckBoxText);
                    if (count < parentPicklistItem.ComboBoxItemCount)
                    {
                        int insertAt = index + 1;
                        newPicklistItem = new PicklistItem
                                              {
                                                  CheckBoxText = parentPicklistItem.CheckBoxText
                                              };
                        count++;
                        if (count >= parentPicklistItem.ComboBoxItemCount)
                        {
                            parentPicklistItem.AddRemoveIsEnabled = false;
                        }
                        CopyComboBoxItemsToNewPicklist(newPicklistItem, parentPicklistItem);
                        SetUpPicklistItem(newPicklistItem, insertAt);
                        // Two-column layout is redone for every row before the new row is moved.
                        // The caller has already counted this row through ChangeColumnCounts, so
                        // _firstColumnCount includes it.
                        SetPropertiesForTwoColumns(false);
                        // An insert position up to _firstColumnCount uses absolute row tops.
                        // Beyond it, tops are measured from the start of the second column.
                        if (insertAt <= _firstColumnCount)
                        {
                            MovePicklistRowsDown(insertAt);
                        }
                        else
                            if (insertAt > _firstColumnCount)
                            {
                                MoveSecondColumnPicklistRowsDown(insertAt);
                            }
                        Controls.Add(newPicklistItem);
                        RedoTotalLabels(true);
                        AdjustContainerHeight();
                        SetTabOrder();
                        SetPicklistFocus(newPicklistItem);
                        SetPicklistValue(newPicklistItem, type, upDownValue);
                    }
                }
            }
            OnPicklistFinishAddingRow(newPicklistItem);
        }

        /// <summary>
        /// Handles a click on a group's add link. It inserts a child after row index, records the
        /// group in _groupsWithChildren, copies the parent's choices and Limit, lays the row out,
        /// focuses it, and picks an unused choice through AssignComboBoxIndex. count is the group's
        /// row count before the addition.
        /// </summary>
        private void AddNewPicklistRow(int index, int count)
        {
            OnPicklistStartAddingRow();
            PicklistItem newPicklistItem;
            PicklistItem parentPicklistItem = _picklistItemList[index];
            if (OneColumn)
            {
                int insertAt = index + 1;
                newPicklistItem = new PicklistItem
                                      {
                                          CheckBoxText = parentPicklistItem.CheckBoxText
                                      };
                count++;
                // Recording the group here is what moves it out of the overall share in
                // groups-only mode.
                if (!_groupsWithChildren.Contains(parentPicklistItem.CheckBoxText))
                {
                    _groupsWithChildren.Add(parentPicklistItem.CheckBoxText);
                }
                // The parent's add link is disabled once the group has as many rows as the parent
                // has choices.
                if (count >= parentPicklistItem.ComboBoxItemCount)
                    parentPicklistItem.AddRemoveIsEnabled = false;
                CopyComboBoxItemsToNewPicklist(newPicklistItem, parentPicklistItem);
                // The child starts with the parent's Limit until AssignComboBoxIndex loads the
                // chosen choice's own values.
                newPicklistItem.Limit = parentPicklistItem.Limit;
                SetUpPicklistItem(newPicklistItem, insertAt);
                SetProperties(newPicklistItem);
                MovePicklistRowsDown(insertAt);
                // _updating keeps OnPaint from recolouring while the rows are re-added to
                // Controls.
                _updating = true;
                AddControls();
                _updating = false;
                // Adds the total labels after the rows, so they follow them in Controls, and
                // refreshes the total.
                RedoTotalLabels(false);
                AdjustContainerHeight();
                SetTabOrder();
                SetPicklistFocus(newPicklistItem);
                AssignComboBoxIndex(parentPicklistItem, newPicklistItem, index);
            }
            else
            {
                int insertAt = index + 1;
                // The column counters are updated by the side of the parent row. An index below
                // _firstColumnCount places the parent, and so the new row, in the first column.
                if (index < _firstColumnCount)
                {
                    _firstColumnCount++;
                }
                else
                {
                    _secondColumnCount++;
                }
                newPicklistItem = new PicklistItem {CheckBoxText = parentPicklistItem.CheckBoxText};
                count++;
                if (!_groupsWithChildren.Contains(parentPicklistItem.CheckBoxText))
                {
                    _groupsWithChildren.Add(parentPicklistItem.CheckBoxText);
                }
                if (count >= parentPicklistItem.ComboBoxItemCount)
                    parentPicklistItem.AddRemoveIsEnabled = false;
                CopyComboBoxItemsToNewPicklist(newPicklistItem, parentPicklistItem);
                newPicklistItem.Limit = parentPicklistItem.Limit;
                SetUpPicklistItem(newPicklistItem, insertAt);
                SetPropertiesForTwoColumns(false);
                if (insertAt > _firstColumnCount)
                {
                    MoveSecondColumnPicklistRowsDown(insertAt);
                }
                _updating = true;
                // RemoveControls also removes the total labels; RedoTotalLabels below puts them
                // back, so these calls must stay together.
                RemoveControls();
                AddControls();
                _updating = false;
                RedoTotalLabels(false);
                AdjustContainerHeight();
                SetTabOrder();
                newPicklistItem.SetComboBoxFocus();
                newPicklistItem.Select();
                AssignComboBoxIndex(parentPicklistItem, newPicklistItem, index);

            }
            OnPicklistFinishAddingRow(newPicklistItem);
        }

        /// <summary>
        /// Entry point for the row link. A row flagged IsAddItem adds a child while its group has
        /// fewer rows than choices; any other row with a visible link is removed. Rows whose link
        /// is hidden are ignored.
        /// </summary>
        public void AddNewPicklistRowIsPossible(int index)
        {
            PicklistItem picklistItem = _picklistItemList[index];
            if (picklistItem.AddRemoveIsVisible)
            {
                if (picklistItem.IsAddItem)
                {
                    int count = GetChildCount(picklistItem.CheckBoxText);
                    if (count < picklistItem.ComboBoxItemCount)
                    {
                        AddNewPicklistRow(index, count);
                    }
                }
                else
                {
                    RemovePicklistRow(index);
                }
            }
        }

        /// <summary>
        /// Appends one row and wires it up. Layout is skipped while SuspendColumnProperties is set.
        /// Otherwise one-column mode positions just this row, and two-column mode re-lays every
        /// row.
        /// </summary>
        public void AddPicklist(PicklistItem picklistItem)
        {
            // The placeholders exist only to show a layout in the designer. Their positions were
            // already copied into the layout fields, so the first real row removes and disposes
            // them.
            if (_firstTimeFlag)
            {
                Controls.Remove(_ckbDummy);
                _ckbDummy.Dispose();

                Controls.Remove(_cmbDummy);
                _cmbDummy.Dispose();

                Controls.Remove(_upDownDummy);
                _upDownDummy.Dispose();

                Controls.Remove(_lblPercentDummy);
                _lblPercentDummy.Dispose();

                Controls.Remove(_lblAddRemoveDummy);
                _lblAddRemoveDummy.Dispose();

                _firstTimeFlag = false;
            }

            RegisterAddRemoveClickedEvent(picklistItem);
            RegisterCheckBoxCheckedChangedEvent(picklistItem);
            RegisterComboBoxSelectedIndexChangedEvent(picklistItem);
            RegisterNumericUpDownChangedEvent(picklistItem);
            RegisterPicklistItemGotFocusEvent(picklistItem);
            _picklistItemList.Add(picklistItem);
            if (!SuspendColumnProperties)
            {
                if (_oneColumn)
                {
                    // SetProperties runs before the row joins Controls, so Controls.Count still
                    // excludes it. With two rows and the two total labels present, it places this
                    // row at Top (4 - 2) * 25 = 50.
                    SetProperties(picklistItem);
                }
                else
                {
                    SetPropertiesForTwoColumns(true);
                }
            }
            Controls.Add(picklistItem);
            SetTotalPercent();
            // AddPicklistItem sets _onLoad before calling here, so this redistribution runs only
            // when AddPicklist is called directly.
            if (_percent && !_onLoad)
            {
                DistributePercentages(picklistItem.CheckBoxText, picklistItem);
            }
            DisablePicklistItems(picklistItem.Key);
        }

        /// <summary>
        /// Single-type overload. It adds a row with no combo choices, the Default type and the
        /// control-wide increment; a limit of -1 means none.
        /// </summary>
        public void AddPicklistItem(string description,
                                    string tag,
                                    double newValue,
                                    bool showAlways)
        {
            AddPicklistItem(description, tag, newValue, showAlways, -1, PicklistItemType.Default, UpDownIncrement);
        }

        /// <summary>
        /// Adds one row per call with caption description and no combo choices. Column bookkeeping
        /// comes first, because ChangeFirstColumnGroups and ChangeColumnCounts must already know
        /// the group when AddPicklist lays the row out.
        /// </summary>
        public void AddPicklistItem(string description,
                                    string tag,
                                    double newValue,
                                    bool showAlways,
                                    int limit,
                                    PicklistItemType picklistItemType,
                                    int increment)
        {
            _onLoad = true;
            _totalGroupCount++;
            //Catch the name
            if (!_groupNames.Contains(description))
            {
                _groupNames.Add(description);
                ChangeFirstColumnGroups();
            }
            ChangeColumnCounts(description);
            // The cast truncates toward zero, so 33.7 becomes 33.
            int newValueInt = (int)newValue;

            // Now add the item
            PicklistItem mydl = new PicklistItem();
            AddPicklist(mydl);
            mydl.CheckBoxText = description;
            mydl.Key = tag;
            mydl.ShowAlways = showAlways;
            mydl.Limit = limit;
            mydl.ItemType = picklistItemType;
            mydl.Increment = increment;
            // A value other than the minimum is written and the row checked. A value at the
            // minimum marks the row unedited and leaves it unchecked.
            if (newValueInt != mydl.UpDownMin)
            {
                mydl.UpDownValue = newValueInt;
                mydl.CheckBoxChecked = true;
            }
            else
            {
                mydl.SetSpinBoxHasBeenEdited(false);
                mydl.UpDownValue = newValueInt;
                mydl.CheckBoxChecked = false;
            }
            // Keeps first-column rows above the second column in z-order after each addition.
            BringFirstColumnPicklistItemsToFront();
            _onLoad = false;
        }

        public void AddPicklistItem(string category,
                                    string type,
                                    string tag,
                                    double newValue,
                                    bool showAlways)
        {
            AddPicklistItem(category, type, tag, newValue, showAlways, -1, PicklistItemType.Default, UpDownIncrement);
        }

        /// <summary>
        /// Adds one type to a group. If rows of the group exist, the type becomes a new combo
        /// choice on each of them in turn. For each, a non-minimum value either fills a row still
        /// at its minimum or, at a row that already has a value, goes into a new child row, ending
        /// the loop. Otherwise a fresh row is created with this type as its only choice.
        /// </summary>
        public void AddPicklistItem(string category,
                                    string type,
                                    string tag,
                                    double newValue,
                                    bool showAlways,
                                    int limit,
                                    PicklistItemType picklistItemType,
                                    int increment)
        {
            _onLoad = true;
            int newValueInt = (int)newValue;
            bool mydlFound = false;

            // Search for all PicklistItems matching this category, adding the new Type as a Combo Box choice
            if (_picklistItemList.Count > 0)
            {
                int iCount = _picklistItemList.Count;
                int count = 0;
                if (_groupNames.Contains(category))
                {
                    for (int i = 0; i < iCount; i++)
                    {
                        PicklistItem mydl = _picklistItemList[i];
                        if (mydl.CheckBoxText == category)
                        {
                            mydlFound = true;
                            count++;
                            mydl.ComboBoxAddItemKeyTypeLimitIncrement(type, tag, picklistItemType, limit, increment);

                            // Match it
                            if (newValueInt != UpDownMin)
                            {
                                if (ComboBox)
                                {
                                    mydl.ComboBoxIsVisible = true;
                                    mydl.AddRemoveIsVisible = (mydl.ComboBoxItemCount > 1);
                                }
                                if (UpDown)
                                {
                                    mydl.UpDownIsVisible = true;
                                }
                                // A row that already has a value keeps it. Instead the group gains
                                // a child row for this type: the group is marked as having
                                // children and the column counts are updated before the row is
                                // inserted.
                                if (mydl.UpDownValue != UpDownMin)
                                {
                                    if (!_groupsWithChildren.Contains(category))
                                    {
                                        _groupsWithChildren.Add(category);
                                    }
                                    ChangeColumnCounts(category);
                                    AddNewPicklistItemRow(i, type, newValueInt);
                                    // The loop stops here, so rows after the parent never received
                                    // the new choice. Their choice lists are rebuilt from the
                                    // parent's.
                                    FillChildrenComboBoxes(i);
                                    break;
                                }
                                mydl.ComboBoxText = type;
                                mydl.UpDownValue = newValueInt;
                            }
                            // The link appears once the row has two choices. It stays enabled
                            // while this row's running count of group rows is below the number of
                            // choices.
                            mydl.AddRemoveIsVisible = (mydl.ComboBoxItemCount > 1);
                            mydl.AddRemoveIsEnabled = count < mydl.ComboBoxItemCount;
                        }
                    }
                }
            }
            // Reached for the first row of a new group, or when the caption is known but no row
            // carries it any more.
            if (_picklistItemList.Count == 0 || !mydlFound)
            {
                PicklistItem mydl = new PicklistItem();
                _totalGroupCount++;
                if (!_groupNames.Contains(category))
                {
                    _groupNames.Add(category);
                    ChangeFirstColumnGroups();
                }
                
                ChangeColumnCounts(category);
                AddPicklist(mydl);
                mydl.ComboBoxAddItemKeyTypeLimitIncrement(type, tag, picklistItemType, limit, increment);
                mydl.CheckBoxText = category;
                mydl.Key = tag;
                mydl.ShowAlways = showAlways;
                mydl.Limit = limit;
                mydl.ItemType = picklistItemType;
                mydl.Increment = increment;
                if (newValueInt != mydl.UpDownMin)
                {
                    mydl.UpDownValue = newValueInt;
                    mydl.CheckBoxChecked = true;
                }
                else
                {
                    mydl.SetSpinBoxHasBeenEdited(false);
                    mydl.UpDownValue = newValueInt;
                    mydl.CheckBoxChecked = false;
                }
                if (ComboBox)
                {
                    mydl.ComboBoxIsVisible = true;
                    mydl.AddRemoveIsVisible = (mydl.ComboBoxItemCount > 1);
                }
                if (UpDown)
                {
                    mydl.UpDownIsVisible = true;
                }
                mydl.ComboBoxText = type; // else ComboBox.Text gets set to Limit or Increment because of preceding code
            }
            BringFirstColumnPicklistItemsToFront();
            _onLoad = false;
        }

        /// <summary>
        /// One column, percent mode, more than one row: Controls.Count includes the two total
        /// labels, so 4 rows give (6 - 1) * 25 = 125, one row height more than the rows themselves.
        /// Otherwise the height covers the visible rows only. In two columns the taller column plus
        /// one row is used, and the height is changed only in percent mode.
        /// </summary>
        private void AdjustContainerHeight()
        {
            int visibleItemCount = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.AmVisible)
                {
                    visibleItemCount++;
                }
            }
            
            if (OneColumn)
            {
                if (Percent && _picklistItemList.Count > 1)
                {
                    Height = Controls.Count * _picklistItemHeight - _picklistItemHeight;
                }
                else
                {
                    Height = visibleItemCount * _picklistItemHeight;
                }
            }
            else
            {
                visibleItemCount = _firstColumnCount;
                if (_secondColumnCount > _firstColumnCount)
                {
                    visibleItemCount = _secondColumnCount;
                }
                visibleItemCount++;
                if (Percent)
                {
                    Height = visibleItemCount*_picklistItemHeight;
                }
            }
        }

        /// <summary>
        /// Assigning through the ComboBoxLeft property rather than its field is what carries the
        /// cascade on to the spinner and the link.
        /// </summary>
        private void AdjustControlsFromCheckBox()
        {
            ComboBoxLeft = CheckBoxLeft + CheckBoxWidth + SPACE_BETWEEN_CONTROLS;
            if (DesignMode)
            {
                _ckbDummy.Left = CheckBoxLeft;
                _ckbDummy.Width = CheckBoxWidth;
            }
        }

        private void AdjustControlsFromComboBox()
        {
            UpDownLeft = ComboBoxLeft + ComboBoxWidth + SPACE_BETWEEN_CONTROLS;
            if (DesignMode)
            {
                _cmbDummy.Left = ComboBoxLeft;
                _cmbDummy.Width = ComboBoxWidth;
            }
        }

        /// <summary>
        /// With the placeholder layout (spinner left 358, width 42, percent label width 16),
        /// AddRemoveLeft becomes 358 + 42 + 1 + 16 + 15 = 432. The total value label moves to 358
        /// and the caption label to 358 - 40 - 6 = 312.
        /// </summary>
        private void AdjustControlsFromSpinBox()
        {
            AddRemoveLeft =
                UpDownLeft + UpDownWidth + SPACE_BETWEEN_SPIN_AND_PERCENT + _lblPercentDummy.Width +
                SPACE_BETWEEN_CONTROLS;

            _lblTotalValue.Left = UpDownLeft;
            _lblTotal.Left = _lblTotalValue.Left - _lblTotal.Width - SPACE_BETWEEN_TOTAL_LABELS;

            if (DesignMode)
            {
                _upDownDummy.Left = UpDownLeft;
                _upDownDummy.Width = UpDownWidth;
                _lblPercentDummy.Left = _upDownDummy.Left + _upDownDummy.Width + SPACE_BETWEEN_SPIN_AND_PERCENT;
                _lblAddRemoveDummy.Left = AddRemoveLeft;
            }
            // Every row is re-laid at its list position. This runs on each change of UpDownLeft or
            // UpDownWidth, including each step of a cascade.
            UpdateItemsLayout();
        }

        /// <summary>
        /// Sizes the row to its rightmost visible element plus 15 pixels. It checks the link first,
        /// then the percent sign, then the square-footage label, and falls back to the spinner.
        /// </summary>
        private static void AdjustPanelWidth(PicklistItem picklistItem)
        {
            if (picklistItem.AddRemoveIsVisible)
            {
                picklistItem.PanelWidth = picklistItem.AddRemoveLeft + picklistItem.AddRemoveWidth + SPACE_BETWEEN_CONTROLS;
            }
            else
                if (picklistItem.PercentSignIsVisible)
            {
                picklistItem.PanelWidth = picklistItem.PercentSignLeft + picklistItem.PercentSignWidth + SPACE_BETWEEN_CONTROLS;
            }
                else
                    if (picklistItem.SquareFootageIsVisible)
                    {
                        picklistItem.PanelWidth = picklistItem.SquareFootageLeft + picklistItem.SquareFootageWidth + SPACE_BETWEEN_CONTROLS;
                    }
                    else
                        if (!picklistItem.PercentSignIsVisible && !picklistItem.SquareFootageIsVisible)
                        {
                            picklistItem.PanelWidth = picklistItem.UpDownLeft + picklistItem.UpDownWidth + SPACE_BETWEEN_CONTROLS;
                        }
            picklistItem.Width = picklistItem.PanelWidth;
        }

        /// <summary>
        /// Packs visible rows one under another, skipping hidden ones, and drags the total labels
        /// along so they end under the last visible row. Does nothing for an empty list.
        /// </summary>
        private void AdjustVisibleItems()
        {
            bool first = true;
            if (_picklistItemList.Count > 0)
            {
                PicklistItem temp = _picklistItemList[0];
                foreach (PicklistItem item in _picklistItemList)
                {
                    if (item.AmVisible)
                    {
                        if (first)
                        {
                            // The first visible row takes the first list row's Top, so packing
                            // starts where the list starts even when that row is hidden.
                            item.Top = temp.Top;
                            temp = item;
                            first = false;
                        }
                        else
                        {
                            item.Top = temp.Bottom;
                            temp = item;
                        }
                        MoveTotalLabels(item);
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the flag that OnPaint uses to choose between full and visible-only striping.
        /// </summary>
        private void AreAnyHidden()
        {
            _picklistItemIsHidden = false;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (!item.AmVisible)
                {
                    _picklistItemIsHidden = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false for an empty list as well as when every row is hidden.
        /// </summary>
        public bool AreAnyVisible()
        {
            bool returnValue = false;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.AmVisible)
                {
                    returnValue = true;
                    break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Picks the lowest choice index not used by the group's rows, which are taken to occupy
        /// list positions index through index + count - 1. The scan repeats count times because one
        /// pass can skip a value freed later in the order: parent at 1 and a child at 0 give 1
        /// after the first pass and 2 after the second.
        /// </summary>
        private void AssignComboBoxIndex(PicklistItem parentPicklistItem, PicklistItem newPicklistItem, int index)
        {
            int count = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.CheckBoxText == parentPicklistItem.CheckBoxText)
                {
                    count++;
                }
            }
            int i;
            int newIndex = 0;

            // dependent upon fact that any new added list item will be consecutive
            {
                for (i = 0; i < count; i++)
                {
                    for (int j = index; j < (count + index); j++)
                    {
                        if (_picklistItemList[j].ComboBoxSelectedIndex == newIndex)
                        {
                            newIndex++;
                        }
                    }
                }

                // When every choice is already taken, the index is clamped to the last choice.
                if (newIndex >= newPicklistItem.ComboBoxItemCount)
                {
                    newIndex = newPicklistItem.ComboBoxItemCount - 1;
                }

                newPicklistItem.Limit = newPicklistItem.GetComboBoxLimit(newIndex);

                newPicklistItem.ComboBoxSelectedIndex = 1;
                newPicklistItem.ItemType = newPicklistItem.GetComboBoxItemType(newIndex);
                newPicklistItem.Increment = newPicklistItem.GetComboBoxIncrement(newIndex);
                // Count and SquareFootage rows keep their value; other types start at the chosen
                // choice's increment.
                if (newPicklistItem.ItemType != PicklistItemType.Count &&
                    newPicklistItem.ItemType != PicklistItemType.SquareFootage)
                {
                    newPicklistItem.UpDownValue = newPicklistItem.GetComboBoxIncrement(newIndex);
                }
                int comboBoxItemCount = newPicklistItem.GetComboBoxItemCount();
                if (newIndex < 0 || newIndex >= comboBoxItemCount)
                {
                    newIndex = 0;
                }
                newPicklistItem.ComboBoxSelectedIndex = newIndex;

                // Load Limit, Increment, BillingItem and UpDownValue information if not already.
                newPicklistItem.ForceComboBoxSelectedIndexChanged();
            }
        }

        /// <summary>
        /// True when HideEmpty would hide at least one row, that is, some row not marked ShowAlways
        /// is still at its minimum.
        /// </summary>
        public bool CanCollapse()
        {
            bool returnValue = false;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (!item.ShowAlways && item.UpDownValue == item.UpDownMin)
                {
                    returnValue = true;
                    break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Recounts both columns from the current rows and adds one for a row of the given group
        /// that is about to be added. It must therefore run before that row enters
        /// _picklistItemList.
        /// </summary>
        private void ChangeColumnCounts(string group)
        {
            _firstColumnCount = 0;
            _secondColumnCount = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (_firstColumnGroups.Contains(item.CheckBoxText))
                {
                    _firstColumnCount++;
                }
                else
                {
                    _secondColumnCount++;
                }
            }
            if (_firstColumnGroups.Contains(group))
            {
                _firstColumnCount++;
            }
            else
            {
                _secondColumnCount++;
            }
        }

        /// <summary>
        /// The first half of the group names, rounded up, goes to the first column: 5 groups give 5
        /// / 2 + 5 % 2 = 3. Adding a group can move an existing group across; going from 4 to 5
        /// groups pulls the third group into the first column.
        /// </summary>
        private void ChangeFirstColumnGroups()
        {
            _firstColumnGroups.Clear();
            int limit = _groupNames.Count / NUMBER_OF_COLUMNS + _groupNames.Count % NUMBER_OF_COLUMNS;
            for (int i = 0; i < limit; i++)
            {
                _firstColumnGroups.Add(_groupNames[i]);
            }
        }

        /// <summary>
        /// Removes only the rows from Controls; the total labels stay. The placeholders are not
        /// recreated, since _firstTimeFlag stays false.
        /// </summary>
        public void ClearPicklist()
        {
            foreach (PicklistItem item in _picklistItemList)
            {
                Controls.Remove(item);
            }
            _picklistItemList.Clear();
            _totalGroupCount = 0;
            _firstColumnCount = 0;
            _secondColumnCount = 0;
            _groupNames.Clear();
            _groupsWithChildren.Clear();
            _firstColumnGroups.Clear();
        }

        /// <summary>
        /// Copies only the caption and the choice texts, not keys, types, limits or values, into
        /// duplicate. It then wires the copy's events and lays it out with SetProperties before it
        /// is in the list or in Controls.
        /// </summary>
        public void CopyPicklistItem(PicklistItem original, ref PicklistItem duplicate)
        {
            duplicate.CheckBoxText = original.CheckBoxText;
            for (int i = 0; i < original.ComboBoxItemCount; i++)
            {
                duplicate.AddComboBoxItem(original.GetComboBoxItem(i));
            }
            RegisterAddRemoveClickedEvent(duplicate);
            RegisterCheckBoxCheckedChangedEvent(duplicate);
            RegisterComboBoxSelectedIndexChangedEvent(duplicate);
            RegisterNumericUpDownChangedEvent(duplicate);
            RegisterPicklistItemGotFocusEvent(duplicate);
            SetProperties(duplicate);
        }

        /// <summary>
        /// Removes a row and rebuilds Controls. It then re-tops the following rows, restripes,
        /// refreshes the total and redistributes over the deleted row's group.
        /// </summary>
        public void DeletePicklistItem(int index)
        {
            if (index < _picklistItemList.Count)
            {
                PicklistItem deletingItem = _picklistItemList[index];
                string tempText = deletingItem.CheckBoxText;
                _picklistItemList.RemoveAt(index);
                RemoveControls();
                AddControls();
                RedoTotalLabels(false);
                ShiftUpOtherControls(index);
                ResetColors();
                SetTotalPercent();
                if (_percent && !_onLoad)
                {
                    // No sender is passed. When nothing is left to share, every free row is
                    // unchecked rather than one row keeping UpDownIncrement.
                    DistributePercentages(tempText, null);
                }
                // Uses the deleted row's key. If that was the only row holding an exclusive key,
                // the other rows are re-enabled.
                DisablePicklistItems(deletingItem.Key);
            }
        }

        /// <summary>
        /// Same scheme as DistributeValues, limited to checked, unedited percentage rows of one
        /// group and without the reentry guard. The first numberOfSmoothedValues of them get the
        /// share plus one; the rest get the plain share.
        /// </summary>
        private void DistributeGroupValues(int numberOfSmoothedValues,
                                           int smoothedValue,
                                           int valueToDistribute,
                                           string group,
                                           object sender)
        {
            int count = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage &&
                    item.CheckBoxText == group &&
                    item.CheckBoxChecked &&
                    !item.GetSpinBoxHasBeenEdited())
                {
                    if (count < numberOfSmoothedValues)
                    {
                        item.UpDownValue = smoothedValue;
                        if (smoothedValue == UpDownMin)
                        {
                            item.UpDownValue = UpDownMin;
                            item.CheckBoxChecked = false;
                        }
                        count++;
                    }
                    else
                    {
                        // Nothing left to share: the other rows drop to the minimum and are
                        // unchecked, while the row that triggered the change keeps
                        // UpDownIncrement.
                        if (valueToDistribute == UpDownMin)
                        {
                            if (item != sender)
                            {
                                item.UpDownValue = UpDownMin;
                                item.CheckBoxChecked = false;
                            }
                            else
                            {
                                item.UpDownValue = UpDownIncrement;
                            }
                        }
                        else
                        {
                            item.UpDownValue = valueToDistribute;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the scheme. Without DistributePercentsOverGroupsOnly, every call shares over all
        /// rows. In groups-only mode, a group with a single percentage row also shares over all
        /// rows. The exception is just after RemovePicklistRow removed the group's last child;
        /// then, like any group with several rows, it shares within the group only.
        /// </summary>
        private void DistributePercentages(string group, object sender)
        {
            if (!Percent)
            {
                return;
            }
            int countOfGroups = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage &&
                    item.CheckBoxText == group)
                {
                    countOfGroups++;
                }
            }

            if (!DistributePercentsOverGroupsOnly  || countOfGroups == 1)
            {
                if (! _removedLastChild)
                {
                    this.DistributePercentagesOverAll(sender);
                    return;
                }
            }
            if (!DistributePercentsOverGroupsOnly)
            {
                DistributePercentagesOverAll(sender);
                return;
            }

            DistributePercentagesOverGroup(group, sender);

        }

        /// <summary>
        /// The free amount is UpDownMax minus the fixed rows, split over the checked, unedited
        /// rows. Example: UpDownMax 100, one edited row at 40 and two free rows give 60 / 2 = 30
        /// each.
        /// </summary>
        private void DistributePercentagesOverAll(object sender)
        {
            int valueToDistribute = 0;
            int smoothedValueToDistribute = 0;
            int numberOfSmoothedValues = 0;

            int valToDistribute = UpDownMax - GetSpinBoxTotals();
            int countToDistributeOver = GetCountToDistributeOver();
            GetDistributedValue(valToDistribute,
                                countToDistributeOver,
                                out valueToDistribute,
                                out smoothedValueToDistribute,
                                out numberOfSmoothedValues);
            DistributeValues(numberOfSmoothedValues, smoothedValueToDistribute, valueToDistribute, sender);
        }

        /// <summary>
        /// The group shares whatever the other groups and its own fixed rows leave. With UpDownMax
        /// 100, other groups totalling 30 and one edited group row at 20, two free group rows get
        /// 50 / 2 = 25 each.
        /// </summary>
        private void DistributePercentagesOverGroup(string group, object sender)
        {
            int valueToDistribute = 0;
            int smoothedValueToDistribute = 0;
            int numberOfSmoothedValues = 0;
            int valToDistribute = GetNonGroupSpinBoxTotals(group);
            int countToDistributeOver = GetGroupCountToDistributeOver(group);
            GetGroupDistributedValue(valToDistribute,
                                     countToDistributeOver,
                                     out valueToDistribute,
                                     out smoothedValueToDistribute,
                                     out numberOfSmoothedValues);
            DistributeGroupValues(numberOfSmoothedValues, smoothedValueToDistribute, valueToDistribute, group, sender);
        }

        /// <summary>
        /// Writes the computed shares onto checked rows not edited by hand, skipping Count and
        /// SquareFootage rows and, in groups-only mode, rows of groups with children. The first
        /// numberOfSmoothedValues such rows get smoothedValue; a share equal to the minimum
        /// unchecks the row.
        /// </summary>
        private void DistributeValues(int numberOfSmoothedValues, int smoothedValue, int valueToDistribute, object sender)
        {
            // Returns when a distribution is already running, unless DisablePicklistItems has
            // switched the guard off.
            if (_inDistributingValues && _useInDistributingValues)
            {
                return;
            }
            _inDistributingValues = true;
            int count = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage)
                {
                    if ((!_groupsWithChildren.Contains(item.CheckBoxText) && _distributePercentsOverGroupsOnly) ||
                        !_distributePercentsOverGroupsOnly)
                    {
                        if (item.CheckBoxChecked && !item.GetSpinBoxHasBeenEdited())
                        {
                            if (count < numberOfSmoothedValues)
                            {
                                item.UpDownValue = smoothedValue;
                                if (smoothedValue == UpDownMin)
                                {
                                    item.UpDownValue = UpDownMin;
                                    item.CheckBoxChecked = false;
                                }
                                count++;
                            }
                            else
                            {
                                // With nothing left, every free row except the sender drops to the
                                // minimum and is unchecked. The sender gets UpDownIncrement, so
                                // the row that triggered the distribution keeps a value.
                                if (valueToDistribute == UpDownMin)
                                {
                                    if (item != sender)
                                    {
                                        item.UpDownValue = UpDownMin;
                                        item.CheckBoxChecked = false;
                                    }
                                    else
                                    {
                                        item.UpDownValue = UpDownIncrement;
                                    }
                                }
                                else
                                {
                                    item.UpDownValue = valueToDistribute;
                                }
                            }
                        }
                    }
                }
            }
            _inDistributingValues = false;
        }

        /// <summary>
        /// Copies the placeholder positions into the backing fields rather than the properties, so
        /// the layout cascade does not run during construction. The second-column values start
        /// equal to the first-column ones, and the square-footage position reuses the percent
        /// label's left.
        /// </summary>
        private void DoCommonConstructorInitialization()
        {
            _addRemoveLeft = _lblAddRemoveDummy.Left;
            _addRemoveSecondColumnLeft = _lblAddRemoveDummy.Left;
            _checkBoxLeft = _ckbDummy.Left;
            _checkBoxSecondColumnWidth = _ckbDummy.Width;
            _checkBoxWidth = _ckbDummy.Width;
            _comboBoxLeft = _cmbDummy.Left;
            _comboBoxSecondColumnLeft = _cmbDummy.Left;
            _comboBoxSecondColumnWidth = _cmbDummy.Width;
            _comboBoxWidth = _cmbDummy.Width;
            _percentSignSecondColumnLeft = _lblPercentDummy.Left;
            _squareFootageSecondColumnLeft = _lblPercentDummy.Left;
            _upDownLeft = _upDownDummy.Left;
            _upDownSecondColumnLeft = _upDownDummy.Left;
            _upDownSecondColumnWidth = _upDownDummy.Width;
            _upDownWidth = _upDownDummy.Width;
            _firstColumnGroups.Clear();
            _groupNames.Clear();
            _groupsWithChildren.Clear();

            // 
            // _ep
            // 
            _ep.SetIconAlignment(_lblTotal, ErrorIconAlignment.MiddleLeft);
        }

        /// <summary>
        /// Rebuilds the choice list of every later row in the parent's group from the parent's
        /// choices. Each row's displayed text is restored afterwards, because clearing the list
        /// would lose it.
        /// </summary>
        private void FillChildrenComboBoxes(int parentIndex)
        {
            PicklistItem parentItem = _picklistItemList[parentIndex];
            for (int i = parentIndex + 1; i < _picklistItemList.Count; i++)
            {
                PicklistItem item = _picklistItemList[i];
                if (item.CheckBoxText == parentItem.CheckBoxText)
                {
                    string text = item.ComboBoxText;
                    item.ClearComboBoxItems();
                    for (int count = 0; count < parentItem.ComboBoxItemCount; count++)
                    {
                        item.ComboBoxAddItemKeyTypeLimitIncrement(parentItem.GetComboBoxItem(count).ToString(),
                                                                  parentItem.GetComboBoxKey(count).ToString(),
                                                                  parentItem.GetComboBoxItemType(count),
                                                                  parentItem.GetComboBoxLimit(count),
                                                                  parentItem.GetComboBoxIncrement(count));
                    }
                    item.ComboBoxText = text;
                }
            }
        }

        /// <summary>
        /// Produces one answer per Key, in first-seen order. Rows sharing a Key fold their
        /// UpDownValue into the same answer with +=. ItemType follows the sign shown on the last
        /// row processed for that Key: percent, square footage, or otherwise count. The row's Key
        /// is used, not the selected choice's key.
        /// </summary>
        public List<PickListAnswer> GetAnswers()
        {
            List<PickListAnswer> returnList = new List<PickListAnswer>();
            foreach (PicklistItem item in _picklistItemList)

            {
                PickListAnswer pickListAnswer = null;

                bool foundIt = false;
                foreach (PickListAnswer answer in returnList)
                    if (answer.Tag == item.Key)
                    {
                        pickListAnswer = answer;
                        foundIt = true;

                    }
                if (!foundIt)
                    pickListAnswer = new PickListAnswer
                                         {
                                             Tag = item.Key
                                         };



                pickListAnswer.Answer += item.UpDownValue;
                if (item.PercentSignIsVisible)
                {
                    pickListAnswer.ItemType = "PERCENT";
                }
                else if (item.SquareFootageIsVisible)
                {
                    pickListAnswer.ItemType = "SQFT";
                }
                else
                {
                    pickListAnswer.ItemType = "COUNT";
                }
                if (!foundIt)
                    returnList.Add(pickListAnswer);
            }
            return returnList;
        }

        /// <summary>
        /// Counts the rows that take a share: checked, not edited, percentage-style, and in
        /// groups-only mode not in a group with children.
        /// </summary>
        private int GetCountToDistributeOver()
        {
            int returnValue = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage)
                {
                    if (_distributePercentsOverGroupsOnly)
                    {
                        if (!_groupsWithChildren.Contains(item.CheckBoxText) && item.CheckBoxChecked &&
                            !item.GetSpinBoxHasBeenEdited())
                        {
                            returnValue++;
                        }
                    }
                    else
                    {
                        if (item.CheckBoxChecked && !item.GetSpinBoxHasBeenEdited())
                        {
                            returnValue++;
                        }
                    }
                }
            }
            // Returns 1 instead of 0, so the division in GetDistributedValue cannot divide by
            // zero.
            if (returnValue == 0)
            {
                return 1;
            }
            return returnValue;
        }

        /// <summary>
        /// Integer quotient and remainder: 100 over 3 gives 33 remainder 1, so one row gets 34 and
        /// two get 33, summing to 100. A negative amount such as -20 over 3 gives -6 remainder -2.
        /// The loop counter, starting at 0, never falls below a negative remainder, so every row
        /// takes the plain share, which is raised to UpDownMin.
        /// </summary>
        private void GetDistributedValue(int iValue,
                                         int countToDistributeOver,
                                         out int valueToDistribute,
                                         out int smoothedValueToDistribute,
                                         out int numberOfSmoothedValues)
        {
            valueToDistribute = iValue / countToDistributeOver;
            numberOfSmoothedValues = iValue % countToDistributeOver;
            smoothedValueToDistribute = valueToDistribute + SMOOTHING_FACTOR;
            if (valueToDistribute < UpDownMin)
            {
                valueToDistribute = UpDownMin;
            }
            if (smoothedValueToDistribute < UpDownMin)
            {
                smoothedValueToDistribute = UpDownMin;
            }
        }

        /// <summary>
        /// Group counterpart of GetCountToDistributeOver; it also returns 1 when the group has no
        /// free rows.
        /// </summary>
        private int GetGroupCountToDistributeOver(string group)
        {
            int returnValue = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage &&
                    item.CheckBoxText == group &&
                    item.CheckBoxChecked &&
                    !item.GetSpinBoxHasBeenEdited())
                {
                    returnValue++;
                }
            }
            if (returnValue == 0)
            {
                return 1;
            }
            return returnValue;
        }

        /// <summary>
        /// Same arithmetic as GetDistributedValue, applied to the amount left for one group.
        /// </summary>
        private void GetGroupDistributedValue(int iValue,
                                              int countToDistributeOver,
                                              out int valueToDistribute,
                                              out int smoothedValueToDistribute,
                                              out int numberOfSmoothedValues)
        {
            valueToDistribute = iValue / countToDistributeOver;
            numberOfSmoothedValues = iValue % countToDistributeOver;

            smoothedValueToDistribute = valueToDistribute + SMOOTHING_FACTOR;
            if (valueToDistribute < UpDownMin)
            {
                valueToDistribute = UpDownMin;
            }
            if (smoothedValueToDistribute < UpDownMin)
            {
                smoothedValueToDistribute = UpDownMin;
            }
        }

        /// <summary>
        /// For a row with a visible combo, the key comes from the parallel key list at the selected
        /// index, so such a row must have a selection. Otherwise the row's own Key is returned.
        /// </summary>
        public static string GetKeyByPicklistItem(PicklistItem item)
        {
            if (item.ComboBoxIsVisible)
                 return item._comboBoxKeyList[item.ComboBoxSelectedIndex];
            return item.Key;
        }

        /// <summary>
        /// Same lookup as GetKeyByPicklistItem, reading the item type list.
        /// </summary>
        public static PicklistItemType GetPicklistItemTypeByPicklistItem(PicklistItem item)
        {
            if (item.ComboBoxIsVisible)
                return item._comboBoxPicklistItemList[item.ComboBoxSelectedIndex];
            return item.ItemType;
        }

        /// <summary>
        /// Get the limit of the item
        /// </summary>
        /// <param name="item"></param>
        /// <returns>
        /// Returns -1 if no limit is defined
        /// </returns>
        public static int GetLimitByPicklistItem(PicklistItem item)
        {
            if (item.ComboBoxIsVisible)
                return item._comboBoxLimitList[item.ComboBoxSelectedIndex];
            return item.Limit;
        }

        /// <summary>
        /// Same lookup, reading the step size list.
        /// </summary>
        public static int GetIncrementByPicklistItem(PicklistItem item)
        {
            if (item.ComboBoxIsVisible)
                return item._comboBoxIncrementList[item.ComboBoxSelectedIndex];
            return item.Increment;
        }

        /// <summary>
        /// Returns the amount left for the group's free rows: UpDownMax minus every other group's
        /// percentage values, minus this group's edited or minimum-valued rows.
        /// </summary>
        private int GetNonGroupSpinBoxTotals(string group)
        {
            int returnTotal = 0;
            int thisGroupTotal = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage)
                {
                    if (item.CheckBoxText == group)
                    {
                        // Only rows fixed by hand or sitting at the minimum count against the
                        // group; its free rows are the ones being filled.
                        if (item.GetSpinBoxHasBeenEdited() || item.UpDownValue == UpDownMin)
                        {
                            thisGroupTotal += item.UpDownValue;
                        }
                    }
                    else
                    {
                        returnTotal += item.UpDownValue;
                    }
                }
            }
            return UpDownMax - returnTotal - thisGroupTotal;
        }

        /// <summary>
        /// Sums the values treated as fixed in an overall distribution: percentage rows edited by
        /// hand or at the minimum. In groups-only mode, unedited values of groups with children are
        /// added too, since DistributeValues leaves those groups out of the overall share.
        /// </summary>
        private int GetSpinBoxTotals()
        {
            int returnTotal = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage)
                {
                    if (_distributePercentsOverGroupsOnly)
                    {
                        if (_groupsWithChildren.Contains(item.CheckBoxText))
                        {
                            if (!item.GetSpinBoxHasBeenEdited())
                            {
                                returnTotal += item.UpDownValue;
                            }
                        }
                    }
                    if (item.GetSpinBoxHasBeenEdited() || item.UpDownValue == UpDownMin)
                    {
                        returnTotal += item.UpDownValue;
                    }
                }
            }
            return returnTotal;
        }

        /// <summary>
        /// Returns the total stored by the last SetTotalPercent call; it is not recomputed here.
        /// </summary>
        public int GetTotalPercent()
        {
            return TotalValue;
        }

        public int GetUpDownValue(int picklistIndex)
        {
            return _picklistItemList[picklistIndex].UpDownValue;
        }

        /*
         * Get the sum all upDownValues with given key.
         * Allow for multiple items being defined with the same key.
         */
        public int GetValueByKey(string key)
        {
            int result = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                // A row with a visible combo matches on its selected choice's key and is skipped
                // when nothing is selected (index -1). Other rows match on their own Key.
                if (item.ComboBoxIsVisible)
                {
                    int index = item.ComboBoxSelectedIndex;
                    if (index > -1)
                    {
                        if (item._comboBoxKeyList[index] == key)
                        {
                            result += item.UpDownValue;
                        }
                    }
                }
                else
                {
                    if (item.Key == key)
                    {
                        result += item.UpDownValue;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Rows at their minimum become visible only if ShowAlways; rows holding a value keep their
        /// current visibility. Afterwards the hidden flag is refreshed, visible rows are packed and
        /// the height is recomputed.
        /// </summary>
        public void HideEmpty()
        {
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.UpDownValue == item.UpDownMin)
                {
                    item.AmVisible = item.ShowAlways;
                }
            }
            AreAnyHidden();
            AdjustVisibleItems();
            AdjustContainerHeight();
        }

        /// <summary>
        /// Unlike AddComboBoxItem, this shows the combo and the link regardless of the ComboBox and
        /// AddRemoveButton settings and of the number of choices.
        /// </summary>
        public void InsertComboBoxItem(int picklistIndex, int comboBoxIndex, object item)
        {
            PicklistItem picklistItem = _picklistItemList[picklistIndex];
            picklistItem.ComboBoxInsertItem(comboBoxIndex, item);
            picklistItem.ComboBoxIsVisible = true;
            picklistItem.AddRemoveIsVisible = true;
        }

        /// <summary>
        /// Inserts a copy of item built by CopyPicklistItem and positions rows from index down. It
        /// then rebuilds Controls so that z-order and total labels follow list order; the copy
        /// carries only the caption and choice texts.
        /// </summary>
        public void InsertPicklistItem(int index, PicklistItem item)
        {
            PicklistItem mydl = new PicklistItem();
            CopyPicklistItem(item, ref mydl);
            _picklistItemList.Insert(index, mydl);
            Controls.Add(mydl);
            MovePicklistRowsDown(index);
            RemoveControls();
            AddControls();
            RedoTotalLabels(false);
            AdjustContainerHeight();
            SetTabOrder();
        }

        /// <summary>
        /// Sets each row from index onward to Top = i * _picklistItemHeight. In two-column mode
        /// only first-column rows are touched; second-column rows are handled by
        /// MoveSecondColumnPicklistRowsDown.
        /// </summary>
        private void MovePicklistRowsDown(int index)
        {
            for (int i = index; i < _picklistItemList.Count; i++)
            {
                PicklistItem item = _picklistItemList[i];
                if (OneColumn || _firstColumnGroups.Contains(item.CheckBoxText))
                {
                    item.Top = i * _picklistItemHeight;
                    _picklistItemList[i] = item;
                }
            }
        }

        /// <summary>
        /// This method brings all Picklist Items in the first column to the 
        /// front so they will be on top of the second column.
        /// </summary>
        public void BringFirstColumnPicklistItemsToFront()
        {
            foreach (PicklistItem item in _picklistItemList)
            if (_firstColumnGroups.Contains(item.CheckBoxText))
                item.BringToFront();
        }

        /// <summary>
        /// Tops are measured from the start of the second column: with 3 first-column rows, list
        /// position 5 lands at (5 - 3) * 25 = 50. When the second column is the longer one, the
        /// total labels follow its rows.
        /// </summary>
        private void MoveSecondColumnPicklistRowsDown(int index)
        {
            for (int i = index; i < _picklistItemList.Count; i++)
            {
                PicklistItem item = _picklistItemList[i];
                item.Top = (i - _firstColumnCount) * _picklistItemHeight;
                if (_secondColumnCount > _firstColumnCount)
                {
                    _lblTotalValue.Top = item.Top + _picklistItemHeight +
                                         VERTICAL_SPACE_BETWEEN_CONTROLS;
                    _lblTotal.Top = _lblTotalValue.Top;
                }
                _picklistItemList[i] = item;
            }
        }

        /// <summary>
        /// A row at Top 50 puts both labels at 50 + 25 + 10 = 85.
        /// </summary>
        private void MoveTotalLabels(Control tempPicklistItem)
        {
            _lblTotalValue.Top = tempPicklistItem.Top + _picklistItemHeight + VERTICAL_SPACE_BETWEEN_CONTROLS;
            _lblTotal.Top = _lblTotalValue.Top;
            SetTotalLabelsVisibilities();
        }

        /// <summary>
        /// Removing and re-adding puts the labels at the end of Controls again after rows were
        /// added. The total is recomputed in between.
        /// </summary>
        private void RedoTotalLabels(bool needToRemove)
        {
            if (needToRemove)
            {
                Controls.Remove(_lblTotal);
                Controls.Remove(_lblTotalValue);
            }

            SetTotalPercent();
            Controls.Add(_lblTotal);
            Controls.Add(_lblTotalValue);
        }

        /// <summary>
        /// Removes every child, total labels included, working from the back so the remaining
        /// indices stay valid.
        /// </summary>
        private void RemoveControls()
        {
            int total = Controls.Count;
            for (int i = total - 1; i >= 0; i--)
            {
                Controls.RemoveAt(i);
            }
        }

        /// <summary>
        /// Removes a child row. It re-enables the group's add link, takes the row out of the list
        /// and Controls, moves later rows up and restripes them, and places the total labels under
        /// the last row. RemovePicklistRowHelper then handles height, total, focus and
        /// redistribution.
        /// </summary>
        private void RemovePicklistRow(int index)
        {
            OnPicklistStartAddingRow();
            PicklistItem focusPicklistItem, tempPicklistItem;
            string tempText;
            int count;
            if (OneColumn)
            {
                tempPicklistItem = _picklistItemList[index];
                tempText = tempPicklistItem.CheckBoxText;
                // Counts the rows of the group found after the removed one.
                count = 0;
                // Only the group's first IsAddItem row is re-enabled, since the group now has room
                // for another child.
                foreach (PicklistItem item in _picklistItemList)
                {
                    if (item.CheckBoxText == tempPicklistItem.CheckBoxText)
                    {
                        if (item.IsAddItem)
                        {
                            item.AddRemoveIsEnabled = true;
                            break;
                        }
                    }
                }
                _picklistItemList.RemoveAt(index);
                Controls.Remove(tempPicklistItem);
                tempPicklistItem = new PicklistItem();
                for (int i = index; i < _picklistItemList.Count; i++)
                {
                    if (i != _picklistItemList.Count)
                    {
                        tempPicklistItem = _picklistItemList[i];
                        tempPicklistItem.Top = i * _picklistItemHeight;
                        _picklistItemList[i] = tempPicklistItem;
                    }
                    else
                        if (i >= 1)
                        {
                            tempPicklistItem = _picklistItemList[i - 1];
                        }
                    // Rows after the removed one are restriped by their new position.
                    tempPicklistItem.BackColor = i % 2 == 0 ? AlternatingBackColor : BackColor;
                    if (tempPicklistItem.CheckBoxText == tempText)
                    {
                        count++;
                    }
                }
                // When no row of the group follows the removed position, the group loses its
                // children status. _removedLastChild then steers the redistribution in
                // RemovePicklistRowHelper.
                if (count <= 0)
                {
                    _groupsWithChildren.Remove(tempText);
                    _removedLastChild = true;
                }
                tempPicklistItem = _picklistItemList[_picklistItemList.Count - 1];
                _lblTotalValue.Top = tempPicklistItem.Top +
                                     _picklistItemHeight + VERTICAL_SPACE_BETWEEN_CONTROLS;
                _lblTotal.Top = _lblTotalValue.Top;
                RemovePicklistRowHelper(out focusPicklistItem, true, index, tempText);

            }
            else
            {
                PicklistItem mydl = _picklistItemList[index];
                tempText = mydl.CheckBoxText;
                count = 0;
                foreach (PicklistItem item in _picklistItemList)
                {
                    if (item.CheckBoxText == mydl.CheckBoxText)
                    {
                        if (item.IsAddItem)
                        {
                            item.AddRemoveIsEnabled = true;
                            break;
                        }
                    }
                }
                _picklistItemList.RemoveAt(index);
                Controls.Remove(mydl);
                tempPicklistItem = new PicklistItem();

                // The removed row's column is decided by comparing its index with the first-column
                // count. First-column rows keep absolute tops; second-column rows are measured
                // from the column start.
                if (index < _firstColumnCount)
                {
                    _firstColumnCount--;
                    int limit = _firstColumnCount;
                    for (int i = index; i < limit; i++)
                    {
                        if (i != limit)
                        {
                            tempPicklistItem = _picklistItemList[i];
                            tempPicklistItem.Top = i * _picklistItemHeight;
                            _picklistItemList[i] = tempPicklistItem;
                        }
                        else
                            if (i >= 1)
                            {
                                tempPicklistItem = _picklistItemList[i - 1];
                            }
                        tempPicklistItem.BackColor = i % 2 == 0 ? AlternatingBackColor : BackColor;
                        if (tempPicklistItem.CheckBoxText == tempText)
                        {
                            count++;
                        }
                    }
                }
                else
                    if (index > _firstColumnCount)
                    {
                        _secondColumnCount--;
                        int limit = _picklistItemList.Count;
                        for (int i = index; i < limit; i++)
                        {
                            if (i != _picklistItemList.Count)
                            {
                                tempPicklistItem = _picklistItemList[i];
                                tempPicklistItem.Top = (i - _firstColumnCount) * _picklistItemHeight;
                                _picklistItemList[i] = tempPicklistItem;
                            }
                            else
                                if (i >= 1)
                                {
                                    tempPicklistItem = _picklistItemList[i - 1];
                                }
                            tempPicklistItem.BackColor = i % 2 == 0 ? AlternatingBackColor : BackColor;
                            if (tempPicklistItem.CheckBoxText == tempText)
                            {
                                count++;
                            }
                        }
                    }
                if (count <= 0)
                {
                    _groupsWithChildren.Remove(tempText);
                    _removedLastChild = true;
                }
                // The total labels go under the last first-column row, or under the list's last
                // row when the second column is longer.
                tempPicklistItem = _picklistItemList[_firstColumnCount - 1];
                if (_secondColumnCount > _firstColumnCount)
                {
                    tempPicklistItem = _picklistItemList[_picklistItemList.Count - 1];
                }
                _lblTotalValue.Top = tempPicklistItem.Top +
                                     _picklistItemHeight + VERTICAL_SPACE_BETWEEN_CONTROLS;
                _lblTotal.Top = _lblTotalValue.Top;
                RemovePicklistRowHelper(out focusPicklistItem, false, index, tempText);
            }
            // The exclusive-key check and the finish event use the row that received focus, not
            // the removed row.
            DisablePicklistItems(focusPicklistItem.Key);
            OnPicklistFinishAddingRow(focusPicklistItem);
            OnPicklistChanged("");
        }

        /// <summary>
        /// Finishes a removal. With more than one row, the height ends below the total labels;
        /// otherwise it is rows times row height. Focus goes to the row that moved into the removed
        /// slot, or to the previous row when the last one was removed.
        /// </summary>
        private void RemovePicklistRowHelper(out PicklistItem focusPicklistItem, bool usePercent, int index, string tempText)
        {
            SetTotalLabelsVisibilities();
            // usePercent is true only from the one-column path, which requires Percent for the
            // label-based height.
            if ((_picklistItemList.Count > 1) && (usePercent ? Percent : true))
            {
                Height = _lblTotal.Top + _lblTotal.Height + VERTICAL_SPACE_BETWEEN_CONTROLS;
            }
            else
            {
                Height = _picklistItemList.Count * _picklistItemHeight;
            }
            SetTotalPercent();
            if (index < _picklistItemList.Count)
            {
                focusPicklistItem = _picklistItemList[index];
            }
            else
            {
                focusPicklistItem = _picklistItemList[index - 1];
            }
            focusPicklistItem.Focus();
            focusPicklistItem.Select();
            // Redistributes over the removed row's group with no sender. _removedLastChild is
            // cleared only after this, because DistributePercentages reads it.
            if (_percent && !_onLoad)
            {
                DistributePercentages(tempText, null);
            }
            _removedLastChild = false;
        }

        /// <summary>
        /// Stripes rows by position, even positions getting AlternatingBackColor. In two columns
        /// each column restarts at its own first row, so list position _firstColumnCount counts as
        /// even.
        /// </summary>
        public void ResetColors()
        {
            if (OneColumn)
            {
                for (int i = 0; i < _picklistItemList.Count; i++)
                {
                    PicklistItem item = _picklistItemList[i];
                    item.BackColor = i % 2 == 0 ? AlternatingBackColor : BackColor;
                }
            }
            else
            {
                for (int i = 0; i < _firstColumnCount; i++)
                {
                    PicklistItem item = _picklistItemList[i];
                    item.BackColor = i % 2 == 0 ? AlternatingBackColor : BackColor;
                }
                for (int i = _firstColumnCount; i < _picklistItemList.Count; i++)
                {
                    PicklistItem item = _picklistItemList[i];
                    item.BackColor = (i - _firstColumnCount) % 2 == 0 ? AlternatingBackColor : BackColor;
                }
            }
        }

        /// <summary>
        /// Stripes only the visible rows, starting with BackColor, so the pattern still alternates
        /// on screen when rows are hidden. Its phase is the opposite of ResetColors.
        /// </summary>
        private void ResetVisibleItemColors()
        {
            bool colorChange = true;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.AmVisible)
                {
                    if (colorChange)
                    {
                        item.BackColor = BackColor;
                        colorChange = false;
                    }
                    else
                    {
                        item.BackColor = AlternatingBackColor;
                        colorChange = true;
                    }
                }
            }
        }

        public void SetCheckBoxText(int picklistIndex, string name)
        {
            _picklistItemList[picklistIndex].CheckBoxText = name;
        }

        public void SetComboBoxIndex(int picklistIndex, int comboBoxIndex)
        {
            _picklistItemList[picklistIndex].ComboBoxSelectedIndex = comboBoxIndex;
        }

        public void SetComboBoxText(int picklistIndex, string text)
        {
            _picklistItemList[picklistIndex].ComboBoxText = text;
        }

        // Used for both first and second columns
        private void SetCommonColumnProperties(PicklistItem picklistItem)
        {
            picklistItem.CheckBoxIsVisible = CheckBox;
            picklistItem.CheckBoxLeft = CheckBoxLeft;
            picklistItem.CheckBoxWidth = CheckBoxWidth;
            picklistItem.UpDownWidth = UpDownWidth;
            picklistItem.ComboBoxIsVisible = ComboBox;
            // A row without choices never shows its combo, whatever the ComboBox flag says.
            if (picklistItem.ComboBoxItemCount == 0)
            {
                picklistItem.ComboBoxIsVisible = false;
            }
            picklistItem.ComboBoxLeft = ComboBoxLeft;
            picklistItem.ComboBoxWidth = ComboBoxWidth;
            picklistItem.UpDownIsVisible = UpDown;
            picklistItem.UpDownLeft = UpDownLeft;
            // Only Default rows take the control-wide spinner range; typed rows keep the range
            // their type gave them.
            if (picklistItem.ItemType == PicklistItemType.Default)
            {
                picklistItem.UpDownMin = UpDownMin;
                picklistItem.UpDownMax = UpDownMax;
                picklistItem.UpDownMaxLength = UpDownMaxLength;
            }
            picklistItem.UpDownUseCommas = UpDownUseCommas;
            // Outside percent mode, the signs are hidden on Default rows and this control's own
            // UpDownIncrement and UpDownDecrement are reset to 1. That also changes the step
            // passed by the short AddPicklistItem overloads.
            if (!Percent)
            {
                if (picklistItem.ItemType == PicklistItemType.Default)
                {
                    picklistItem.PercentSignIsVisible = false;
                    picklistItem.IsPercent = false;
                    picklistItem.SquareFootageIsVisible = false;
                    picklistItem.IsSquareFootage = false;
                }
                UpDownIncrement = COUNT_INCREMENT_VALUE;
                UpDownDecrement = COUNT_DECREMENT_VALUE;
            }
            if (picklistItem.ItemType == PicklistItemType.Default)
            {
                picklistItem.UpDownDecrement = UpDownDecrement;
            }
            // Both signs share the slot to the right of the spinner, at UpDownLeft + UpDownWidth +
            // 1.
            picklistItem.PercentSignLeft = UpDownLeft + UpDownWidth + SPACE_BETWEEN_SPIN_AND_PERCENT;
            picklistItem.SquareFootageLeft = UpDownLeft + UpDownWidth + SPACE_BETWEEN_SPIN_AND_PERCENT;
            picklistItem.AddRemoveIsVisible = AddRemoveButton;
            picklistItem.AddRemoveLeft = AddRemoveLeft;
            picklistItem.PanelHeight = _picklistItemHeight;
            picklistItem.ControlHeight = _picklistItemHeight;
            picklistItem.BackColor = BackColor;
        }

        /// <summary>
        /// Centres each element vertically in the row. A 21-pixel combo in a 25-pixel row gets Top
        /// (25 - 21) / 2 = 2, and integer division rounds odd gaps down.
        /// </summary>
        private void SetControlTops(PicklistItem picklistItem)
        {
            picklistItem.CheckBoxTop = (_picklistItemHeight - picklistItem.CheckBoxHeight) / 2;
            picklistItem.ComboBoxTop = (_picklistItemHeight - picklistItem.ComboBoxHeight) / 2;
            picklistItem.UpDownTop = (_picklistItemHeight - picklistItem.UpDownHeight) / 2;
            picklistItem.PercentSignTop = (_picklistItemHeight - picklistItem.PercentSignHeight) / 2;
            picklistItem.SquareFootageTop = (_picklistItemHeight - picklistItem.SquareFootageHeight) / 2;
            picklistItem.AddRemoveTop = (_picklistItemHeight - picklistItem.AddRemoveHeight) / 2;
        }


        /// <summary>
        /// The icon sits on the total label when percent mode has several rows, otherwise on the
        /// whole control, and the other anchor is cleared. With error set, the rules are tried in
        /// order. AllowZero false checks for a zero sum; otherwise the AllowPast100 and
        /// AllowUnder100 pair decides whether the total must equal, reach or stay within 100. When
        /// both are true, no branch applies.
        /// </summary>
        public void SetError(bool error)
        {
            Control control;
            if (Percent && _picklistItemList.Count > 1)
            {
                control = _lblTotal;
                _ep.SetError(this, "");
                _ep.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
            }
            else
            {
                _ep.SetError(_lblTotal, "");
                control = this;
                _ep.SetIconAlignment(control, ErrorIconAlignment.MiddleLeft);
            }
            if (error)
            {
                //Check all allows...
                if (!AllowZero)
                {
                    // This sum covers every row, including Count and SquareFootage rows, unlike
                    // the percentage total.
                    int sum = 0;
                    for (int i = 0; i < _picklistItemList.Count; i++)
                    {
                        sum += GetUpDownValue(i);
                    }
                    if (sum == 0)
                    {
                        _ep.SetError(control, RS.TOTAL_EQUALS_ZERO);
                    }
                    else
                    {
                        _ep.SetError(control, "");
                    }
                }
                else
                    if (!AllowPast100 && !AllowUnder100)
                    {
                        // GetTotalPercent returns the value from the last SetTotalPercent call, so
                        // that call must have run on the current values. The target is the fixed
                        // 100, not UpDownMax.
                        if (GetTotalPercent() != DEFAULT_UP_DOWN_MAX)
                        {
                            _ep.SetError(control, RS.TOTAL_DOES_NOT_EQUAL_100PERCENT);
                        }
                        else
                        {
                            _ep.SetError(control, "");
                        }
                    }
                    else
                        if (AllowPast100 && !AllowUnder100)
                        {
                            int total = GetTotalPercent();
                            if (total < DEFAULT_UP_DOWN_MAX)
                            {
                                _ep.SetError(control, RS.TOTAL_IS_LESS_THAN_100PERCENT);
                            }
                            else
                                if (total >= DEFAULT_UP_DOWN_MAX)
                                {
                                    _ep.SetError(control, "");
                                }
                        }
                        else
                            if (!AllowPast100 && AllowUnder100)
                            {
                                int total = GetTotalPercent();
                                if (total > DEFAULT_UP_DOWN_MAX)
                                {
                                    _ep.SetError(control, RS.TOTAL_IS_GREATER_THAN_100PERCENT);
                                }
                                else
                                    if (total <= DEFAULT_UP_DOWN_MAX)
                                    {
                                        _ep.SetError(control, "");
                                    }
                            }
            }
            else
            {
                _ep.SetError(control, "");
            }
        }

        /// <summary>
        /// Index -1 means the next free slot, which SetProperties derives from Controls.Count.
        /// </summary>
        private void SetProperties(PicklistItem picklistItem)
        {
            SetProperties(picklistItem, -1);
        }

        /// <summary>
        /// Lays out one row in one-column mode and moves the total labels below it, so when many
        /// rows are re-laid the last call decides where the labels end. In percent mode with
        /// several rows, the height ends below the labels: a row at Top 50 puts them at 85 and the
        /// height at 85 + 16 + 10 = 111. The control's width comes from this row's rightmost
        /// element.
        /// </summary>
        private void SetProperties(PicklistItem picklistItem, int index)
        {
            SetCommonColumnProperties(picklistItem);
            if (index < 0)
            {
                picklistItem.Top = (Controls.Count - NON_DELETED_CONTROLS)*_picklistItemHeight;
            }
            else
            {
                picklistItem.Top = index*_picklistItemHeight;
            }
            _lblTotalValue.Left = picklistItem.UpDownLeft;
            _lblTotal.Left = _lblTotalValue.Left - _lblTotal.Width - SPACE_BETWEEN_TOTAL_LABELS;
            _lblTotalValue.Top = picklistItem.Top + _picklistItemHeight + VERTICAL_SPACE_BETWEEN_CONTROLS;
            _lblTotal.Top = _lblTotalValue.Top;
            SetTotalLabelsVisibilities();
            SetControlTops(picklistItem);
            if (Percent && (_picklistItemList.Count > 1))
                Height = _lblTotal.Top + _lblTotal.Height + VERTICAL_SPACE_BETWEEN_CONTROLS;
            else
                Height = _picklistItemList.Count*_picklistItemHeight;
            ResetColors();
            AdjustPanelWidth(picklistItem);
            if (picklistItem.AddRemoveIsVisible)
            {
                Width = picklistItem.AddRemoveLeft + picklistItem.AddRemoveWidth + SPACE_BETWEEN_CONTROLS;
            }
            else
                if (picklistItem.PercentSignIsVisible)
            {
                Width = picklistItem.PercentSignLeft + picklistItem.PercentSignWidth + SPACE_BETWEEN_CONTROLS;
            }
                else
                    if (picklistItem.SquareFootageIsVisible)
                    {
                        Width = picklistItem.SquareFootageLeft + picklistItem.SquareFootageWidth + SPACE_BETWEEN_CONTROLS;
                    }
                    else
                        if (!picklistItem.PercentSignIsVisible && !picklistItem.SquareFootageIsVisible)
                        {
                            Width = picklistItem.UpDownLeft + picklistItem.UpDownWidth + SPACE_BETWEEN_CONTROLS;
                        }
            // The link is hidden for rows without choices only after the width above has been
            // computed with it.
            if (picklistItem.ComboBoxItemCount == 0)
            {
                picklistItem.AddRemoveIsVisible = false;
            }
        }

        /// <summary>
        /// Lays out a first-column row at position count in two-column mode. The total labels
        /// follow it horizontally only in one-column mode, and the row's own Width is set, not the
        /// control's.
        /// </summary>
        private void SetPropertiesFirstColumn(PicklistItem picklistItem, int count)
        {
            SetCommonColumnProperties(picklistItem);
            picklistItem.Top = count*_picklistItemHeight;
            if (OneColumn)
            {
                _lblTotalValue.Left = picklistItem.UpDownLeft;
                _lblTotal.Left = _lblTotalValue.Left - _lblTotal.Width - SPACE_BETWEEN_TOTAL_LABELS;
            }
            _lblTotalValue.Top = picklistItem.Top + _picklistItemHeight + VERTICAL_SPACE_BETWEEN_CONTROLS;
            _lblTotal.Top = _lblTotalValue.Top;
            SetControlTops(picklistItem);
            if (picklistItem.AddRemoveIsVisible) // not visible for add
            {
                picklistItem.Width = AddRemoveLeft + picklistItem.AddRemoveWidth + SPACE_BETWEEN_CONTROLS;
            }
            else
                if (picklistItem.PercentSignIsVisible)
            {
                picklistItem.Width = picklistItem.PercentSignLeft + picklistItem.PercentSignWidth + SPACE_BETWEEN_CONTROLS;
            }
                else
                    if (picklistItem.SquareFootageIsVisible)
                    {
                        picklistItem.Width = picklistItem.SquareFootageLeft + picklistItem.SquareFootageWidth + SPACE_BETWEEN_CONTROLS;
                    }
                    else
                        if (!picklistItem.PercentSignIsVisible && !picklistItem.SquareFootageIsVisible)
                        {
                            picklistItem.Width = picklistItem.UpDownLeft + picklistItem.UpDownWidth + SPACE_BETWEEN_CONTROLS;
                        }
            // The row's panel starts one gap to the left of its check box.
            picklistItem.PanelLeft = picklistItem.CheckBoxLeft - SPACE_BETWEEN_CONTROLS;
            if (picklistItem.ComboBoxItemCount == 0)
            {
                if (picklistItem.AddRemoveIsVisible) // not visible for add
                {
                    picklistItem.Width = AddRemoveLeft + picklistItem.AddRemoveWidth + SPACE_BETWEEN_CONTROLS;
                }
                else
                    if (picklistItem.PercentSignIsVisible)
                {
                    picklistItem.Width = picklistItem.PercentSignLeft + picklistItem.PercentSignWidth +
                                         SPACE_BETWEEN_CONTROLS;
                }
                    else
                        if (picklistItem.SquareFootageIsVisible)
                        {
                            picklistItem.Width = picklistItem.SquareFootageLeft + picklistItem.SquareFootageWidth +
                                                 SPACE_BETWEEN_CONTROLS;
                        }
                        else
                            if (!picklistItem.PercentSignIsVisible && !picklistItem.SquareFootageIsVisible)
                            {
                                picklistItem.Width = picklistItem.UpDownLeft + picklistItem.UpDownWidth +
                                                     SPACE_BETWEEN_CONTROLS;
                            }
                picklistItem.AddRemoveIsVisible = false;
            }
        }

        /// <summary>
        /// Re-lays every row: the first _firstColumnCount list entries go to the first column by
        /// position, the rest to the second. Without total labels, the height is the rounded-up
        /// half of the rows: 5 rows give (2 + 1) * 25 = 75.
        /// </summary>
        public void SetPropertiesForTwoColumns(bool adjust)
        {
            int count = _picklistItemList.Count;
            int limit = _firstColumnCount;
            for (int i = 0; i < limit; i++)
            {
                SetPropertiesFirstColumn(_picklistItemList[i], i);
            }
            for (int i = limit; i < count; i++)
            {
                SetPropertiesSecondColumn(_picklistItemList[i], i - limit, i);
            }
            SetTotalLabelsVisibilities();
            ResetColors();
            if (Percent && _picklistItemList.Count > 1)
            {
                Height = _lblTotal.Top + _lblTotal.Height + VERTICAL_SPACE_BETWEEN_CONTROLS;
            }
            else
            {
                Height = (_picklistItemList.Count / NUMBER_OF_COLUMNS + _picklistItemList.Count % NUMBER_OF_COLUMNS) * _picklistItemHeight;
            }
        }

        /// <summary>
        /// Places a second-column row beside the first-column row at the same position. When the
        /// second column is longer, it uses row firstColumnMatch % _firstColumnCount instead:
        /// position 4 with 3 first-column rows pairs with row 1. With _firstColumnCount at 0 that
        /// modulo divides by zero, so the first column must hold a row.
        /// </summary>
        private void SetPropertiesSecondColumn(PicklistItem picklistItem, int firstColumnMatch, int index)
        {
            //Used to check if there is an odd number of items to see if total label needs to be moved
            PicklistItem lastItem = _picklistItemList[_picklistItemList.Count - 1];
            //Be sure to use matching item if this item is an Add
            int testColumnMatch = firstColumnMatch;
            if (firstColumnMatch >= _firstColumnCount)
            {
                testColumnMatch = firstColumnMatch % _firstColumnCount;
            }
            PicklistItem matchingItem = _picklistItemList[testColumnMatch];

            //Picklist Item related properties
            picklistItem.AddRemoveIsVisible = AddRemoveButton;
            int currentLeft;
            // The column starts 20 pixels to the right of the matching row's rightmost element
            // (link, square-footage label or percent sign), unless UseSecondColumnProperties fixes
            // it at SecondColumnLeft.
            if (picklistItem.AddRemoveIsVisible)
            {
                currentLeft =
                    matchingItem.AddRemoveLeft + matchingItem.AddRemoveWidth + SPACE_BETWEEN_COLUMNS;
            }
            else
                if (picklistItem.IsSquareFootage)
            {
                currentLeft =
                    matchingItem.SquareFootageLeft + matchingItem.SquareFootageWidth + SPACE_BETWEEN_COLUMNS;
            }
                else
                {
                    currentLeft = matchingItem.PercentSignLeft + matchingItem.PercentSignWidth + SPACE_BETWEEN_COLUMNS;
                }
            if (UseSecondColumnProperties)
            {
                currentLeft = SecondColumnLeft;
            }
            picklistItem.CheckBoxIsVisible = CheckBox;
            picklistItem.CheckBoxLeft = currentLeft;
            picklistItem.CheckBoxWidth = UseSecondColumnProperties ? CheckBoxSecondColumnWidth : CheckBoxWidth;
            picklistItem.ComboBoxIsVisible = ComboBox;
            if (picklistItem.ComboBoxItemCount == 0)
            {
                picklistItem.ComboBoxIsVisible = false;
            }
            if (UseSecondColumnProperties)
            {
                picklistItem.ComboBoxLeft = currentLeft + ComboBoxSecondColumnLeft;
            }
            else
            {
                // Without second-column properties, the control-wide lefts are added to
                // currentLeft as offsets.
                picklistItem.ComboBoxLeft = currentLeft + ComboBoxLeft;
            }
            picklistItem.ComboBoxWidth = UseSecondColumnProperties ? ComboBoxSecondColumnWidth : ComboBoxWidth;
            picklistItem.UpDownIsVisible = UpDown;
            if (UseSecondColumnProperties)
            {
                picklistItem.UpDownLeft = currentLeft + UpDownSecondColumnLeft;
            }
            else
            {
                picklistItem.UpDownLeft = currentLeft + UpDownLeft;
            }
            if (picklistItem.ItemType == PicklistItemType.Default)
            {
                picklistItem.UpDownMin = UpDownMin;
                picklistItem.UpDownMax = UpDownMax;
                picklistItem.UpDownMaxLength = UpDownMaxLength;
            }
            picklistItem.UpDownUseCommas = UpDownUseCommas;
            if (!Percent)
            {
                if (picklistItem.ItemType == PicklistItemType.Default)
                {
                    picklistItem.PercentSignIsVisible = false;
                    picklistItem.IsPercent = false;
                    picklistItem.SquareFootageIsVisible = false;
                    picklistItem.IsSquareFootage = false;
                }
                UpDownIncrement = COUNT_INCREMENT_VALUE;
                UpDownDecrement = COUNT_DECREMENT_VALUE;
            }
            if (picklistItem.ItemType == PicklistItemType.Default)
            {
                picklistItem.UpDownDecrement = UpDownDecrement;
            }
            if (UseSecondColumnProperties)
            {
                picklistItem.PercentSignLeft = currentLeft + PercentSignSecondColumnLeft;
            }
            else
            {
                picklistItem.PercentSignLeft = currentLeft + matchingItem.PercentSignLeft;
            }
            if (UseSecondColumnProperties)
            {
                if (picklistItem.IsSquareFootage)
                {
                    picklistItem.SquareFootageLeft = currentLeft + SquareFootageSecondColumnLeft;
                }
                else
                {
                    picklistItem.PercentSignLeft = currentLeft + PercentSignSecondColumnLeft;
                }
            }
            else if (picklistItem.IsSquareFootage)
            {
                picklistItem.SquareFootageLeft = currentLeft + matchingItem.SquareFootageLeft;
            }
            else
            {
                picklistItem.PercentSignLeft = currentLeft + matchingItem.PercentSignLeft;
            }
            if (UseSecondColumnProperties)
            {
                picklistItem.AddRemoveLeft = currentLeft + AddRemoveSecondColumnLeft;
            }
            else
            {
                picklistItem.AddRemoveLeft = currentLeft + matchingItem.AddRemoveLeft;
            }
            picklistItem.PanelHeight = _picklistItemHeight;
            picklistItem.ControlHeight = _picklistItemHeight;
            picklistItem.Top = (index - _firstColumnCount)*_picklistItemHeight;
            matchingItem.PanelLeft = matchingItem.CheckBoxLeft - SPACE_BETWEEN_CONTROLS;
            picklistItem.PanelLeft = currentLeft - SPACE_BETWEEN_CONTROLS;

            // Position total labels
            _lblTotalValue.Left = picklistItem.UpDownLeft;
            _lblTotal.Left = _lblTotalValue.Left - _lblTotal.Width - SPACE_BETWEEN_TOTAL_LABELS;
            // The labels move down only when the second column is longer; otherwise the first
            // column's placement stands.
            if (_firstColumnCount < _secondColumnCount)
            {
                _lblTotalValue.Top = lastItem.Top + _picklistItemHeight + VERTICAL_SPACE_BETWEEN_CONTROLS;
                _lblTotal.Top = _lblTotalValue.Top;
            }

            SetControlTops(picklistItem);

            // The whole control's Width is set from this row and then copied onto the row itself;
            // UseSecondColumnProperties adds one column gap.
            if (picklistItem.AddRemoveIsVisible) // not visible for add
            {
                Width = picklistItem.AddRemoveLeft + picklistItem.AddRemoveWidth + SPACE_BETWEEN_CONTROLS;
            }
            else
                if (picklistItem.PercentSignIsVisible)
            {
                Width = picklistItem.PercentSignLeft + picklistItem.PercentSignWidth + SPACE_BETWEEN_CONTROLS;
            }
                else
                    if (picklistItem.SquareFootageIsVisible)
                    {
                        Width = picklistItem.SquareFootageLeft + picklistItem.SquareFootageWidth + SPACE_BETWEEN_CONTROLS;
                    }
                    else
                        if (!picklistItem.PercentSignIsVisible && !picklistItem.SquareFootageIsVisible)
                        {
                            Width = picklistItem.UpDownLeft + picklistItem.UpDownWidth + SPACE_BETWEEN_CONTROLS;
                        }
            if (UseSecondColumnProperties)
            {
                Width += SPACE_BETWEEN_COLUMNS;
            }

            picklistItem.Width = Width;
            if (picklistItem.ComboBoxItemCount == 0)
            {
                if (picklistItem.AddRemoveIsVisible) // not visible for add
                {
                    Width = picklistItem.AddRemoveLeft + picklistItem.AddRemoveWidth + SPACE_BETWEEN_CONTROLS;
                }
                else
                    if (picklistItem.PercentSignIsVisible)
                {
                    Width = picklistItem.PercentSignLeft + picklistItem.PercentSignWidth + SPACE_BETWEEN_CONTROLS;
                }
                    else
                        if (picklistItem.SquareFootageIsVisible)
                        {
                            Width = picklistItem.SquareFootageLeft + picklistItem.SquareFootageWidth + SPACE_BETWEEN_CONTROLS;
                        }
                        else
                            if (!picklistItem.PercentSignIsVisible && !picklistItem.SquareFootageIsVisible)
                            {
                                Width = picklistItem.UpDownLeft + picklistItem.UpDownWidth + SPACE_BETWEEN_CONTROLS;
                            }
                picklistItem.AddRemoveIsVisible = false;
            }
        }

        public void SetShowAlways(int picklistIndex, bool showAlways)
        {
            PicklistItem picklistItem = _picklistItemList[picklistIndex];
            picklistItem.ShowAlways = showAlways;
        }

        /// <summary>
        /// Tab order follows list position, so a child inserted after its parent is tabbed to next.
        /// </summary>
        private void SetTabOrder()
        {
            for (int i = 0; i < _picklistItemList.Count; i++)
            {
                _picklistItemList[i].TabIndex = i;
            }
        }

        /// <summary>
        /// Does nothing outside percent mode or while SuspendTotalLabelsVisibilites is set. The
        /// labels show only with more than one row; with one row or none they are hidden and the
        /// height shrinks to the rows.
        /// </summary>
        private void SetTotalLabelsVisibilities()
        {
            if (!SuspendTotalLabelsVisibilites && Percent)
            {
                if (_picklistItemList.Count > 1)
                {
                    _lblTotal.Visible = true;
                    _lblTotalValue.Visible = true;
                    if (ShowErrorIcons && Enabled)
                    {
                        SetError(true);
                    }
                }
                else
                {
                    _lblTotal.Visible = false;
                    _lblTotalValue.Visible = false;
                    SetError(ShowErrorIcons && Enabled);
                    Height = _picklistItemList.Count * _picklistItemHeight;                    
                }
            }
        }

        /// <summary>
        /// Sums the Default- and Percent-style values only, stores the result in TotalValue and
        /// shows it divided by 100 with the p0 format. A total of 85 appears as 85 percent in the
        /// current culture's style.
        /// </summary>
        public void SetTotalPercent()
        {
            int total = 0;
            foreach (PicklistItem item in _picklistItemList)
            {
                if (item.ItemType != PicklistItemType.Count &&
                    item.ItemType != PicklistItemType.SquareFootage)
                {
                    total += item.UpDownValue;
                }
            }
            // TotalValue is stored before SetError runs, since SetError reads it through
            // GetTotalPercent.
            TotalValue = total;

            // Set the TotalValue text
            _lblTotalValue.Text = ((double)TotalValue/100).ToString("p0");

            // A mismatch shows an error only when icons are on and the control is enabled. A
            // matching total, or Percent being off, always clears it.
            if (Percent && total != DEFAULT_UP_DOWN_MAX)
            {
                if (ShowErrorIcons && Enabled)
                {
                    SetError(true);
                }
            }
            else
            {
                SetError(false);
            }
        }

        /// <summary>
        /// Finds the first row that offers a choice with this key. A positive value selects that
        /// choice and checks the row; zero or less only unchecks it. Only that first match changes,
        /// and rows without choices are never matched.
        /// </summary>
        public void SetPicklistItemValueByKey(string key, int val)
        {
            foreach (PicklistItem item in _picklistItemList)
            {
                for (int i = 0; i < item.ComboBoxItemCount; i++)
                {
                    if (item.GetComboBoxKey(i).ToString() == key)
                    {
                        item.UpDownValue = val;
                        if (val > 0)
                        {
                            item.ComboBoxSelectedIndex = i;
                            item.CheckBoxChecked = true;
                        }
                        else
                        {
                            item.CheckBoxChecked = false;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A non-minimum value marks the row edited before writing it, so distribution treats it as
        /// fixed. A minimum value clears the flag and unchecks the row.
        /// </summary>
        public void SetUpDownValue(int picklistIndex, int upDownValue)
        {
            PicklistItem picklistItem = _picklistItemList[picklistIndex];
            if (upDownValue != picklistItem.UpDownMin)
            {
                picklistItem.SetSpinBoxHasBeenEdited(true);
                picklistItem.UpDownValue = upDownValue;
                picklistItem.CheckBoxChecked = true;
            }
            else
            {
                picklistItem.SetSpinBoxHasBeenEdited(false);
                picklistItem.UpDownValue = upDownValue;
                picklistItem.CheckBoxChecked = false;
            }
        }

        /// <summary>
        /// Runs one pass past the end. Rows from index get Top = i * height, and the extra pass
        /// takes the last row so the total labels finish beneath it. Each pass also resets the
        /// height, and the last pass wins. On an empty list the placeholder created above is used.
        /// </summary>
        private void ShiftUpOtherControls(int index)
        {
            PicklistItem tempPicklistItem = new PicklistItem();
            for (int i = index; i <= _picklistItemList.Count; i++)
            {
                if (i != _picklistItemList.Count)
                {
                    tempPicklistItem = _picklistItemList[i];
                    tempPicklistItem.Top = i * _picklistItemHeight;
                    _picklistItemList[i] = tempPicklistItem;
                }
                else
                    if (i >= 1)
                    {
                        tempPicklistItem = _picklistItemList[i - 1];
                    }
                MoveTotalLabels(tempPicklistItem);
                if (_picklistItemList.Count > 1)
                {
                    Height = _lblTotal.Top + _lblTotal.Height + VERTICAL_SPACE_BETWEEN_CONTROLS;
                }
                else
                {
                    Height = _picklistItemList.Count*_picklistItemHeight;
                }
            }
        }

        /// <summary>
        /// Makes every row visible, then refreshes the hidden flag, repacks the rows and recomputes
        /// the height.
        /// </summary>
        public void ShowAll()
        {
            foreach (PicklistItem item in _picklistItemList)
            {
                item.AmVisible = true;
            }
            AreAnyHidden();
            AdjustVisibleItems();
            AdjustContainerHeight();
        }

        /// <summary>
        /// Only the placeholder check box is recoloured; rows get their colours in ResetColors.
        /// </summary>
        private void UpdateBackColors(Color c)
        {
            _ckbDummy.BackColor = c;
        }

        /// <summary>
        /// Re-lays every row in one-column style at its list position, leaving the total labels
        /// under the last row.
        /// </summary>
        private void UpdateItemsLayout()
        {
            for (int i = 0; i < _picklistItemList.Count; i++)
            {
                SetProperties(_picklistItemList[i], i);
            }
        }
        #endregion

    }
}
