/*
 * A Windows Forms row control that collects counts of small, medium, large and extra-large rooms
 * through four spinners, plus a quality choice from a drop-down, with a Detail link beside them.
 * Spinner changes and user quality changes both funnel into one RoomSelectorItemChanged event, and
 * the Detail link raises DetailClicked. The host must call InitQualityComboBox before setting
 * AllowMixedQuality, because the rebuild reads RoomQualityNames. While the list is rebuilt, a
 * guard flag keeps its selection changes from being reported. LabelsVisible moves every control
 * between two fixed rows and sets the control's height to match.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.XVRes;

namespace XV.UI.Residential
{
    public class RoomSelectorItem : UserControl
    {
        private bool _allowMixedQuality = false;
        /// <summary>
        /// True only while UpdateQualityComboBox refills the drop-down, so QualityChanged ignores
        /// the clears and selections that the refill causes.
        /// </summary>
        private bool _updatingQualityComboBox = false;
        private string _roomTypeText;
        private string _smallText;
        private string _mediumText;
        private string _largeText;
        private string _extraLargeText;
        private string _qualityText;
        private bool _allowQuality = true;
        private string _defaultQuality = "";
        private bool _labelsVisible;
        private string _key;
        /// <summary>
        /// Kept in step by EnableDisableDetailButton on every spinner change: true when the four
        /// counts sum to zero.
        /// </summary>
        private bool _roomCountEqualsZero;
        private int _greatestWidth = 0;
        /// <summary>
        /// Top edge of the control row when headers are hidden; LABELS_VISIBLE_TOP leaves room for
        /// the header labels above the row.
        /// </summary>
        private const int LABELS_HIDDEN_TOP = 2;
        private const int LABELS_VISIBLE_TOP = 40;
        private const int LABEL_SPINNER_HEIGHT_DIFFERENCE = 2;
        private const int LABEL_SPINNER_BUTTON_HEIGHT_DIFFERENCE = 2;
        /// <summary>
        /// Overall control heights applied by AdjustUpDownControls for the hidden and visible
        /// header layouts.
        /// </summary>
        private const int HEIGHT_WITH_LABELS_HIDDEN = 27;
        private const int HEIGHT_WITH_LABELS_VISIBLE = 68;
        private const int SCROLL_BAR_ADJUST = 20;

        public ComboBox _cmbQuality;
        protected Label _lblMedium;
        protected Label _lblLarge;
        protected Label _lblExtraLarge;
        protected Label _lblQuality;
        protected Label _lblRoomType;
        protected Label _lblSmall;
        private LinkLabel _lblDetail;
        protected AsymSpinner2 _upDownSmall;
        private AsymSpinner2 _upDownMedium;
        private AsymSpinner2 _upDownLarge;
        private AsymSpinner2 _upDownExtraLarge;
        private Container components = null;

        public event DetailClickedEventHandler DetailClicked;
        public event RoomSelectorItemChangedEventHandler RoomSelectorItemChanged;

        [NotNull]
        public string[] RoomQualityNames { get; private set; }

        #region Constructor

        /// <summary>
        /// The child controls must exist before the handlers below can be attached, so
        /// InitializeComponent runs first. SetProperties runs last: setting LabelsVisible to true
        /// moves the row from the designer's top of 41 to 40 and the height to 68.
        /// </summary>
        public RoomSelectorItem()
        {
            // These three styles together make the control paint through an off-screen buffer in
            // the paint message only.
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            LanguageReplacer.Replace(this);

            _upDownSmall.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(RoomCountChanged);
            _upDownMedium.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(RoomCountChanged);
            _upDownLarge.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(RoomCountChanged);
            _upDownExtraLarge.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(RoomCountChanged);
            _cmbQuality.SelectedIndexChanged += new EventHandler(QualityChanged);

            // Each child's focus is forwarded as this control's own GotFocus, so a container sees
            // one focus event whichever spinner, combo or link was entered.
            _upDownSmall.GotFocus += new EventHandler(this.MyUpDownSmallGotFocus);
            _upDownMedium.GotFocus += new EventHandler(this.MyUpDownMediumGotFocus);
            _upDownLarge.GotFocus += new EventHandler(this.MyUpDownLargeGotFocus);
            _upDownExtraLarge.GotFocus += new EventHandler(this.MyUpDownExtraLargeGotFocus);
            _cmbQuality.GotFocus += new EventHandler(this.MyComboQualityGotFocus);
            _lblDetail.GotFocus += new EventHandler(this.MyLabelDetailGotFocus);
            SetProperties();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// If AllowQuality is set to false, the quality controls are hidden and not usable.
        /// </summary>
        public bool AllowQuality
        {
            set
            {
                _allowQuality = value;
                // Only the false case changes anything; passing true leaves the controls as they
                // are.
                ChangeForAllowQuality(value);
            }
            get { return _allowQuality; }
        }

        /// <summary>
        /// Text written into the quality drop-down when all room counts fall to zero.
        /// </summary>
        public string DefaultQuality
        {
            set { _defaultQuality = value; }
            get { return _defaultQuality; }
        }

        public bool AllowMixedQuality
        {
            set
            {
                _allowMixedQuality = value;
                // Rebuilds the list at once; this throws if InitQualityComboBox has not yet set
                // RoomQualityNames.
                UpdateQualityComboBox();
            }
            get { return _allowMixedQuality; }
        }

        public string TextRoomType
        {
            set
            {
                _roomTypeText = value;
                _lblRoomType.Text = _roomTypeText + ":";
            }
            get { return _roomTypeText; }
        }

        public string Key
        {
            set { _key = value; }
            get { return _key; }
        }

        /// <summary>
        /// Sets and Gets the text in the Small Room Type UpDown Numeric's Label.
        /// </summary>
        public string TextSmall
        {
            set
            {
                _smallText = value;
                _lblSmall.Text = _smallText;
            }
            get { return _smallText; }
        }

        /// <summary>
        /// Sets and Gets the text in the Medium Room Type UpDown Numeric's Label.
        /// </summary>
        public string TextMedium
        {
            set
            {
                _mediumText = value;
                _lblMedium.Text = _mediumText;
            }
            get { return _mediumText; }
        }

        /// <summary>
        /// Sets and Gets the text in the Large Room Type UpDown Numeric's Label.
        /// </summary>
        public string TextLarge
        {
            set
            {
                _largeText = value;
                _lblLarge.Text = _largeText;
            }
            get { return _largeText; }
        }

        /// <summary>
        /// Sets and Gets the text in the Extra Large Room Type UpDown Numeric's Label.
        /// </summary>
        public string TextExtraLarge
        {
            set
            {
                _extraLargeText = value;
                _lblExtraLarge.Text = _extraLargeText;
            }
            get { return _extraLargeText; }
        }

        /// <summary>
        /// Sets and Gets the text in the Quality Combo Box.
        /// </summary>
        public string TextQuality
        {
            set
            {
                _qualityText = value;
                _cmbQuality.Text = _qualityText;
            }
            get { return _qualityText; }
        }

        /// <summary>
        /// Sets and Gets the number of Small Rooms selected by the user.
        /// </summary>
        [Browsable(false)]
        public int SmallValue
        {
            set { _upDownSmall.Value = value; }
            get { return _upDownSmall.Value; }
        }

        /// <summary>
        /// Sets and Gets the number of Medium Rooms selected by the user.
        /// </summary>
        [Browsable(false)]
        public int MediumValue
        {
            set { _upDownMedium.Value = value; }
            get { return _upDownMedium.Value; }
        }

        /// <summary>
        /// Sets and Gets the number of Large Rooms selected by the user.
        /// </summary>
        [Browsable(false)]
        public int LargeValue
        {
            set { _upDownLarge.Value = value; }
            get { return _upDownLarge.Value; }
        }

        /// <summary>
        /// Sets and Gets the number of Extra Large Rooms selected by the user.
        /// </summary>
        [Browsable(false)]
        public int ExtraLargeValue
        {
            set { _upDownExtraLarge.Value = value; }
            get { return _upDownExtraLarge.Value; }
        }

        /// <summary>
        /// Sets whether the headers of the columns (Small, Medium, etc.) are visible and adjusts all controls if necessary.
        /// </summary>
        public bool LabelsVisible
        {
            set
            {
                _labelsVisible = value;
                _lblSmall.Visible = _labelsVisible;
                _lblMedium.Visible = _labelsVisible;
                _lblLarge.Visible = _labelsVisible;
                _lblExtraLarge.Visible = _labelsVisible;

                // The quality header is left untouched when quality is disallowed, so showing
                // labels cannot bring back a label that ChangeForAllowQuality hid.
                if (AllowQuality)
                {
                    _lblQuality.Visible = _labelsVisible;
                }

                AdjustUpDownControls();
            }
            get { return _labelsVisible; }
        }

        public bool RoomCountEqualsZero
        {
            set { _roomCountEqualsZero = value; }
            get { return _roomCountEqualsZero; }
        }

        private void ChangeForAllowQuality(bool allowQuality)
        {
            if (!allowQuality)
            {
                _lblQuality.Visible = false;
                _cmbQuality.Visible = false;
                // The Detail link takes over the hidden drop-down's horizontal slot so no gap is
                // left in the row.
                _lblDetail.Left = _cmbQuality.Left;
            }
        }

        /// <summary>
        /// The Detail link is not part of this; its enabled state follows the room count alone.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _cmbQuality.Enabled = enabled;
            _upDownExtraLarge.Enabled = enabled;
            _upDownLarge.Enabled = enabled;
            _upDownMedium.Enabled = enabled;
            _upDownSmall.Enabled = enabled;
        }

        public void SetSpinnerMax(int maxValue)
        {
            _upDownSmall.MaxValue = maxValue;
            _upDownMedium.MaxValue = maxValue;
            _upDownLarge.MaxValue = maxValue;
            _upDownExtraLarge.MaxValue = maxValue;
        }

        private void SetProperties()
        {
            TextSmall = XVRS.SMALL;
            TextMedium = XVRS.MEDIUM;
            TextLarge = XVRS.LARGE;
            TextExtraLarge = XVRS.EXTRA_LARGE;
            LabelsVisible = true;
            _lblDetail.Enabled = false;
        }

        /// <summary>
        /// checked makes an int overflow of the four counts throw OverflowException instead of
        /// wrapping to a negative total.
        /// </summary>
        public int GetTotalRoomCount()
        {
            int totalCount = 0;
            totalCount = checked(SmallValue + MediumValue + LargeValue + ExtraLargeValue);
            return totalCount;
        }

        private void AdjustUpDownControls()
        {
            // Visible: spinners and combo at 40, room-type and Detail labels at 42, height 68.
            // Hidden: 2, 4 and 27. The labels are offset by 2 so their text lines up with the
            // spinner contents.
            if (LabelsVisible)
            {
                _upDownSmall.Top = LABELS_VISIBLE_TOP;
                _upDownMedium.Top = LABELS_VISIBLE_TOP;
                _upDownLarge.Top = LABELS_VISIBLE_TOP;
                _upDownExtraLarge.Top = LABELS_VISIBLE_TOP;
                _cmbQuality.Top = LABELS_VISIBLE_TOP;
                _lblDetail.Top = LABELS_VISIBLE_TOP + LABEL_SPINNER_BUTTON_HEIGHT_DIFFERENCE;
                _lblRoomType.Top = LABELS_VISIBLE_TOP + LABEL_SPINNER_BUTTON_HEIGHT_DIFFERENCE;
                Height = HEIGHT_WITH_LABELS_VISIBLE;
            }
            else
            {
                _upDownSmall.Top = LABELS_HIDDEN_TOP;
                _upDownMedium.Top = LABELS_HIDDEN_TOP;
                _upDownLarge.Top = LABELS_HIDDEN_TOP;
                _upDownExtraLarge.Top = LABELS_HIDDEN_TOP;
                _cmbQuality.Top = LABELS_HIDDEN_TOP;
                _lblDetail.Top = LABELS_HIDDEN_TOP + LABEL_SPINNER_HEIGHT_DIFFERENCE;
                _lblRoomType.Top = LABELS_HIDDEN_TOP + LABEL_SPINNER_HEIGHT_DIFFERENCE;
                Height = HEIGHT_WITH_LABELS_HIDDEN;
            }
        }

        #endregion Properties

        #region Public

        /// <summary>
        /// Unlike UpdateQualityComboBox, this lists every non-empty name, including the first, and
        /// it does not set the guard flag, so the clear may be reported through QualityChanged.
        /// </summary>
        public void InitQualityComboBox([NotNull] string[] qualities)
        {
            RoomQualityNames = qualities;
            _cmbQuality.Items.Clear();

            foreach (var quality in RoomQualityNames)
                if (!string.IsNullOrEmpty(quality) && _cmbQuality != null)
                {
                    _cmbQuality.Items.Add(quality);
                    // _greatestWidth is passed by ref, so each call sees the value left by the
                    // previous one across the loop.
                    FormUtils.AdjustDropdownWidth(_cmbQuality, quality, ref _greatestWidth);
                }
        }

        private void UpdateQualityComboBox()
        {
            _updatingQualityComboBox = true;

            // The old index and item count are captured before clearing so the same quality can be
            // reselected after the list shifts.
            int selectedIndexBeforeUpdate = _cmbQuality.SelectedIndex;
            int countBeforeUpdate = _cmbQuality.Items.Count;

            _cmbQuality.Items.Clear();

            var length = RoomQualityNames.Length;
            // The first name is listed only when mixed quality is allowed, so switching this
            // setting adds or removes the top entry and shifts every other index by one.
            int start = _allowMixedQuality ? 0 : 1;
            for (int i = start; i < length; i++)
            {
                var q = RoomQualityNames[i];
                if (!string.IsNullOrEmpty(q))
                    _cmbQuality.Items.Add(q);
            }
            int countAfterUpdate = _cmbQuality.Items.Count;

            SetQualityComboBoxSelectedIndexAfterUpdate(selectedIndexBeforeUpdate, countBeforeUpdate, countAfterUpdate);
            _updatingQualityComboBox = false;
        }

        private void SetQualityComboBoxSelectedIndexAfterUpdate(int selectedIndexBeforeUpdate, int countBeforeUpdate, int countAfterUpdate)
        {
            // Example with names Mixed, Standard, Premium: allowed to disallowed drops the count
            // from 3 to 2, so Premium at index 2 becomes index 1. The reverse, 2 to 3, moves
            // Standard from 0 to 1.
            var countIsChanged = !(countBeforeUpdate == countAfterUpdate);
            if (countIsChanged)
            {
                // The name reads opposite to the test: true here means the list shrank, so the old
                // index must move down by one.
                var countWillRiseBy1 = countBeforeUpdate > countAfterUpdate;
                if (countWillRiseBy1)
                    SetValidQualitySelectedIndex(selectedIndexBeforeUpdate - 1);
                else
                    SetValidQualitySelectedIndex(selectedIndexBeforeUpdate + 1);
            }
            else
                SetValidQualitySelectedIndex(selectedIndexBeforeUpdate);
        }

        /// <summary>
        /// Any index outside the new list, including -1 when nothing was selected, falls back to
        /// the first item. With an empty list this fallback would assign 0 to an empty combo.
        /// </summary>
        private void SetValidQualitySelectedIndex(int index)
        {
            if (index >= 0 && index < _cmbQuality.Items.Count)
                _cmbQuality.SelectedIndex = index;
            else
                _cmbQuality.SelectedIndex = 0;
        }

        #endregion Public

        #region Events

        private void RoomCountChanged(object sender, EventArgs e)
        {
            // The Detail state and RoomCountEqualsZero are updated before the event fires, so
            // handlers reading RoomCountEqualsZero see the new total.
            EnableDisableDetailButton();
            OnRoomCountChanged();
        }

        private void QualityChanged(object sender, EventArgs e)
        {
            if (!_updatingQualityComboBox)
            {
                // The stored quality text is refreshed only for changes the user or caller made,
                // not for those caused by a list rebuild.
                TextQuality = _cmbQuality.Text;
                OnQualityChanged();
            }
        }

        private void MyUpDownSmallGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void MyUpDownMediumGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void MyUpDownLargeGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void MyUpDownExtraLargeGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void MyComboQualityGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        private void MyLabelDetailGotFocus(object sender, EventArgs e)
        {
            this.OnGotFocus(e);
        }

        /// <summary>
        /// This and OnQualityChanged raise the same event with empty arguments, so subscribers
        /// cannot tell which input changed and must read the properties. Copying the delegate first
        /// means a handler removed between the null check and the call does not cause a null call.
        /// </summary>
        protected virtual void OnRoomCountChanged()
        {
            var handler = RoomSelectorItemChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        protected virtual void OnQualityChanged()
        {
            var handler = RoomSelectorItemChanged;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        #endregion Events

        private void EnableDisableDetailButton()
        {
            int totalCount = 0;
            // Same sum as GetTotalRoomCount, with the same overflow check.
            totalCount = checked(SmallValue + MediumValue + LargeValue + ExtraLargeValue);
            if (totalCount > 0)
            {
                _lblDetail.Enabled = true;
                RoomCountEqualsZero = false;
            }
            else
            {
                _lblDetail.Enabled = false;
                RoomCountEqualsZero = true;
                // On a DropDownList combo, setting Text selects the matching item, and that
                // selection change can raise QualityChanged and a second RoomSelectorItemChanged.
                _cmbQuality.Text = DefaultQuality;
            }
        }

        /// <summary>
        /// Wired to the link's LinkClicked event in InitializeComponent; it only passes the click
        /// on as DetailClicked.
        /// </summary>
        private void _lblDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnDetailClicked();
        }

        protected virtual void OnDetailClicked()
        {
            var handler = DetailClicked;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// components is never assigned here, so the first branch is skipped. The child controls
        /// are disposed by the base class through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the top positions and height set here are replaced when the constructor
        /// runs SetProperties, which calls AdjustUpDownControls. TabIndex runs from the spinners
        /// left to right, then the quality drop-down, then Detail.
        /// </summary>
        private void InitializeComponent()
        {
            this._cmbQuality = new ComboBox();
            this._lblRoomType = new Label();
            this._lblMedium = new Label();
            this._lblLarge = new Label();
            this._lblExtraLarge = new Label();
            this._lblQuality = new Label();
            this._lblSmall = new Label();
            this._lblDetail = new LinkLabel();
            this._upDownSmall = new AsymSpinner2();
            this._upDownMedium = new AsymSpinner2();
            this._upDownLarge = new AsymSpinner2();
            this._upDownExtraLarge = new AsymSpinner2();
            this.SuspendLayout();
            // 
            // _cmbQuality
            // 
            this._cmbQuality.DropDownStyle = ComboBoxStyle.DropDownList;
            this._cmbQuality.Location = new Point(362, 41);
            this._cmbQuality.Name = "_cmbQuality";
            this._cmbQuality.Size = new Size(142, 21);
            this._cmbQuality.TabIndex = 4;
            // 
            // _lblRoomType
            // 
            this._lblRoomType.FlatStyle = FlatStyle.System;
            this._lblRoomType.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._lblRoomType.Location = new Point(0, 42);
            this._lblRoomType.Name = "_lblRoomType";
            this._lblRoomType.Size = new Size(135, 26);
            this._lblRoomType.TabIndex = 13;
            this._lblRoomType.Text = "Bedroom/Small Living Areas:";
            this._lblRoomType.TextAlign = ContentAlignment.BottomLeft;
            // 
            // _lblMedium
            // 
            this._lblMedium.FlatStyle = FlatStyle.System;
            this._lblMedium.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._lblMedium.Location = new Point(189, 17);
            this._lblMedium.Name = "_lblMedium";
            this._lblMedium.Size = new Size(53, 16);
            this._lblMedium.TabIndex = 14;
            this._lblMedium.Text = "Medium";
            this._lblMedium.TextAlign = ContentAlignment.BottomCenter;
            // 
            // _lblLarge
            // 
            this._lblLarge.FlatStyle = FlatStyle.System;
            this._lblLarge.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._lblLarge.Location = new Point(247, 17);
            this._lblLarge.Name = "_lblLarge";
            this._lblLarge.Size = new Size(48, 16);
            this._lblLarge.TabIndex = 12;
            this._lblLarge.Text = "Large";
            this._lblLarge.TextAlign = ContentAlignment.BottomCenter;
            // 
            // _lblExtraLarge
            // 
            this._lblExtraLarge.FlatStyle = FlatStyle.System;
            this._lblExtraLarge.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._lblExtraLarge.Location = new Point(302, 4);
            this._lblExtraLarge.Name = "_lblExtraLarge";
            this._lblExtraLarge.Size = new Size(50, 30);
            this._lblExtraLarge.TabIndex = 10;
            this._lblExtraLarge.Text = "Extra Large";
            this._lblExtraLarge.TextAlign = ContentAlignment.BottomCenter;
            // 
            // _lblQuality
            // 
            this._lblQuality.FlatStyle = FlatStyle.System;
            this._lblQuality.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._lblQuality.Location = new Point(362, 17);
            this._lblQuality.Name = "_lblQuality";
            this._lblQuality.Size = new Size(102, 16);
            this._lblQuality.TabIndex = 11;
            this._lblQuality.Text = "Quality:";
            this._lblQuality.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _lblSmall
            // 
            this._lblSmall.FlatStyle = FlatStyle.System;
            this._lblSmall.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._lblSmall.Location = new Point(134, 17);
            this._lblSmall.Name = "_lblSmall";
            this._lblSmall.Size = new Size(50, 16);
            this._lblSmall.TabIndex = 14;
            this._lblSmall.Text = "Small";
            this._lblSmall.TextAlign = ContentAlignment.BottomCenter;
            // 
            // _lblDetail
            // 
            this._lblDetail.Location = new Point(510, 41);
            this._lblDetail.Name = "_lblDetail";
            this._lblDetail.Size = new Size(40, 19);
            this._lblDetail.TabIndex = 5;
            this._lblDetail.TabStop = true;
            this._lblDetail.Text = "Detail";
            this._lblDetail.TextAlign = ContentAlignment.MiddleLeft;
            this._lblDetail.LinkClicked += new LinkLabelLinkClickedEventHandler(this._lblDetail_LinkClicked);
            // 
            // _upDownSmall
            // 
            this._upDownSmall.Increment = 1;
            this._upDownSmall.Location = new Point(138, 41);
            this._upDownSmall.Name = "_upDownSmall";
            this._upDownSmall.Size = new Size(42, 23);
            this._upDownSmall.TabIndex = 0;
            // 
            // _upDownMedium
            // 
            this._upDownMedium.Increment = 1;
            this._upDownMedium.Location = new Point(194, 41);
            this._upDownMedium.Name = "_upDownMedium";
            this._upDownMedium.Size = new Size(42, 23);
            this._upDownMedium.TabIndex = 1;
            // 
            // _upDownLarge
            // 
            this._upDownLarge.Increment = 1;
            this._upDownLarge.Location = new Point(250, 41);
            this._upDownLarge.Name = "_upDownLarge";
            this._upDownLarge.Size = new Size(42, 23);
            this._upDownLarge.TabIndex = 2;
            // 
            // _upDownExtraLarge
            // 
            this._upDownExtraLarge.Increment = 1;
            this._upDownExtraLarge.Location = new Point(306, 41);
            this._upDownExtraLarge.Name = "_upDownExtraLarge";
            this._upDownExtraLarge.Size = new Size(42, 23);
            this._upDownExtraLarge.TabIndex = 3;
            // 
            // RoomSelectorItem
            // 
            this.Controls.Add(this._upDownExtraLarge);
            this.Controls.Add(this._upDownLarge);
            this.Controls.Add(this._upDownMedium);
            this.Controls.Add(this._upDownSmall);
            this.Controls.Add(this._lblDetail);
            this.Controls.Add(this._lblRoomType);
            this.Controls.Add(this._lblMedium);
            this.Controls.Add(this._lblLarge);
            this.Controls.Add(this._lblExtraLarge);
            this.Controls.Add(this._lblQuality);
            this.Controls.Add(this._cmbQuality);
            this.Controls.Add(this._lblSmall);
            this.Name = "RoomSelectorItem";
            this.Size = new Size(566, 68);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
