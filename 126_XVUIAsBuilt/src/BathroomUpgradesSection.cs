/*
 * A Windows Forms user control for the bathroom-upgrade part of an as-built document, with seven
 * item-replacement rows, two new-feature groups and a notes box. Initialize must run first: it
 * stores the data and writer objects and subscribes every editable child to OnDataChanged.
 * LoadData fills the children from the BathroomsDoc reached through NewXVDoc.AsBuiltDoc, and
 * SaveData writes them back to the same document in the same order. While loading, the _onLoad
 * flag stops OnDataChanged from marking the writer changed. A size change in any child reruns
 * LayoutControls, which restacks the rows, and ValidateData merges the errors of the nine child
 * groups into one PageErrorInfo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace XV.UI.AsBuilt {
    /// <summary>
    /// A page control that also takes error-focus requests through IErrorFocusControl. Its child
    /// groups do their own editing and validation, and this class coordinates them.
    /// </summary>
    public class BathroomUpgradesSection : System.Windows.Forms.UserControl, IPage, IErrorFocusControl {
        /// <summary>
        /// Pixel gap that LayoutControls places between groups. For example, a bidet row ending at
        /// 197 puts the vanity-tops instruction label at 201.
        /// </summary>
        private const int SECTION_VERTICAL_SPACING = 4;

        /// <summary>
        /// Holds the last value given to ShowErrorIcons, which the setter also pushes down to each
        /// child group.
        /// </summary>
        private bool _showErrorIcons = false;
        /// <summary>
        /// These stay null until Initialize runs. LoadData, SaveData and OnDataChanged use them
        /// without a null check, so they must not run before Initialize.
        /// </summary>
        private XVDataAB _pXVData = null;
        /// <summary>
        /// Writer whose IsReadOnly value decides whether LoadData enables the fields. Its
        /// SetChanged method records user edits.
        /// </summary>
        private XVWriterAB _pXVWrit = null;

        // variables used so we can lock the datachanged event when fields are loaded
        private bool _onLoad = false;

        /// <summary>
        /// The overall-quality label and combo are hidden by the designer. LoadData clears the
        /// combo's items, SetEnabled toggles it, and SetFocusTo focuses it.
        /// </summary>
        private System.Windows.Forms.Label _labelOverallQuality;
        private System.Windows.Forms.ComboBox _comboBoxQuality;
        private System.Windows.Forms.Label _labelQuantityInstructions;
        private System.Windows.Forms.Label _labelOriginalItem;
        private System.Windows.Forms.Label _labelQuantityReplaced;
        private System.Windows.Forms.Label _labelReplacedWith;
        private System.Windows.Forms.Label _labelQuality;
        /// <summary>
        /// The seven replacement rows are stacked by LayoutControls in this order: sinks, bathtub,
        /// shower, commode, bidet, vanity tops, vanity cabinet.
        /// </summary>
        private ItemReplacementGroupControl _irgControlSinks;
        private ItemReplacementGroupControl _irgControlBathtub;
        private ItemReplacementGroupControl _irgControlShower;
        private ItemReplacementGroupControl _irgControlCommode;
        private ItemReplacementGroupControl _irgControlBidet;
        private System.Windows.Forms.Label _labelVanityTopsInstructions;
        private ItemReplacementGroupControl _irgControlVanityTops;
        private ItemReplacementGroupControl _irgControlVanityCabinet;
        /// <summary>
        /// Feature groups placed below the vanity rows. The designer turns quantity on for the
        /// other-features group only.
        /// </summary>
        private NewFeatureGroupControl _nfgNewVanityFeatures;
        private NewFeatureGroupControl _nfgOtherFeatures;
        private System.Windows.Forms.Label _labelNotes;
        private System.Windows.Forms.TextBox _textBoxNotes;
        private System.Windows.Forms.ErrorProvider _errorProviderQuality;

        /// <summary>
        /// Designer container that owns the error provider. Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // general constructor
        public BathroomUpgradesSection() {
            // Double buffering, together with painting everything in WM_PAINT, reduces flicker
            // when the stacked rows move or resize.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            // M3 Memo 3.2.2 - prior to performing any other operations on the control, run it through the language replacer.
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Attaches the data and writer objects and hooks up the data changed handlers.
        /// </summary>
        public void Initialize(XVDataAB xvData, XVWriterAB xvWrit) {
            // Keep these references for later Load, Save and change-tracking calls.
            _pXVData = xvData;
            _pXVWrit = xvWrit;

            // add data changed event handlers for any fields that need to change when the data is modified
            _comboBoxQuality.SelectedIndexChanged += new EventHandler(this.OnDataChanged);

            // TextChanged fires on each keystroke, so every edit to the notes calls SetChanged
            // unless a load is in progress.
            _textBoxNotes.TextChanged += new EventHandler(this.OnDataChanged);

            // Each call to Initialize adds these handlers again. Calling it twice would run
            // OnDataChanged twice for each change.
            _irgControlSinks.DataChanged += new EventHandler(this.OnDataChanged);
            _irgControlBathtub.DataChanged += new EventHandler(this.OnDataChanged);
            _irgControlShower.DataChanged += new EventHandler(this.OnDataChanged);
            _irgControlCommode.DataChanged += new EventHandler(this.OnDataChanged);
            _irgControlBidet.DataChanged += new EventHandler(this.OnDataChanged);
            _irgControlVanityTops.DataChanged += new EventHandler(this.OnDataChanged);
            _irgControlVanityCabinet.DataChanged += new EventHandler(this.OnDataChanged);

            _nfgNewVanityFeatures.DataChanged += new EventHandler(this.OnDataChanged);
            _nfgOtherFeatures.DataChanged += new EventHandler(this.OnDataChanged);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Managed components are released only when disposing is true, not on the finalizer
            // path.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BathroomUpgradesSection));
            this._labelOverallQuality = new System.Windows.Forms.Label();
            this._comboBoxQuality = new System.Windows.Forms.ComboBox();
            this._labelQuantityInstructions = new System.Windows.Forms.Label();
            this._labelOriginalItem = new System.Windows.Forms.Label();
            this._labelQuantityReplaced = new System.Windows.Forms.Label();
            this._labelReplacedWith = new System.Windows.Forms.Label();
            this._labelQuality = new System.Windows.Forms.Label();
            this._labelVanityTopsInstructions = new System.Windows.Forms.Label();
            this._labelNotes = new System.Windows.Forms.Label();
            this._textBoxNotes = new System.Windows.Forms.TextBox();
            this._errorProviderQuality = new System.Windows.Forms.ErrorProvider(this.components);
            this._nfgOtherFeatures = new XV.UI.AsBuilt.NewFeatureGroupControl();
            this._nfgNewVanityFeatures = new XV.UI.AsBuilt.NewFeatureGroupControl();
            this._irgControlVanityCabinet = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            this._irgControlVanityTops = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            this._irgControlBidet = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            this._irgControlCommode = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            this._irgControlShower = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            this._irgControlBathtub = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            this._irgControlSinks = new XV.UI.AsBuilt.ItemReplacementGroupControl();
            ((System.ComponentModel.ISupportInitialize)(this._errorProviderQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelOverallQuality
            // 
            this._labelOverallQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelOverallQuality.Location = new System.Drawing.Point(8, 28);
            this._labelOverallQuality.Name = "_labelOverallQuality";
            this._labelOverallQuality.Size = new System.Drawing.Size(232, 16);
            this._labelOverallQuality.TabIndex = 0;
            this._labelOverallQuality.Text = "The overall quality of the bathrooms as built:";
            this._labelOverallQuality.Visible = false;
            // 
            // _comboBoxQuality
            // 
            this._comboBoxQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._comboBoxQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._comboBoxQuality.Location = new System.Drawing.Point(240, 24);
            this._comboBoxQuality.Name = "_comboBoxQuality";
            this._comboBoxQuality.Size = new System.Drawing.Size(128, 21);
            this._comboBoxQuality.TabIndex = 1;
            this._comboBoxQuality.Visible = false;
            // 
            // _labelQuantityInstructions
            // 
            this._labelQuantityInstructions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelQuantityInstructions.Location = new System.Drawing.Point(8, 4);
            this._labelQuantityInstructions.Name = "_labelQuantityInstructions";
            this._labelQuantityInstructions.Size = new System.Drawing.Size(728, 16);
            this._labelQuantityInstructions.TabIndex = 2;
            this._labelQuantityInstructions.Text = "Use the Quantity field to enter the number of each item that has been upgraded in" +
    " all bathrooms";
            // 
            // _labelOriginalItem
            // 
            this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelOriginalItem.Location = new System.Drawing.Point(160, 33);
            this._labelOriginalItem.Name = "_labelOriginalItem";
            this._labelOriginalItem.Size = new System.Drawing.Size(130, 16);
            this._labelOriginalItem.TabIndex = 3;
            this._labelOriginalItem.Text = "Original Item";
            this._labelOriginalItem.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _labelQuantityReplaced
            // 
            this._labelQuantityReplaced.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelQuantityReplaced.Location = new System.Drawing.Point(385, 21);
            this._labelQuantityReplaced.Name = "_labelQuantityReplaced";
            this._labelQuantityReplaced.Size = new System.Drawing.Size(82, 28);
            this._labelQuantityReplaced.TabIndex = 4;
            this._labelQuantityReplaced.Text = "Quantity Replaced";
            this._labelQuantityReplaced.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // _labelReplacedWith
            // 
            this._labelReplacedWith.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelReplacedWith.Location = new System.Drawing.Point(467, 33);
            this._labelReplacedWith.Name = "_labelReplacedWith";
            this._labelReplacedWith.Size = new System.Drawing.Size(117, 16);
            this._labelReplacedWith.TabIndex = 5;
            this._labelReplacedWith.Text = "Replaced With";
            this._labelReplacedWith.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // _labelQuality
            // 
            this._labelQuality.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelQuality.Location = new System.Drawing.Point(628, 33);
            this._labelQuality.Name = "_labelQuality";
            this._labelQuality.Size = new System.Drawing.Size(76, 16);
            this._labelQuality.TabIndex = 6;
            this._labelQuality.Text = "Quality";
            this._labelQuality.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._labelQuality.Visible = false;
            // 
            // _labelVanityTopsInstructions
            // 
            this._labelVanityTopsInstructions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelVanityTopsInstructions.Location = new System.Drawing.Point(8, 192);
            this._labelVanityTopsInstructions.Name = "_labelVanityTopsInstructions";
            this._labelVanityTopsInstructions.Size = new System.Drawing.Size(728, 16);
            this._labelVanityTopsInstructions.TabIndex = 13;
            this._labelVanityTopsInstructions.Text = "For Vanity tops and cabinet upgrades, enter the total lineal feet of what was repl" +
    "aced in the quantity field";
            // 
            // _labelNotes
            // 
            this._labelNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._labelNotes.Location = new System.Drawing.Point(8, 330);
            this._labelNotes.Name = "_labelNotes";
            this._labelNotes.Size = new System.Drawing.Size(65, 23);
            this._labelNotes.TabIndex = 18;
            this._labelNotes.Text = "Notes:";
            // 
            // _textBoxNotes
            // 
            this._textBoxNotes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._textBoxNotes.Location = new System.Drawing.Point(79, 330);
            this._textBoxNotes.Multiline = true;
            this._textBoxNotes.Name = "_textBoxNotes";
            this._textBoxNotes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this._textBoxNotes.Size = new System.Drawing.Size(657, 84);
            this._textBoxNotes.TabIndex = 19;
            // 
            // _errorProviderQuality
            // 
            this._errorProviderQuality.ContainerControl = this;
            // 
            // _nfgOtherFeatures
            // 
            this._nfgOtherFeatures.CheckBoxWidth = 164;
            this._nfgOtherFeatures.LabelColumnWidth = 200;
            this._nfgOtherFeatures.LabelText = "Other Features Added:";
            this._nfgOtherFeatures.Location = new System.Drawing.Point(8, 298);
            this._nfgOtherFeatures.Name = "_nfgOtherFeatures";
            this._nfgOtherFeatures.ShowErrorIcons = false;
            this._nfgOtherFeatures.ShowLabelText = true;
            this._nfgOtherFeatures.ShowQuality = false;
            this._nfgOtherFeatures.ShowQuantity = true;
            this._nfgOtherFeatures.Size = new System.Drawing.Size(728, 32);
            this._nfgOtherFeatures.TabIndex = 17;
            this._nfgOtherFeatures.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _nfgNewVanityFeatures
            // 
            this._nfgNewVanityFeatures.CheckBoxWidth = 164;
            this._nfgNewVanityFeatures.LabelColumnWidth = 200;
            this._nfgNewVanityFeatures.LabelText = "New Vanity Features Added:";
            this._nfgNewVanityFeatures.Location = new System.Drawing.Point(8, 266);
            this._nfgNewVanityFeatures.Name = "_nfgNewVanityFeatures";
            this._nfgNewVanityFeatures.ShowErrorIcons = false;
            this._nfgNewVanityFeatures.ShowLabelText = true;
            this._nfgNewVanityFeatures.ShowQuality = false;
            this._nfgNewVanityFeatures.ShowQuantity = false;
            this._nfgNewVanityFeatures.Size = new System.Drawing.Size(764, 32);
            this._nfgNewVanityFeatures.TabIndex = 16;
            this._nfgNewVanityFeatures.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlVanityCabinet
            // 
            this._irgControlVanityCabinet.CheckBoxText = "";
            this._irgControlVanityCabinet.DisplayText = "Vanity Cabinets:";
            this._irgControlVanityCabinet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlVanityCabinet.LabelWidth = 150;
            this._irgControlVanityCabinet.Location = new System.Drawing.Point(8, 238);
            this._irgControlVanityCabinet.MaxQuantity = 9999;
            this._irgControlVanityCabinet.Name = "_irgControlVanityCabinet";
            this._irgControlVanityCabinet.OriginalItemWidth = 235;
            this._irgControlVanityCabinet.PercentVisible = false;
            this._irgControlVanityCabinet.QualityVisible = false;
            this._irgControlVanityCabinet.QuantityVisible = true;
            this._irgControlVanityCabinet.ReplacementItemVisible = true;
            this._irgControlVanityCabinet.ReplacementItemWidth = 235;
            this._irgControlVanityCabinet.ShowErrorIcons = false;
            this._irgControlVanityCabinet.Size = new System.Drawing.Size(767, 29);
            this._irgControlVanityCabinet.TabIndex = 15;
            this._irgControlVanityCabinet.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlVanityTops
            // 
            this._irgControlVanityTops.CheckBoxText = "";
            this._irgControlVanityTops.DisplayText = "Vanity Tops:";
            this._irgControlVanityTops.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlVanityTops.LabelWidth = 150;
            this._irgControlVanityTops.Location = new System.Drawing.Point(8, 210);
            this._irgControlVanityTops.MaxQuantity = 9999;
            this._irgControlVanityTops.Name = "_irgControlVanityTops";
            this._irgControlVanityTops.OriginalItemWidth = 235;
            this._irgControlVanityTops.PercentVisible = false;
            this._irgControlVanityTops.QualityVisible = false;
            this._irgControlVanityTops.QuantityVisible = true;
            this._irgControlVanityTops.ReplacementItemVisible = true;
            this._irgControlVanityTops.ReplacementItemWidth = 235;
            this._irgControlVanityTops.ShowErrorIcons = false;
            this._irgControlVanityTops.Size = new System.Drawing.Size(767, 29);
            this._irgControlVanityTops.TabIndex = 14;
            this._irgControlVanityTops.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlBidet
            // 
            this._irgControlBidet.CheckBoxText = "";
            this._irgControlBidet.DisplayText = "Bidets:";
            this._irgControlBidet.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlBidet.LabelWidth = 150;
            this._irgControlBidet.Location = new System.Drawing.Point(8, 164);
            this._irgControlBidet.MaxQuantity = 100;
            this._irgControlBidet.Name = "_irgControlBidet";
            this._irgControlBidet.OriginalItemWidth = 235;
            this._irgControlBidet.PercentVisible = false;
            this._irgControlBidet.QualityVisible = false;
            this._irgControlBidet.QuantityVisible = true;
            this._irgControlBidet.ReplacementItemVisible = true;
            this._irgControlBidet.ReplacementItemWidth = 235;
            this._irgControlBidet.ShowErrorIcons = false;
            this._irgControlBidet.Size = new System.Drawing.Size(767, 29);
            this._irgControlBidet.TabIndex = 12;
            this._irgControlBidet.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlCommode
            // 
            this._irgControlCommode.CheckBoxText = "";
            this._irgControlCommode.DisplayText = "Commodes:";
            this._irgControlCommode.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlCommode.LabelWidth = 150;
            this._irgControlCommode.Location = new System.Drawing.Point(8, 136);
            this._irgControlCommode.MaxQuantity = 100;
            this._irgControlCommode.Name = "_irgControlCommode";
            this._irgControlCommode.OriginalItemWidth = 235;
            this._irgControlCommode.PercentVisible = false;
            this._irgControlCommode.QualityVisible = false;
            this._irgControlCommode.QuantityVisible = true;
            this._irgControlCommode.ReplacementItemVisible = true;
            this._irgControlCommode.ReplacementItemWidth = 235;
            this._irgControlCommode.ShowErrorIcons = false;
            this._irgControlCommode.Size = new System.Drawing.Size(767, 29);
            this._irgControlCommode.TabIndex = 11;
            this._irgControlCommode.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlShower
            // 
            this._irgControlShower.CheckBoxText = "";
            this._irgControlShower.DisplayText = "Separate Showers:";
            this._irgControlShower.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlShower.LabelWidth = 150;
            this._irgControlShower.Location = new System.Drawing.Point(8, 108);
            this._irgControlShower.MaxQuantity = 100;
            this._irgControlShower.Name = "_irgControlShower";
            this._irgControlShower.OriginalItemWidth = 235;
            this._irgControlShower.PercentVisible = false;
            this._irgControlShower.QualityVisible = false;
            this._irgControlShower.QuantityVisible = true;
            this._irgControlShower.ReplacementItemVisible = true;
            this._irgControlShower.ReplacementItemWidth = 235;
            this._irgControlShower.ShowErrorIcons = false;
            this._irgControlShower.Size = new System.Drawing.Size(767, 29);
            this._irgControlShower.TabIndex = 10;
            this._irgControlShower.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlBathtub
            // 
            this._irgControlBathtub.CheckBoxText = "";
            this._irgControlBathtub.DisplayText = "Bathtubs:";
            this._irgControlBathtub.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlBathtub.LabelWidth = 150;
            this._irgControlBathtub.Location = new System.Drawing.Point(8, 80);
            this._irgControlBathtub.MaxQuantity = 100;
            this._irgControlBathtub.Name = "_irgControlBathtub";
            this._irgControlBathtub.OriginalItemWidth = 235;
            this._irgControlBathtub.PercentVisible = false;
            this._irgControlBathtub.QualityVisible = false;
            this._irgControlBathtub.QuantityVisible = true;
            this._irgControlBathtub.ReplacementItemVisible = true;
            this._irgControlBathtub.ReplacementItemWidth = 235;
            this._irgControlBathtub.ShowErrorIcons = false;
            this._irgControlBathtub.Size = new System.Drawing.Size(767, 29);
            this._irgControlBathtub.TabIndex = 9;
            this._irgControlBathtub.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // _irgControlSinks
            // 
            this._irgControlSinks.CheckBoxText = "";
            this._irgControlSinks.DisplayText = "Sinks:";
            this._irgControlSinks.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this._irgControlSinks.LabelWidth = 150;
            this._irgControlSinks.Location = new System.Drawing.Point(8, 52);
            this._irgControlSinks.MaxQuantity = 100;
            this._irgControlSinks.Name = "_irgControlSinks";
            this._irgControlSinks.OriginalItemWidth = 235;
            this._irgControlSinks.PercentVisible = false;
            this._irgControlSinks.QualityVisible = false;
            this._irgControlSinks.QuantityVisible = true;
            this._irgControlSinks.ReplacementItemVisible = true;
            this._irgControlSinks.ReplacementItemWidth = 235;
            this._irgControlSinks.ShowErrorIcons = false;
            this._irgControlSinks.Size = new System.Drawing.Size(767, 29);
            this._irgControlSinks.TabIndex = 8;
            this._irgControlSinks.SizeChanged += new System.EventHandler(this.ChildControl_SizeChanged);
            // 
            // BathroomUpgradesSection
            // 
            this.Controls.Add(this._textBoxNotes);
            this.Controls.Add(this._labelNotes);
            this.Controls.Add(this._nfgOtherFeatures);
            this.Controls.Add(this._nfgNewVanityFeatures);
            this.Controls.Add(this._irgControlVanityCabinet);
            this.Controls.Add(this._irgControlVanityTops);
            this.Controls.Add(this._labelVanityTopsInstructions);
            this.Controls.Add(this._irgControlBidet);
            this.Controls.Add(this._irgControlCommode);
            this.Controls.Add(this._irgControlShower);
            this.Controls.Add(this._irgControlBathtub);
            this.Controls.Add(this._irgControlSinks);
            this.Controls.Add(this._labelQuality);
            this.Controls.Add(this._labelReplacedWith);
            this.Controls.Add(this._labelQuantityReplaced);
            this.Controls.Add(this._labelOriginalItem);
            this.Controls.Add(this._labelQuantityInstructions);
            this.Controls.Add(this._comboBoxQuality);
            this.Controls.Add(this._labelOverallQuality);
            this.Name = "BathroomUpgradesSection";
            this.Size = new System.Drawing.Size(775, 426);
            ((System.ComponentModel.ISupportInitialize)(this._errorProviderQuality)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Any child that grows or shrinks, for example when a row adds lines, reflows the whole
        /// section.
        /// </summary>
        private void ChildControl_SizeChanged(object sender, System.EventArgs e) {
            LayoutControls();
        }

        /// <summary>
        /// Keeps the sinks row at its designer top and chains each later element to the bottom of
        /// the one above it. Replacement rows touch each other, and groups are separated by
        /// SECTION_VERTICAL_SPACING. With designer sizes, sinks 52+29 ends at 81, bidet ends at
        /// 197, the label sits at 201–217, vanity tops starts at 221, cabinet ends at 279, new
        /// vanity features sits at 283–315, other features at 319–351, and notes starts at 355.
        /// </summary>
        private void LayoutControls() {
            _irgControlBathtub.Top = _irgControlSinks.Bottom;
            _irgControlShower.Top = _irgControlBathtub.Bottom;
            _irgControlCommode.Top = _irgControlShower.Bottom;
            _irgControlBidet.Top = _irgControlCommode.Bottom;

            _labelVanityTopsInstructions.Top = _irgControlBidet.Bottom + SECTION_VERTICAL_SPACING;

            _irgControlVanityTops.Top = _labelVanityTopsInstructions.Bottom + SECTION_VERTICAL_SPACING;
            _irgControlVanityCabinet.Top = _irgControlVanityTops.Bottom;

            _nfgNewVanityFeatures.Top = _irgControlVanityCabinet.Bottom + SECTION_VERTICAL_SPACING;
            _nfgOtherFeatures.Top = _nfgNewVanityFeatures.Bottom + SECTION_VERTICAL_SPACING;

            _labelNotes.Top = _nfgOtherFeatures.Bottom + SECTION_VERTICAL_SPACING;
            // The notes text box shares the label's top, so both sit on one row.
            _textBoxNotes.Top = _labelNotes.Top;

            // The control's height ends at the notes box. In the example above that is 355 + 84 =
            // 439.
            this.Height = _textBoxNotes.Bottom;
        }

        /// <summary>
        /// Builds a chain of errors. The first non-null section becomes the head, and later ones
        /// are appended to it with AddToList. A null section returns info unchanged. The first
        /// section's object is therefore the one that later sections are added to.
        /// </summary>
        private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section) {
            if (section != null) {
                if (info == null) {
                    info = section;
                }
                else {
                    info.AddToList(section);
                }
            }
            return info;
        }

        /// <summary>
        /// Sets the quality combo and the notes box directly. Each child group applies the enabled
        /// state to its own inner controls through its SetEnabled.
        /// </summary>
        private void SetEnabled(bool enabled) {
            _comboBoxQuality.Enabled = enabled;
            _irgControlBathtub.SetEnabled(enabled);
            _irgControlBidet.SetEnabled(enabled);
            _irgControlCommode.SetEnabled(enabled);
            _irgControlShower.SetEnabled(enabled);
            _irgControlSinks.SetEnabled(enabled);
            _irgControlVanityCabinet.SetEnabled(enabled);
            _irgControlVanityTops.SetEnabled(enabled);
            _nfgNewVanityFeatures.SetEnabled(enabled);
            _nfgOtherFeatures.SetEnabled(enabled);
            _textBoxNotes.Enabled = enabled;
        }

        #region IPage Members

        /// <summary>
        /// True when any of the nine child groups reports data. The notes box and quality combo are
        /// not considered, so a page with only notes counts as empty.
        /// </summary>
        public bool HasData {
            get {
                return (_irgControlSinks.HasData || _irgControlBathtub.HasData || _irgControlShower.HasData || _irgControlCommode.HasData
                    || _irgControlBidet.HasData || _irgControlVanityTops.HasData || _irgControlVanityCabinet.HasData || _nfgNewVanityFeatures.HasData
                    || _nfgOtherFeatures.HasData);
            }
        }

        /// <summary>
        /// The setter passes the flag to all nine child groups but does not affect
        /// _errorProviderQuality.
        /// </summary>
        public bool ShowErrorIcons {
            get { return _showErrorIcons; }
            set {
                _showErrorIcons = value;
                _irgControlSinks.ShowErrorIcons = value;
                _irgControlBathtub.ShowErrorIcons = value;
                _irgControlShower.ShowErrorIcons = value;
                _irgControlCommode.ShowErrorIcons = value;
                _irgControlBidet.ShowErrorIcons = value;
                _irgControlVanityTops.ShowErrorIcons = value;
                _irgControlVanityCabinet.ShowErrorIcons = value;
                _nfgNewVanityFeatures.ShowErrorIcons = value;
                _nfgOtherFeatures.ShowErrorIcons = value;
            }
        }

        /// <summary>
        /// Returns null when HasData is false, so an untouched section never reports errors.
        /// Otherwise it validates each child with the given page ID and null, null, 0 for the other
        /// arguments. Errors are appended from sinks down to other features, matching the on-screen
        /// order.
        /// </summary>
        public PageErrorInfo ValidateData(int pageID) {
            // if there is no data to verify, do not return any errors
            if (HasData == false) {
                return null;
            }

            PageErrorInfo errorInfo = null;
            PageErrorInfo sectionInfo;

            sectionInfo = _irgControlSinks.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _irgControlBathtub.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _irgControlShower.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _irgControlCommode.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _irgControlBidet.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _irgControlVanityTops.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _irgControlVanityCabinet.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _nfgNewVanityFeatures.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            sectionInfo = _nfgOtherFeatures.ValidateData(pageID, null, null, 0);
            if (sectionInfo != null) {
                errorInfo = AddErrorInfo(errorInfo, sectionInfo);
            }

            // return the combined errors for the page
            return errorInfo;
        }

        #endregion

        #region IErrorFocusControl Members

        /// <summary>
        /// All three arguments are ignored. Focus always goes to the quality combo box.
        /// </summary>
        public void SetFocusTo(string kitchenID, int controlID, int subcontrolID) {
            _comboBoxQuality.Focus();
        }

        #endregion

        /// <summary>
        /// _onLoad is set before any field is filled, so DataChanged and TextChanged events raised
        /// while populating do not call SetChanged. There is no try/finally, so an exception during
        /// loading leaves _onLoad true, and later edits then skip SetChanged.
        /// </summary>
        public void LoadData() {
            _onLoad = true;

            // A null document at any step of this path throws before any field is loaded.
            XVDoc xvDoc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
            BathroomsDoc bathroomsDoc = asBuiltDoc.BathroomsDoc;

            var quality = bathroomsDoc.Quality;

            _comboBoxQuality.Items.Clear();

            // Each helper fills its group's picklist choices first and then the saved values, so
            // the saved values can match an entry already in the list.
            LoadSinksData(bathroomsDoc);
            LoadBathtubData(bathroomsDoc);
            LoadShowerData(bathroomsDoc);
            LoadCommodeData(bathroomsDoc);
            LoadBidetData(bathroomsDoc);
            LoadVanityTopsData(bathroomsDoc);
            LoadVanityCabinetData(bathroomsDoc);
            LoadNewVanityFeaturesData(bathroomsDoc);
            LoadOtherFeaturesData(bathroomsDoc);

            // Setting Text raises TextChanged, which _onLoad suppresses here.
            _textBoxNotes.Text = bathroomsDoc.Notes;

            // if readonly, disable all fields so they cannot be changed
            if (_pXVWrit.IsReadOnly == true) {
                SetEnabled(false);
            }
            else {
                SetEnabled(true);
            }

            _onLoad = false;
        }

        /// <summary>
        /// LoadIRGroupSelections fills the sink choices for the Sink question section even when
        /// pBathroomsDoc is null. Saved quantities and items come from SinkItemsDoc only when the
        /// document exists. The next six loaders follow the same pattern.
        /// </summary>
        private void LoadSinksData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Sink, _irgControlSinks, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.SinkItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlSinks, _pXVWrit);
            }
        }

        private void LoadBathtubData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Bathtub, _irgControlBathtub, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.BathtubItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlBathtub, _pXVWrit);
            }
        }

        private void LoadShowerData(BathroomsDoc pBathroomsDoc) {
            // The shower row reads the SeparateShower question section and SeparateShowerItemsDoc.
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.SeparateShower, _irgControlShower, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.SeparateShowerItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlShower, _pXVWrit);
            }
        }

        private void LoadCommodeData(BathroomsDoc pBathroomsDoc) {
            // The commode row uses the Toilet question section but reads CommodeItemsDoc.
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Toilet, _irgControlCommode, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.CommodeItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlCommode, _pXVWrit);
            }
        }

        private void LoadBidetData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.Bidet, _irgControlBidet, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.BidetItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlBidet, _pXVWrit);
            }
        }

        private void LoadVanityTopsData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.VanityTops, _irgControlVanityTops, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.VanityTopsItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlVanityTops, _pXVWrit);
            }
        }

        private void LoadVanityCabinetData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadIRGroupSelections((int)XVDataAB.ABQuestionSection.VanityCabinets, _irgControlVanityCabinet, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVReplItemsDoc itemsDoc = pBathroomsDoc.VanityCabinetItemsDoc;
                WorksheetAB.LoadIRGroupFromReplItemsDoc(itemsDoc, _irgControlVanityCabinet, _pXVWrit);
            }
        }

        /// <summary>
        /// Feature groups use the new-feature helpers. LoadNewFeaturesFromDoc is given no writer,
        /// unlike the replacement-row loader.
        /// </summary>
        private void LoadNewVanityFeaturesData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadNFGroupSelections((int)XVDataAB.ABQuestionSection.NewVanityFeatures, _nfgNewVanityFeatures, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVNewFeaturesDoc featuresDoc = pBathroomsDoc.NewVanityFeaturesDoc;
                WorksheetAB.LoadNewFeaturesFromDoc(featuresDoc, _nfgNewVanityFeatures);
            }
        }

        private void LoadOtherFeaturesData(BathroomsDoc pBathroomsDoc) {
            WorksheetAB.LoadNFGroupSelections((int)XVDataAB.ABQuestionSection.OtherFeaturesAdded, _nfgOtherFeatures, _pXVData, _pXVWrit);

            if (pBathroomsDoc != null) {
                XVNewFeaturesDoc featuresDoc = pBathroomsDoc.OtherFeaturesDoc;
                WorksheetAB.LoadNewFeaturesFromDoc(featuresDoc, _nfgOtherFeatures);
            }
        }

        #region IPage Members

        public void SetFocus() {
            this.Focus();
        }

        public void ClearData() {
        }

        #endregion

        #region IPage Members

        /// <summary>
        /// Writes every group back in load order, then the notes, even when the writer is
        /// read-only. clearPicklists reaches only the seven replacement rows. bathroomsDoc is
        /// dereferenced without the null checks that the load helpers use.
        /// </summary>
        public void SaveData(bool clearPicklists) {
            XVDoc xvDoc = _pXVData.NewXVDoc;
            XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
            BathroomsDoc bathroomsDoc = asBuiltDoc.BathroomsDoc;

            SaveSinksData(bathroomsDoc, clearPicklists);
            SaveBathtubData(bathroomsDoc, clearPicklists);
            SaveShowerData(bathroomsDoc, clearPicklists);
            SaveCommodeData(bathroomsDoc, clearPicklists);
            SaveBidetData(bathroomsDoc, clearPicklists);
            SaveVanityTopsData(bathroomsDoc, clearPicklists);
            SaveVanityCabinetData(bathroomsDoc, clearPicklists);
            SaveNewVanityFeaturesData(bathroomsDoc);
            SaveOtherFeaturesData(bathroomsDoc);

            bathroomsDoc.Notes = _textBoxNotes.Text;
        }

        /// <summary>
        /// Each save helper takes its matching items document from BathroomsDoc and lets
        /// WorksheetAB copy the row into it. The same pattern covers the other replacement rows.
        /// </summary>
        private void SaveSinksData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.SinkItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlSinks, clearPicklists, _pXVWrit);
        }

        private void SaveBathtubData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.BathtubItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlBathtub, clearPicklists, _pXVWrit);
        }

        private void SaveShowerData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.SeparateShowerItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlShower, clearPicklists, _pXVWrit);
        }

        private void SaveCommodeData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.CommodeItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlCommode, clearPicklists, _pXVWrit);
        }

        private void SaveBidetData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.BidetItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlBidet, clearPicklists, _pXVWrit);
        }

        private void SaveVanityTopsData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.VanityTopsItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlVanityTops, clearPicklists, _pXVWrit);
        }

        private void SaveVanityCabinetData(BathroomsDoc pBathroomsDoc, bool clearPicklists) {
            XVReplItemsDoc itemsDoc = pBathroomsDoc.VanityCabinetItemsDoc;
            WorksheetAB.SaveIRGroupToReplItemsDoc(itemsDoc, _irgControlVanityCabinet, clearPicklists, _pXVWrit);
        }

        /// <summary>
        /// Feature groups are saved through SaveNewFeaturesToDoc, which receives the writer but has
        /// no clearPicklists argument.
        /// </summary>
        private void SaveNewVanityFeaturesData(BathroomsDoc pBathroomsDoc) {
            XVNewFeaturesDoc featuresDoc = pBathroomsDoc.NewVanityFeaturesDoc;
            WorksheetAB.SaveNewFeaturesToDoc(featuresDoc, _nfgNewVanityFeatures, _pXVWrit);
        }

        private void SaveOtherFeaturesData(BathroomsDoc pBathroomsDoc) {
            XVNewFeaturesDoc featuresDoc = pBathroomsDoc.OtherFeaturesDoc;
            WorksheetAB.SaveNewFeaturesToDoc(featuresDoc, _nfgOtherFeatures, _pXVWrit);
        }

        #endregion
        #region IPage Members

        /// <summary>
        /// Validates with page ID 0, which ValidateData passes to every child.
        /// </summary>
        public PageErrorInfo ValidatePage() {
            return ValidateData(0);
        }

        #endregion

        /// <summary>
        /// Shared handler for every subscribed child and the notes box. It marks the writer changed
        /// only outside LoadData.
        /// </summary>
        private void OnDataChanged(object sender, EventArgs e) {
            // if we are updating the control, do not mark the worksheet changed
            if (_onLoad == false) {
                _pXVWrit.SetChanged();
            }
        }
    }
}
