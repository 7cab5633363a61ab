/*
 * A WinForms row control that records one attached site-built area. The row itself edits square
 * footage, room type, year built and roof type, and the remaining question sections are edited in
 * a separate more-detail dialog. Each section pairs a caller-supplied question list with an answer
 * list this control owns. Initialize must run after construction and before use: it stores the
 * questions and writer, fills the roof combo and writes the living-room defaults. Changing the
 * room type swaps default answers between the living, bathroom and kitchen sets. Edits reach
 * callers through SetChanged, which raises SiteBuiltAttachmentItemChanged except while
 * _initializing is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Ixrerio.Data.XV;
using Ixrerio.UI.Writer;
using Core.UI;
using Core.Data.Estimation;

namespace XV.UI.ManufacturedHome
{
    public class SiteBuiltAttachmentItem : System.Windows.Forms.UserControl
    {
        #region Variable Members
        /// <summary>
        /// Each section has a Questions field holding the caller's choices and an Answers field
        /// holding this control's current answers. Initialize assigns the former and creates an
        /// empty instance of the latter, and the more-detail dialog receives the answer fields by
        /// ref.
        /// </summary>
        private QuestionSectionItemsInfo _roofTypeQuestions;
        private QuestionSectionItemsInfo _roofTypeAnswers;
        private QuestionSectionItemsInfo _profileQuestions;
        private QuestionSectionItemsInfo _profileAnswers;
        private QuestionSectionItemsInfo _foundationShapeQuestions;
        private QuestionSectionItemsInfo _foundationShapeAnswers;
        private QuestionSectionItemsInfo _foundationTypeQuestions;
        private QuestionSectionItemsInfo _foundationTypeAnswers;
        private QuestionSectionItemsInfo _foundationMaterialQuestions;
        private QuestionSectionItemsInfo _foundationMaterialAnswers;
        private QuestionSectionItemsInfo _roofCoveringQuestions;
        private QuestionSectionItemsInfo _roofCoveringAnswers;
        private QuestionSectionItemsInfo _exteriorWallFinishQuestions;
        private QuestionSectionItemsInfo _exteriorWallFinishAnswers;
        private QuestionSectionItemsInfo _floorCoveringQuestions;
        private QuestionSectionItemsInfo _floorCoveringAnswers;
        private QuestionSectionItemsInfo _wallFinishQuestions;
        private QuestionSectionItemsInfo _wallFinishAnswers;
        private QuestionSectionItemsInfo _roomFeaturesQuestions;
        private QuestionSectionItemsInfo _roomFeaturesAnswers;
        private QuestionSectionItemsInfo _kitchenAppliancesQuestions;
        private QuestionSectionItemsInfo _kitchenAppliancesAnswers;
        private QuestionSectionItemsInfo _countertopQuestions;
        private QuestionSectionItemsInfo _countertopAnswers;
        private QuestionSectionItemsInfo _cabinetFeaturesQuestions;
        private QuestionSectionItemsInfo _cabinetFeaturesAnswers;
        private QuestionSectionItemsInfo _bathroomFixtureQuestions;
        private QuestionSectionItemsInfo _bathroomFixtureAnswers;
        /// <summary>
        /// Kept index-for-index with the items of _cmbType, so the combo's selected index is also
        /// an index into this list; AddRoomType appends to both together.
        /// </summary>
        private List<RoomTypeInfo> _roomTypeInfos = new List<RoomTypeInfo>();
        /// <summary>
        /// Kept index-for-index with _cmbRoofType items; AddRoofTypes clears both before refilling
        /// them.
        /// </summary>
        private List<QuestionSectionItemInfo> _roofTypeInfos = new List<QuestionSectionItemInfo>();
        /// <summary>
        /// Stays -1 until Initialize or the GrpID setter supplies a value.
        /// </summary>
        private int _grpID = -1;
        /// <summary>
        /// Applied to the foundation type answers whenever it is set, unless the user has already
        /// edited foundation types.
        /// </summary>
        private QuestionSectionItemsInfo _defaultFoundationTypes;
        #endregion
        #region Member Variables From Designer
        public AsymSpinner2 _upDownSF;
        protected System.Windows.Forms.ComboBox _cmbType;
        protected AsymSpinner2 _upDownYearBuilt;
        protected System.Windows.Forms.ComboBox _cmbRoofType;
        public System.Windows.Forms.LinkLabel _lblAddRemove;
        public System.Windows.Forms.LinkLabel _lblMoreDetail;
        protected System.Windows.Forms.Label _lblSF;
        protected System.Windows.Forms.Label _lblType;
        protected System.Windows.Forms.Label _lblYearBuilt;
        protected System.Windows.Forms.Label _lblRoofType;
        /// <summary>
        /// Shows the year-built error beside _upDownYearBuilt; the constructor moves its icon to
        /// the spinner's left side.
        /// </summary>
        private System.Windows.Forms.ErrorProvider _epYearBuilt;
        private System.ComponentModel.IContainer components;
        #endregion

        #region Constructor
        public SiteBuiltAttachmentItem()
        {
            // These styles make the control paint itself, double-buffered and able to show a
            // transparent background.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Must run before the calls below, since SetMaxYear, the icon alignment and
            // AddRoomTypes all touch controls created here.
            InitializeComponent();

            SetMaxYear();
            _epYearBuilt.SetIconAlignment(_upDownYearBuilt, ErrorIconAlignment.MiddleLeft);

            LanguageReplacer.Replace(this);

            // Selects the first room type while _initializing is still false, so the type handler
            // runs. It finds no change from the Living value of _oldRoomType, and no subscriber
            // can be attached yet to hear its SetChanged.
            AddRoomTypes();
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised when the Add/Remove link is clicked; this control only reports the click and
        /// leaves adding or removing rows to subscribers.
        /// </summary>
        public event EventHandler AddRemoveClicked;

        /// <summary>
        /// Raised through SetChanged for SF, year, roof type, room type and accepted detail edits,
        /// but not while Initialize runs.
        /// </summary>
        public event EventHandler SiteBuiltAttachmentItemChanged;
        #endregion

        #region Public Methods
        /// <summary>
        /// Years below this get an error icon in HandleYearBuiltChanged, and only when
        /// _canShowErrorIcons is true.
        /// </summary>
        private int _xvMinYear;
        private bool _canShowErrorIcons;
        /// <summary>
        /// Supplies the translator and profile code that convert question descriptions to and from
        /// the text shown in the roof type combo. It must be set before AddRoofTypes,
        /// SetRoofTypeTag or GetRoofTypeTag runs.
        /// </summary>
        private XVWriterMH _xvWrit;
        private bool _readOnly;
        /// <summary>
        /// Once true, foundation type defaults no longer overwrite the answers; the more-detail
        /// dialog receives it by ref so it can change it.
        /// </summary>
        private bool _foundationTypeEdited;
        /// <summary>
        /// The order below matters. Every answer list is created before DefaultFoundationTypes and
        /// ApplyLivingRoomDefaults write into it, and _xvWrit and _roofTypeQuestions are stored
        /// before AddRoofTypes reads them.
        /// </summary>
        public void Initialize(QuestionSectionItemsInfo roofTypeQuestions, QuestionSectionItemsInfo profileQuestions, QuestionSectionItemsInfo foundationShapeQuestions, QuestionSectionItemsInfo foundationTypeQuestions, QuestionSectionItemsInfo foundationMaterialQuestions, QuestionSectionItemsInfo roofCoveringQuestions, QuestionSectionItemsInfo exteriorWallFinishQuestions, QuestionSectionItemsInfo floorCoveringQuestions, QuestionSectionItemsInfo wallFinishQuestions, QuestionSectionItemsInfo roomFeaturesQuestions, QuestionSectionItemsInfo kitchenAppliancesQuestions, QuestionSectionItemsInfo countertopQuestions, QuestionSectionItemsInfo cabinetFeaturesQuestions, QuestionSectionItemsInfo bathroomFixtureQuestions, bool readOnly, int grpID, QuestionSectionItemsInfo defaultFoundationTypes, 
            int xvMinYear, bool canShowErrorIcons, XVWriterMH xvWrit)
        {
            // Held true for the whole body, so the roof combo's SelectedIndex change made below
            // does not raise SiteBuiltAttachmentItemChanged.
            _initializing = true;

            _xvMinYear = xvMinYear;
            _canShowErrorIcons = canShowErrorIcons;
            _xvWrit = xvWrit;

            _roofTypeQuestions = roofTypeQuestions;
            _roofTypeAnswers = new QuestionSectionItemsInfo();

            _profileQuestions = profileQuestions;
            _profileAnswers = new QuestionSectionItemsInfo();

            _foundationShapeQuestions = foundationShapeQuestions;
            _foundationShapeAnswers = new QuestionSectionItemsInfo();

            _foundationTypeQuestions = foundationTypeQuestions;
            _foundationTypeAnswers = new QuestionSectionItemsInfo();

            _foundationMaterialQuestions = foundationMaterialQuestions;
            _foundationMaterialAnswers = new QuestionSectionItemsInfo();

            _roofCoveringQuestions = roofCoveringQuestions;
            _roofCoveringAnswers = new QuestionSectionItemsInfo();

            _exteriorWallFinishQuestions = exteriorWallFinishQuestions;
            _exteriorWallFinishAnswers = new QuestionSectionItemsInfo();

            _floorCoveringQuestions = floorCoveringQuestions;
            _floorCoveringAnswers = new QuestionSectionItemsInfo();

            _wallFinishQuestions = wallFinishQuestions;
            _wallFinishAnswers = new QuestionSectionItemsInfo();

            _roomFeaturesQuestions = roomFeaturesQuestions;
            _roomFeaturesAnswers = new QuestionSectionItemsInfo();

            _kitchenAppliancesQuestions = kitchenAppliancesQuestions;
            _kitchenAppliancesAnswers = new QuestionSectionItemsInfo();

            _countertopQuestions = countertopQuestions;
            _countertopAnswers = new QuestionSectionItemsInfo();

            _cabinetFeaturesQuestions = cabinetFeaturesQuestions;
            _cabinetFeaturesAnswers = new QuestionSectionItemsInfo();

            _bathroomFixtureQuestions = bathroomFixtureQuestions;
            _bathroomFixtureAnswers = new QuestionSectionItemsInfo();

            // The setter already applies foundation type defaults here. ApplyLivingRoomDefaults
            // applies them again with the same result, since nothing in between changes the
            // defaults or the edited flag.
            DefaultFoundationTypes = defaultFoundationTypes;

            _readOnly = readOnly;
            _grpID = grpID;

            // Refills the roof type combo and selects its first entry, which fires the combo's
            // SelectedIndexChanged; _initializing suppresses the resulting change event.
            AddRoofTypes();

            // Living is the starting room type, matching the initial value of _oldRoomType and the
            // combo's first item.
            ApplyLivingRoomDefaults();

            _initializing = false;
        }

        /// <summary>
        /// Sets the answers a living room starts with; bathroom and kitchen extras are added only
        /// by the room type handler.
        /// </summary>
        private void ApplyLivingRoomDefaults()
        {
            ApplyProfileDefaults();
            ApplyFoundationShapeDefaults();
            ApplyFoundationTypeDefaults();
            ApplyFoundationMaterialDefaults();
            ApplyRoofCoveringDefaults();
            ApplyExteriorWallFinishDefaults();
            ApplyFloorCoveringDefaults();
            ApplyInteriorWallFinishDefaults();
        }

        /// <summary>
        /// Marks the profile question tagged "1" at 100 percent and every other profile question at
        /// 0; if no question has that tag, all stay at 0.
        /// </summary>
        private void ApplyProfileDefaults()
        {
            SetProfileTag("1");
        }

        private void ApplyFoundationShapeDefaults()
        {
            SetFoundationShapeTag("R");
        }

        public QuestionSectionItemsInfo DefaultFoundationTypes
        {
            set
            {
                _defaultFoundationTypes = value;

                ApplyFoundationTypeDefaults();
            }
        }

        /// <summary>
        /// Skipped once the user has edited foundation types, so reapplying defaults does not
        /// overwrite those choices. A null default clears the answers through SetTags.
        /// </summary>
        private void ApplyFoundationTypeDefaults()
        {
            if (!_foundationTypeEdited)
            {
                SetFoundationTypes(_defaultFoundationTypes);
            }
        }

        /// <summary>
        /// Builds a one-entry answer with tag "C" at 100 percent and copies it into the foundation
        /// material answers. The roof covering, exterior wall, floor covering, interior wall and
        /// countertop defaults follow the same pattern with their own tags. Unlike SetTag, SetTags
        /// does not check the tag against the question list.
        /// </summary>
        private void ApplyFoundationMaterialDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "C";
            info.Percent = 100;
            defaultAnswer.Add(info);

            SetFoundationMaterialTypes(defaultAnswer);
        }

        private void ApplyRoofCoveringDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "COMP";
            info.Percent = 100;
            defaultAnswer.Add(info);

            SetRoofCoveringTypes(defaultAnswer);
        }

        private void ApplyExteriorWallFinishDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "AL";
            info.Percent = 100;
            defaultAnswer.Add(info);

            SetExteriorWallMaterialTypes(defaultAnswer);
        }

        private void ApplyFloorCoveringDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "CPT";
            info.Percent = 100;
            defaultAnswer.Add(info);

            SetFloorCoveringTypes(defaultAnswer);
        }

        private void ApplyInteriorWallFinishDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "PNT";
            info.Percent = 100;
            defaultAnswer.Add(info);

            SetInteriorWallFinishTypes(defaultAnswer);
        }

        /// <summary>
        /// When bathFullOnly is false, the countertop default is applied too; the fixture default
        /// is always written, with Percent 1 rather than 100. Example: Living to Bathroom passes
        /// false and yields countertop "LAM" at 100 plus fixture "SWRF" at 1. Kitchen to Bathroom
        /// passes true and keeps the countertop answers the kitchen left.
        /// </summary>
        private void ApplyBathFullDefaults(bool bathFullOnly)
        {
            if (!bathFullOnly)
            {
                ApplyBathFullAndKitchenDefaults();
            }

            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "SWRF";
            info.Percent = 1;
            defaultAnswer.Add(info);

            SetBathroomFixtureTypes(defaultAnswer);
        }

        /// <summary>
        /// Mirrors ApplyBathFullDefaults: kitchenOnly false adds the countertop default, and the
        /// appliance defaults are always written.
        /// </summary>
        private void ApplyKitchenDefaults(bool kitchenOnly)
        {
            if (!kitchenOnly)
            {
                ApplyBathFullAndKitchenDefaults();
            }

            ApplyKitchenAppliancesDefaults();
        }

        /// <summary>
        /// Four appliance tags each get the value 1 in Percent. The pairs become answer items in
        /// the order added and are then copied in by SetKitchenApplianceTypes.
        /// </summary>
        private void ApplyKitchenAppliancesDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            List<KitchenApplianceDefault> defaults = new List<KitchenApplianceDefault>();
            defaults.Add(new KitchenApplianceDefault("GD", 1));
            defaults.Add(new KitchenApplianceDefault("DW", 1));
            defaults.Add(new KitchenApplianceDefault("RH", 1));
            defaults.Add(new KitchenApplianceDefault("RG", 1));
            foreach (KitchenApplianceDefault kad in defaults)
            {
                QuestionSectionItemInfo info;
                info = new QuestionSectionItemInfo();
                info.Tag = kad.Tag;
                info.Percent = kad.DefaultValue;
                defaultAnswer.Add(info);
            }

            SetKitchenApplianceTypes(defaultAnswer);
        }

        /// <summary>
        /// Shared by the bathroom and kitchen paths; a direct move between those two rooms skips it
        /// and keeps the existing countertop answers.
        /// </summary>
        private void ApplyBathFullAndKitchenDefaults()
        {
            QuestionSectionItemsInfo defaultAnswer = new QuestionSectionItemsInfo();
            QuestionSectionItemInfo info;
            info = new QuestionSectionItemInfo();
            info.Tag = "LAM";
            info.Percent = 100;
            defaultAnswer.Add(info);

            SetCountertopTypes(defaultAnswer);
        }

        /// <summary>
        /// An empty message clears the icon, as ErrorProvider.SetError does for empty text.
        /// </summary>
        public void SetErrorYearBuilt(string errorMessage)
        {
            _epYearBuilt.SetError(_upDownYearBuilt, errorMessage);
        }
        #endregion

        #region Dispose Method
        /// <summary>
        /// The designer container also owns _epYearBuilt, so disposing it releases the error
        /// provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Designer-generated layout. The year spinner's MaxValue set here is replaced by
        /// SetMaxYear afterwards. The type, year, roof type and more-detail controls start hidden
        /// until SF becomes positive.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._upDownSF = new AsymSpinner2();
            this._cmbType = new System.Windows.Forms.ComboBox();
            this._upDownYearBuilt = new AsymSpinner2();
            this._cmbRoofType = new System.Windows.Forms.ComboBox();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this._lblMoreDetail = new System.Windows.Forms.LinkLabel();
            this._lblSF = new System.Windows.Forms.Label();
            this._lblType = new System.Windows.Forms.Label();
            this._lblYearBuilt = new System.Windows.Forms.Label();
            this._lblRoofType = new System.Windows.Forms.Label();
            this._epYearBuilt = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).BeginInit();
            this.SuspendLayout();
            // 
            // _upDownSF
            // 
            this._upDownSF.Increment = 1;
            this._upDownSF.Location = new System.Drawing.Point(103, 8);
            this._upDownSF.MaxLength = 5;
            this._upDownSF.MaxValue = 9999;
            this._upDownSF.Name = "_upDownSF";
            this._upDownSF.Size = new System.Drawing.Size(56, 23);
            this._upDownSF.TabIndex = 1;
            this._upDownSF.UseCommas = true;
            this._upDownSF.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownSF_Spinner2ValueChanged);
            // 
            // _cmbType
            // 
            this._cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbType.Location = new System.Drawing.Point(207, 9);
            this._cmbType.Name = "_cmbType";
            this._cmbType.Size = new System.Drawing.Size(104, 21);
            this._cmbType.TabIndex = 3;
            this._cmbType.Visible = false;
            this._cmbType.SelectedIndexChanged += new System.EventHandler(this._cmbType_SelectedIndexChanged);
            this._cmbType.Enter += new System.EventHandler(this._cmbType_Enter);
            // 
            // _upDownYearBuilt
            // 
            this._upDownYearBuilt.Increment = 1;
            this._upDownYearBuilt.Location = new System.Drawing.Point(383, 8);
            this._upDownYearBuilt.MaxLength = 4;
            this._upDownYearBuilt.MaxValue = 9999;
            this._upDownYearBuilt.MinValue = 1600;
            this._upDownYearBuilt.Name = "_upDownYearBuilt";
            this._upDownYearBuilt.Size = new System.Drawing.Size(48, 23);
            this._upDownYearBuilt.TabIndex = 5;
            this._upDownYearBuilt.Value = 2007;
            this._upDownYearBuilt.Visible = false;
            this._upDownYearBuilt.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownYearBuilt_Spinner2ValueChanged);
            // 
            // _cmbRoofType
            // 
            this._cmbRoofType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbRoofType.Location = new System.Drawing.Point(511, 9);
            this._cmbRoofType.Name = "_cmbRoofType";
            this._cmbRoofType.Size = new System.Drawing.Size(97, 21);
            this._cmbRoofType.TabIndex = 7;
            this._cmbRoofType.Visible = false;
            this._cmbRoofType.SelectedIndexChanged += new System.EventHandler(this._cmbRoofType_SelectedIndexChanged);
            // 
            // _lblAddRemove
            // 
            this._lblAddRemove.Location = new System.Drawing.Point(167, 11);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(72, 16);
            this._lblAddRemove.TabIndex = 9;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Add";
            this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
            // 
            // _lblMoreDetail
            // 
            this._lblMoreDetail.Location = new System.Drawing.Point(616, 11);
            this._lblMoreDetail.Name = "_lblMoreDetail";
            this._lblMoreDetail.Size = new System.Drawing.Size(83, 16);
            this._lblMoreDetail.TabIndex = 8;
            this._lblMoreDetail.TabStop = true;
            this._lblMoreDetail.Text = "More Detail";
            this._lblMoreDetail.Visible = false;
            this._lblMoreDetail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblMoreDetail_LinkClicked);
            // 
            // _lblSF
            // 
            this._lblSF.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSF.Location = new System.Drawing.Point(8, 11);
            this._lblSF.Name = "_lblSF";
            this._lblSF.Size = new System.Drawing.Size(89, 16);
            this._lblSF.TabIndex = 0;
            this._lblSF.Text = "Sq. Ft.:";
            this._lblSF.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblType
            // 
            this._lblType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblType.Location = new System.Drawing.Point(162, 11);
            this._lblType.Name = "_lblType";
            this._lblType.Size = new System.Drawing.Size(43, 16);
            this._lblType.TabIndex = 2;
            this._lblType.Text = "Type:";
            this._lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblType.Visible = false;
            // 
            // _lblYearBuilt
            // 
            this._lblYearBuilt.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblYearBuilt.Location = new System.Drawing.Point(315, 11);
            this._lblYearBuilt.Name = "_lblYearBuilt";
            this._lblYearBuilt.Size = new System.Drawing.Size(66, 26);
            this._lblYearBuilt.TabIndex = 4;
            this._lblYearBuilt.Text = "Year Built:";
            this._lblYearBuilt.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblYearBuilt.Visible = false;
            // 
            // _lblRoofType
            // 
            this._lblRoofType.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblRoofType.Location = new System.Drawing.Point(435, 11);
            this._lblRoofType.Name = "_lblRoofType";
            this._lblRoofType.Size = new System.Drawing.Size(70, 26);
            this._lblRoofType.TabIndex = 6;
            this._lblRoofType.Text = "Roof Type:";
            this._lblRoofType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblRoofType.Visible = false;
            // 
            // _epYearBuilt
            // 
            this._epYearBuilt.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epYearBuilt.ContainerControl = this;
            // 
            // SiteBuiltAttachmentItem
            // 
            this.Controls.Add(this._cmbType);
            this.Controls.Add(this._lblRoofType);
            this.Controls.Add(this._lblYearBuilt);
            this.Controls.Add(this._lblType);
            this.Controls.Add(this._lblSF);
            this.Controls.Add(this._lblMoreDetail);
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._cmbRoofType);
            this.Controls.Add(this._upDownYearBuilt);
            this.Controls.Add(this._upDownSF);
            this.Name = "SiteBuiltAttachmentItem";
            this.Size = new System.Drawing.Size(750, 40);
            ((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Public Properties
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

        public bool IsAddItem
        {
            get;
            set;
        }

        /// <summary>
        /// Set this true before assigning DefaultFoundationTypes to keep the existing foundation
        /// type answers.
        /// </summary>
        public bool FoundationTypeEdited
        {
            get
            {
                return _foundationTypeEdited;
            }
            set
            {
                _foundationTypeEdited = value;
            }
        }

        public int GrpID
        {
            get
            {
                return _grpID;
            }
            set
            {
                _grpID = value;
            }
        }

        /// <summary>
        /// Setting a text that matches an item selects it, which raises SelectedIndexChanged and
        /// its room-type default switching.
        /// </summary>
        public string RoomTypeDesc
        {
            get
            {
                return _cmbType.Text;
            }
            set
            {
                _cmbType.Text = value;
            }
        }

        public int SF
        {
            get
            {
                return _upDownSF.Value;
            }
            set
            {
                _upDownSF.Value = value;
            }
        }

        public int YearBuilt
        {
            get
            {
                return _upDownYearBuilt.Value;
            }
            set
            {
                _upDownYearBuilt.Value = value;
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds a RoomTypeInfo with the grouping's display name from GroupingRoutines and appends
        /// it to both _roomTypeInfos and the combo, keeping their indexes aligned.
        /// </summary>
        private void AddRoomType(GroupingType grpType)
        {
            GroupingRoutines routines = new GroupingRoutines();
            RoomTypeInfo roomTypeInfo = new RoomTypeInfo(grpType, routines.GetUIName(grpType));
            _roomTypeInfos.Add(roomTypeInfo);
            _cmbType.Items.Add(roomTypeInfo.RoomDesc);
        }

        /// <summary>
        /// Rebuilds the roof list and combo from _roofTypeQuestions in question order, then selects
        /// the first entry if there is one; with no questions, the combo stays empty and
        /// unselected.
        /// </summary>
        private void AddRoofTypes()
        {
            _roofTypeInfos.Clear();
            _cmbRoofType.Items.Clear();
            int count = _roofTypeQuestions.Count;
            for (int i = 0; i < count; i++)
            {
                AddRoofType(_roofTypeQuestions[i]);
            }
            if (_cmbRoofType.Items.Count > 0)
            {
                _cmbRoofType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The combo shows the translated display text, while _roofTypeInfos keeps the raw
        /// question; GetComboBoxAnswer translates back to match it.
        /// </summary>
        private void AddRoofType(QuestionSectionItemInfo info)
        {
            _roofTypeInfos.Add(info);
            _cmbRoofType.Items.Add(_xvWrit.Translator.IHEldaVioRealToDisp(info.Desc, _xvWrit.ProfileCode));
        }

        /// <summary>
        /// Adds Living, Bathroom and Kitchen in that order, so combo index 0 is Living, 1 is
        /// Bathroom and 2 is Kitchen.
        /// </summary>
        private void AddRoomTypes()
        {
            _roomTypeInfos.Clear();
            AddRoomType(GroupingType.Living);
            AddRoomType(GroupingType.Bathroom);
            AddRoomType(GroupingType.Kitchen);
            if (_cmbType.Items.Count > 0)
            {
                _cmbType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Uses the combo's selected index directly as an index into _roomTypeInfos; an index at or
        /// beyond the list's count returns null.
        /// </summary>
        public RoomTypeInfo GetCurrentRoomTypeInfo()
        {
            int index = _cmbType.SelectedIndex;
            if (index < _roomTypeInfos.Count)
            {
                return _roomTypeInfos[index];
            }
            return null;
        }

        public string GetProfileTag()
        {
            return GetTag(_profileAnswers);
        }

        public string GetFoundationShapeTag()
        {
            return GetTag(_foundationShapeAnswers);
        }

        /// <summary>
        /// Rebuilds _roofTypeAnswers from the combo's current text before reading them, so the tag
        /// follows what the user sees rather than the last SetRoofTypeTag.
        /// </summary>
        public string GetRoofTypeTag()
        {
            GetComboBoxAnswer(_cmbRoofType, _roofTypeQuestions, ref _roofTypeAnswers);
            return GetTag(_roofTypeAnswers);
        }

        /// <summary>
        /// These getters return the answer objects themselves, not copies, so a caller that
        /// modifies them changes this control's state.
        /// </summary>
        public QuestionSectionItemsInfo GetFoundationTypeAnswers()
        {
            return _foundationTypeAnswers;
        }

        public QuestionSectionItemsInfo GetFoundationMaterialAnswers()
        {
            return _foundationMaterialAnswers;
        }

        public QuestionSectionItemsInfo GetRoofCoveringAnswers()
        {
            return _roofCoveringAnswers;
        }

        public QuestionSectionItemsInfo GetExteriorWallFinishAnswers()
        {
            return _exteriorWallFinishAnswers;
        }

        public QuestionSectionItemsInfo GetFloorCoveringAnswers()
        {
            return _floorCoveringAnswers;
        }

        public QuestionSectionItemsInfo GetInteriorWallFinishAnswers()
        {
            return _wallFinishAnswers;
        }

        public QuestionSectionItemsInfo GetRoomFeatureAnswers()
        {
            return _roomFeaturesAnswers;
        }

        public QuestionSectionItemsInfo GetKitchenAppliancesAnswers()
        {
            return _kitchenAppliancesAnswers;
        }

        public QuestionSectionItemsInfo GetCountertopAnswers()
        {
            return _countertopAnswers;
        }

        public QuestionSectionItemsInfo GetCabinetFeatureAnswers()
        {
            return _cabinetFeaturesAnswers;
        }

        public QuestionSectionItemsInfo GetBathroomFixtureAnswers()
        {
            return _bathroomFixtureAnswers;
        }

        /// <summary>
        /// Translates the shown text back to the stored description and adds one answer at 100
        /// percent for the first question whose Desc equals it. Example: questions described "A"
        /// and "B", with the combo showing B's display text, give a single answer B at 100. If
        /// nothing matches, answers is left empty.
        /// </summary>
        private void GetComboBoxAnswer(Control comboBox, QuestionSectionItemsInfo questions, ref QuestionSectionItemsInfo answers)
        {
            answers.Clear();
            string textToMatch = _xvWrit.Translator.IHEldaVioDispToReal(comboBox.Text, _xvWrit.ProfileCode);
            int count = questions.Count;
            for (int i = 0; i < count; i++)
            {
                QuestionSectionItemInfo info = questions[i];
                string desc = info.Desc;
                if (textToMatch == desc)
                {
                    QuestionSectionItemInfo answer = new QuestionSectionItemInfo();
                    answer.Desc = desc;
                    answer.Tag = info.Tag;
                    answer.Percent = 100;
                    answers.Add(answer);
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the tag of the first answer whose Percent is exactly 100. An empty list, or a
        /// split such as 60 and 40, falls through to the empty string.
        /// </summary>
        private static string GetTag(QuestionSectionItemsInfo answers)
        {
            int count = answers.Count;
            for (int i = 0; i < count; i++)
            {
                QuestionSectionItemInfo answer = answers[i];
                if (answer.Percent == 100)
                {
                    return answer.Tag;
                }
            }

            return "";
        }

        private void SetTag(QuestionSectionItemsInfo questions, ref QuestionSectionItemsInfo answers, string tag)
        {
            SetTag(questions, ref answers, tag, null);
        }

        /// <summary>
        /// Rebuilds answers with one entry per question, in question order: a matching tag gets 100
        /// and every other entry 0. Example: questions tagged "1" and "2" with tag "1" give [1:100,
        /// 2:0], and GetTag then returns "1". A passed combo takes the match's translated
        /// description; with no match, it keeps its text and every answer is 0.
        /// </summary>
        private void SetTag(QuestionSectionItemsInfo questions, ref QuestionSectionItemsInfo answers, string tag, Control comboBox)
        {
            answers.Clear();
            int count = questions.Count;
            for (int i = 0; i < count; i++)
            {
                QuestionSectionItemInfo answer = new QuestionSectionItemInfo();
                QuestionSectionItemInfo info = questions[i];
                string infoTag = info.Tag;
                string infoDesc = info.Desc;
                answer.Tag = infoTag;
                answer.Desc = infoDesc;
                if (tag == infoTag)
                {
                    answer.Percent = 100;
                    if(comboBox != null)
                    {
                        comboBox.Text = _xvWrit.Translator.IHEldaVioRealToDisp(infoDesc, _xvWrit.ProfileCode);
                    }
                }
                else
                {
                    answer.Percent = 0;
                }
                answers.Add(answer);
            }
        }

        /// <summary>
        /// Replaces answers with field-by-field copies of items, keeping each Percent as given;
        /// null items leave the section empty. Because new item objects are made, later changes to
        /// the caller's items do not reach these answers.
        /// </summary>
        private static void SetTags(ref QuestionSectionItemsInfo answers, QuestionSectionItemsInfo items)
        {
            answers.Clear();
            if (items == null)
            {
                return;
            }
            int count = items.Count;
            for (int i = 0; i < count; i++)
            {
                QuestionSectionItemInfo answer = new QuestionSectionItemInfo();
                QuestionSectionItemInfo info = items[i];
                answer.Tag = info.Tag;
                answer.Desc = info.Desc;
                answer.Percent = info.Percent;
                answers.Add(answer);
            }
        }

        public void SetProfileTag(string profileTag)
        {
            SetTag(_profileQuestions, ref _profileAnswers, profileTag);
        }

        public void SetFoundationShapeTag(string foundationShapeTag)
        {
            SetTag(_foundationShapeQuestions, ref _foundationShapeAnswers, foundationShapeTag);
        }

        /// <summary>
        /// The only setter that also moves a combo, keeping _cmbRoofType in step with the roof
        /// answers.
        /// </summary>
        public void SetRoofTypeTag(string roofTypeTag)
        {
            SetTag(_roofTypeQuestions, ref _roofTypeAnswers, roofTypeTag, _cmbRoofType);
        }

        public void SetFoundationTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _foundationTypeAnswers, types);
        }

        public void SetFoundationMaterialTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _foundationMaterialAnswers, types);
        }

        public void SetRoofCoveringTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _roofCoveringAnswers, types);
        }

        public void SetExteriorWallMaterialTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _exteriorWallFinishAnswers, types);
        }

        public void SetFloorCoveringTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _floorCoveringAnswers, types);
        }

        public void SetInteriorWallFinishTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _wallFinishAnswers, types);
        }

        public void SetRoomFeatureTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _roomFeaturesAnswers, types);
        }

        public void SetKitchenApplianceTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _kitchenAppliancesAnswers, types);
        }

        public void SetCountertopTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _countertopAnswers, types);
        }

        public void SetCabinetFeatureTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _cabinetFeaturesAnswers, types);
        }

        public void SetBathroomFixtureTypes(QuestionSectionItemsInfo types)
        {
            SetTags(ref _bathroomFixtureAnswers, types);
        }

        private void HandleSFChanged()
        {
            ShowHideSFDependentControls();
        }

        /// <summary>
        /// Turns the editable inputs and the Add/Remove link on or off together.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _upDownSF.Enabled = enabled;
            _cmbType.Enabled = enabled;
            _upDownYearBuilt.Enabled = enabled;
            _cmbRoofType.Enabled = enabled;
            _lblAddRemove.Enabled = enabled;
        }

        public void SetFocusToSF()
        {
            _upDownSF.Focus();
        }

        /// <summary>
        /// Caps the year spinner at the current year from the local clock, read when the control is
        /// built.
        /// </summary>
        private void SetMaxYear()
        {
            DateTime now = DateTime.Now;
            int year = now.Year;
            _upDownYearBuilt.MaxValue = year;
        }

        /// <summary>
        /// Example: SF 0 hides the type, year, roof and detail controls and moves the Add/Remove
        /// link left to where the Type label starts. SF 1200 shows them and places the link just
        /// past the More Detail link's right edge.
        /// </summary>
        private void ShowHideSFDependentControls()
        {
            bool visible = (_upDownSF.Value > 0);
            _lblType.Visible = visible;
            _cmbType.Visible = visible;
            _lblYearBuilt.Visible = visible;
            _upDownYearBuilt.Visible = visible;
            _lblRoofType.Visible = visible;
            _cmbRoofType.Visible = visible;
            _lblMoreDetail.Visible = visible;
            if (visible)
            {
                _lblAddRemove.Left = _lblMoreDetail.Right;
            }
            else
            {
                _lblAddRemove.Left = _lblType.Left;
            }
        }
        #endregion

        #region Event Handlers
        private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnAddRemoveClicked();
        }

        /// <summary>
        /// Copies the delegate to a local first, so a subscriber removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected virtual void OnAddRemoveClicked()
        {
            EventHandler evt = AddRemoveClicked;
            if (evt != null)
            {
                evt(this, new EventArgs());
            }
        }

        private void _lblMoreDetail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            CreateAndOpenMoreDetail(-1);
        }

        /// <summary>
        /// Passes the dialog the question lists and the answer fields by ref, so it can read and
        /// replace this control's answer lists. focusControlID is -1 from the link and 1 to 7 from
        /// SetFocus. The change event fires only when the dialog returns OK and sets check to true.
        /// </summary>
        private void CreateAndOpenMoreDetail(int focusControlID)
        {
            SiteBuiltAttachmentItemMoreDetail detail = new
                SiteBuiltAttachmentItemMoreDetail();
            detail.Initialize(GetCurrentRoomTypeInfo(), _profileQuestions, _foundationShapeQuestions, _foundationTypeQuestions, _foundationMaterialQuestions, _roofCoveringQuestions, _exteriorWallFinishQuestions, _floorCoveringQuestions, _wallFinishQuestions, _roomFeaturesQuestions, _kitchenAppliancesQuestions, _countertopQuestions, _cabinetFeaturesQuestions, _bathroomFixtureQuestions, _readOnly,
                ref _profileAnswers, ref _foundationShapeAnswers, ref _foundationTypeAnswers, ref _foundationMaterialAnswers, ref _roofCoveringAnswers, ref _exteriorWallFinishAnswers, ref _floorCoveringAnswers, ref _wallFinishAnswers, ref _roomFeaturesAnswers, ref _kitchenAppliancesAnswers, ref _countertopAnswers, ref _cabinetFeaturesAnswers, ref _bathroomFixtureAnswers, _canShowErrorIcons);
            bool check = false;
            DialogResult result = detail.ShowDialog(ref _foundationTypeEdited, ref check, focusControlID);
            if (result == DialogResult.OK)
            {
                if (check)
                {
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// SF drives visibility, so the controls are shown or hidden before subscribers hear of the
        /// change.
        /// </summary>
        private void _upDownSF_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandleSFChanged();
            SetChanged();
        }
        #endregion

        /// <summary>
        /// True only inside Initialize; SetChanged and the room type handler both check it to stay
        /// quiet while defaults load.
        /// </summary>
        private bool _initializing;

        /// <summary>
        /// The room type whose defaults the answers currently hold. It is refreshed when the combo
        /// gains focus and after each switch, then compared with the new selection to decide what
        /// to clear or default.
        /// </summary>
        private GroupingType _oldRoomType = GroupingType.Living;

        /// <summary>
        /// Living to Bathroom or Kitchen adds countertop defaults plus that room's items. Bathroom
        /// or Kitchen to Living clears that room's items, countertops and cabinet features.
        /// Bathroom and Kitchen swap items but keep countertops. SetChanged runs even when the type
        /// did not change.
        /// </summary>
        private void _cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_initializing)
            {
                GroupingType newRoomType = GetCurrentRoomTypeInfo().GroupingType;

                if (newRoomType != _oldRoomType)
                {
                    switch (_oldRoomType)
                    {
                        case GroupingType.Living:
                            switch (newRoomType)
                            {
                                case GroupingType.Bathroom:
                                    ApplyBathFullDefaults(false);
                                    break;

                                case GroupingType.Kitchen:
                                    ApplyKitchenDefaults(false);
                                    break;
                            }
                            break;

                        case GroupingType.Bathroom:
                            // Leaving a bathroom drops the fixture answers before the new room's
                            // defaults are applied.
                            ClearBathFullFixtures();
                            switch (newRoomType)
                            {
                                case GroupingType.Living:
                                    ClearCounterVanityTops();
                                    ClearCabinetFeatures();
                                    break;

                                case GroupingType.Kitchen:
                                    ApplyKitchenDefaults(true);
                                    break;
                            }
                            break;

                        case GroupingType.Kitchen:
                            // Leaving a kitchen drops the appliance answers before the new room's
                            // defaults are applied.
                            ClearKitchenAppliances();
                            switch (newRoomType)
                            {
                                case GroupingType.Living:
                                    ClearCounterVanityTops();
                                    ClearCabinetFeatures();
                                    break;

                                case GroupingType.Bathroom:
                                    ApplyBathFullDefaults(true);
                                    break;
                            }
                            break;
                    }

                    _oldRoomType = newRoomType;
                }
            }

            SetChanged();
        }

        private void ClearCounterVanityTops()
        {
            _countertopAnswers.Clear();
        }

        private void ClearCabinetFeatures()
        {
            _cabinetFeaturesAnswers.Clear();
        }

        private void ClearBathFullFixtures()
        {
            _bathroomFixtureAnswers.Clear();
        }

        private void ClearKitchenAppliances()
        {
            _kitchenAppliancesAnswers.Clear();
        }

        /// <summary>
        /// Records the selection on focus, so the handler can tell which room the user is switching
        /// away from.
        /// </summary>
        private void _cmbType_Enter(object sender, System.EventArgs e)
        {
            _oldRoomType = GetCurrentRoomTypeInfo().GroupingType;
        }

        private void _upDownYearBuilt_Spinner2ValueChanged(object sender, EventArgs e)
        {
            HandleYearBuiltChanged();
            SetChanged();
        }
        /// <summary>
        /// Example: with _canShowErrorIcons true and a year below _xvMinYear, the icon shows "Year
        /// Built is invalid". Every other case clears it, including when error icons are turned
        /// off.
        /// </summary>
        private void HandleYearBuiltChanged()
        {
            int year = _upDownYearBuilt.Value;
            if (_canShowErrorIcons)
            {
                if (year < _xvMinYear)
                {
                    SetErrorYearBuilt("Year Built is invalid");
                    return;
                }
            }

            SetErrorYearBuilt("");
        }

        /// <summary>
        /// ID 0 focuses the year spinner. IDs 1 through 7 open the more-detail dialog and pass the
        /// ID on as the control to focus. Any other ID does nothing and returns false, so the
        /// caller knows focus was not placed.
        /// </summary>
        public bool SetFocus(int controlID)
        {
            switch (controlID)
            {
                case 0: // Year Built
                    _upDownYearBuilt.Focus();
                    return true;

                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                    CreateAndOpenMoreDetail(controlID);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Roof type changes only raise the change event; the roof answers are rebuilt from the
        /// combo when GetRoofTypeTag is called.
        /// </summary>
        private void _cmbRoofType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetChanged();
        }

        /// <summary>
        /// The single point that raises SiteBuiltAttachmentItemChanged; the _initializing check
        /// keeps loading from looking like user edits.
        /// </summary>
        private void SetChanged()
        {
            if (!_initializing)
            {
                EventHandler evt = SiteBuiltAttachmentItemChanged;
                if (evt != null)
                {
                    evt(this, new EventArgs());
                }
            }
        }
    }
}
