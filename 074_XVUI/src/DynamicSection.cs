/*
 * A user control that shows a card holding one or more picklists. Each picklist shares its index
 * with a label, a label-visibility flag, a section tag and a question section number kept in
 * parallel lists. The four-argument-plus-question Initialize registers the designer's label and
 * picklist as entry zero, so it must run before AddQuestion, which places each new picklist below
 * the last registered one. The resize properties switch each other off in pairs, and the constants
 * drive the layout math in ResetHeightToContents and SetPickListWidthToFit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XV.UI
{
	public partial class DynamicSection : UserControl
	{
        #region vars
        /// <summary>
        /// Height example for one 64-high picklist with a visible 13-high label: 10 + 64 + 13 = 87,
        /// plus 32 + 10, gives a control height of 129.
        /// </summary>
        const int HEADER_SPACE = 32;
        const int BOTTOM_SPACE = 10;
        const int SIDE_SPACE = 16;
        const int BETWEEN_SPACE = 8;

        /// <summary>
        /// Bounds used by SetPickListWidthToFit: at width 749 with a 424-wide picklist, the target
        /// of 733 is cut to 650, both inner widths grow by 113, and Left becomes 49.
        /// </summary>
        const int MAX_PICKLIST_WIDTH = 650;
        const int MIN_PICKLIST_WIDTH = 370;

        /// <summary>
        /// By default only the height follows the contents.
        /// </summary>
        bool _heightToContents = true;
        bool _widthToContents = false;
        bool _picklistWidthToFit = false;
        bool _picklistHeightToFit = false;

        /// <summary>
        /// Stays -1 until Initialize; it is passed on with DynamicSectionPicklistChanged.
        /// </summary>
        int _sectionIndex = -1;
        bool _isEnabled = true;

        // variables used to recursively skip re-setting of the height/width during recalcs
        bool _skipWidthResize = false;
        bool _skipHeightResize = false;

        string _sectionTag;
        string _header;

        /// <summary>
        /// These lists are indexed alike, one entry per picklist row.
        /// </summary>
        List<System.Windows.Forms.Label> _labels;
        System.Windows.Forms.Label _balconyLabel;
        List<bool> _labelsVisible;

        List<Core.UI.Picklist> _pickLists;
        BalconySection _balcony;
        List<String> _sectionTags;
        List<int> _questionSections;

        private Core.UI.Card _card;
        private Core.UI.Picklist _picklist;
        private System.Windows.Forms.Label _label;

        #endregion

        public DynamicSection()
        {
            InitializeComponent();
            global::Core.UI.LanguageReplacer.Replace(this);
            this._labels = new List<System.Windows.Forms.Label>();
            this._labelsVisible = new List<bool>();
            this._pickLists = new List<Core.UI.Picklist>();
            this._sectionTags = new List<string>();
            this._questionSections = new List<int>();
        }
        #region Initialization
        public void Initialize(int sectionIndex, string header, int questionSection, string sectionTag, bool isEnabled)
        {
            this._sectionIndex = sectionIndex;
            IsEnabled = isEnabled;

            if (header.Length == 0)
            {
                this._card.Text = sectionTag;
            }
            else
            {
                this._card.Text = header;
                this._label.Text = sectionTag;
            }
            this._header = header;

            this._sectionTag = sectionTag;
            // Registering the designer label and picklist as entry zero lets later AddQuestion
            // calls with the same tag add items to it.
            this.AddSectionTag(sectionTag);
            this.AddLabel(this._label);
            this.AddLabelVisible(true); 
            this.AddPickList(this._picklist);
            this.AddQuestionSection(questionSection);
        }

        /// <summary>
        /// For use when a card with no picklists is initialized.
        /// </summary>
        public void Initialize(int sectionIndex, string header, string sectionTag, bool isEnabled)
        {
            this._sectionIndex = sectionIndex;
            IsEnabled = isEnabled;

            if (header.Length == 0)
            {
                this._card.Text = sectionTag;
            }
            else
            {
                this._card.Text = header;
                this._label.Text = sectionTag;
            }

            this._header = header;

            this._sectionTag = sectionTag;
            this.AddSectionTag(sectionTag);
            this.AddLabel(this._label);
            this.AddLabelVisible(true);
            // This overload adds a label and tag but no picklist, so the designer picklist is
            // hidden when none is registered.
            if (this._pickLists.Count == 0)
            {
                this._picklist.Visible = false;
            }
        }

        public bool IsEnabled
        {
            get { return this._isEnabled; }
            // Only stored; AddPickList and AddBalcony read it when a control is added, so later
            // changes leave existing controls as they are.
            set 
            {
                this._isEnabled = value;
            }
        }

        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(DynamicSection));
            this._card = new global::Core.UI.Card();
            this._label = new System.Windows.Forms.Label();
            this._picklist = new global::Core.UI.Picklist();
            this._card.SuspendLayout();
            this.SuspendLayout();
            // 
            // _card
            // 
            this._card.AutoAdjustHeight = true;
            this._card.CardBackColor = System.Drawing.Color.White;
            this._card.CardForeColor = System.Drawing.Color.Empty;
            this._card.Collapsible = false;
            this._card.Controls.Add(this._label);
            this._card.Controls.Add(this._picklist);
            this._card.Dock = System.Windows.Forms.DockStyle.Fill;
            this._card.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._card.Location = new System.Drawing.Point(0, 0);
            this._card.Name = "_card";
            this._card.Size = new System.Drawing.Size(749, 160);
            this._card.TabIndex = 0;
            this._card.TabStop = false;
            this._card.UseMnemonic = false;
            // 
            // _label
            // 
            this._label.AutoSize = true;
            this._label.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label.Location = new System.Drawing.Point(8, 32);
            this._label.Name = "_label";
            this._label.Size = new System.Drawing.Size(160, 13);
            this._label.TabIndex = 1;
            this._label.Text = "__________";
            // 
            // _picklist
            // 
            this._picklist.AddRemoveButton = true;
            this._picklist.AddRemoveLeft = 377;
            this._picklist.AddRemoveSecondColumnLeft = 426;
            this._picklist.AllowPast100 = false;
            this._picklist.AllowUnder100 = false;
            this._picklist.AllowZero = true;
            this._picklist.AlternatingBackColor = System.Drawing.SystemColors.Control;
            this._picklist.CheckBox = true;
            this._picklist.CheckBoxLeft = 26;
            this._picklist.CheckBoxSecondColumnWidth = 152;
            this._picklist.CheckBoxWidth = 110;
            this._picklist.ComboBox = true;
            this._picklist.ComboBoxLeft = 141;
            this._picklist.ComboBoxSecondColumnLeft = 172;
            this._picklist.ComboBoxSecondColumnWidth = 152;
            this._picklist.ComboBoxWidth = 100;
            this._picklist.DistributePercentsOverGroupsOnly = false;
            this._picklist.Location = new System.Drawing.Point(16, 56);
            this._picklist.Name = "_picklist";
            this._picklist.NumberOfPicklistItems = 0;
            this._picklist.OneColumn = true;
            this._picklist.Percent = false;
            this._picklist.PercentSignSecondColumnLeft = 400;
            this._picklist.PicklistItemHeight = 25;
            this._picklist.SecondColumnLeft = 0;
            this._picklist.ShowErrorIcons = false;
            this._picklist.Size = new System.Drawing.Size(424, 64);
            this._picklist.SquareFootageSecondColumnLeft = 400;
            this._picklist.SuspendColumnProperties = false;
            this._picklist.SuspendTotalLabelsVisibilites = false;
            this._picklist.TabIndex = 0;
            this._picklist.UpDown = true;
            this._picklist.UpDownDecrement = 1;
            this._picklist.UpDownIncrement = 10;
            this._picklist.UpDownLeft = 280;
            this._picklist.UpDownMax = 100000;
            this._picklist.UpDownMaxLength = 7;
            this._picklist.UpDownMin = 0;
            this._picklist.UpDownSecondColumnLeft = 358;
            this._picklist.UpDownSecondColumnWidth = 42;
            this._picklist.UpDownUseCommas = true;
            this._picklist.UpDownWidth = 65;
            this._picklist.UseSecondColumnProperties = false;
            this._picklist.UseSystemColors = true;
            this._picklist.Resize += new System.EventHandler(this._picklist_Resize);
            // 
            // DynamicSection
            // 
            this.Controls.Add(this._card);
            this.Name = "DynamicSection";
            this.Size = new System.Drawing.Size(749, 160);
            this.LocationChanged += new System.EventHandler(this.DynamicSection_LocationChanged);
            this.Resize += new System.EventHandler(this.DynamicSection_Resize);
            this._card.ResumeLayout(false);
            this._card.PerformLayout();
            this.ResumeLayout(false);

        }		
        #endregion

        #region dynamically resize a section
        public bool ResizeWidthToContents
        {
            get { return this._widthToContents; }
            set
            {
                // Turning this on turns the conflicting mode off; that setter receives false, so
                // the calls do not loop.
                if (value)
                {
                    ResizePicklistWidthToFit = false;
                }
                this._widthToContents = value;
            }
        }

        public bool ResizeHeightToContents
        {
            get { return this._heightToContents; }
            set
            {
                if (value)
                {
                    ResizePicklistHeightToFit = false;
                }
                this._heightToContents = value;
            }
        }

        public bool ResizePicklistWidthToFit
        {
            get { return this._picklistWidthToFit; }
            set
            {
                if (value)
                {
                    ResizeWidthToContents = false;
                }
                this._picklistWidthToFit = value;
            }
        }

        /// <summary>
        /// Write-only, used here to keep height-to-fit and height-to-contents from both being on.
        /// </summary>
        private bool ResizePicklistHeightToFit
        {
            set
            {
                if (value)
                {
                    ResizeHeightToContents = false;
                }
                this._picklistHeightToFit = value;
            }
        }
        #endregion
    }
}
