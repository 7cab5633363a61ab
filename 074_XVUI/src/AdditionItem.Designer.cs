using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data.XVRes;	//This is where the XVRS resources live

namespace XV.UI
{
    /// <summary>
    /// Summary description for AdditionItem.
    /// </summary>
    public class AdditionItem : System.Windows.Forms.UserControl
    {
        const int BORDER_WIDTH = 5;
        public const int MAX_ADDITION_SQFT = 99999;

        private Core.UI.AsymSpinner2 _yearEdt;
        private Core.UI.AsymSpinner2 _sqftEdt;
        private System.Windows.Forms.Label _lblYear;
        private System.Windows.Forms.Label _lblSqft;
        private System.Windows.Forms.Label _lblStories;
        protected System.Windows.Forms.ComboBox _cmbStories;
        private System.Windows.Forms.TextBox _edtName;
        private LinkLabel _lblAddRemove;
        private Core.UI.MoreLessDetailButton _moreLessBtn;
        private int _homeYearBuilt = 0;
        //It is only true after the user has altered something
        private bool _itemEdited = false;
        public ErrorProvider _epYearBuilt;
        public ErrorProvider _epSF;
        public ErrorProvider _epStories;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public event AdditionItemDeleteClickedEventHandler AdditionItemDeleteClickedEvent;
        public event AdditionItemNameChangedEventHandler AdditionItemNameChangedEvent;

        private int _minYearCalcable = 1850;
        private bool _loading = true;

        public AdditionItem()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            InitializeComponent();
            Core.UI.LanguageReplacer.Replace( this );
            SetMaxYear();
            _sqftEdt.MaxValue = MAX_ADDITION_SQFT;
            _epYearBuilt.SetIconAlignment(_yearEdt, ErrorIconAlignment.MiddleLeft);
            _epSF.SetIconAlignment(_sqftEdt, ErrorIconAlignment.MiddleLeft);
            _epStories.SetIconAlignment(_cmbStories, ErrorIconAlignment.MiddleLeft);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionItem));
            this._yearEdt = new Core.UI.AsymSpinner2();
            this._lblYear = new System.Windows.Forms.Label();
            this._lblSqft = new System.Windows.Forms.Label();
            this._lblStories = new System.Windows.Forms.Label();
            this._sqftEdt = new Core.UI.AsymSpinner2();
            this._cmbStories = new System.Windows.Forms.ComboBox();
            this._edtName = new System.Windows.Forms.TextBox();
            this._lblAddRemove = new System.Windows.Forms.LinkLabel();
            this._moreLessBtn = new Core.UI.MoreLessDetailButton();
            this._epYearBuilt = new System.Windows.Forms.ErrorProvider(this.components);
            this._epSF = new System.Windows.Forms.ErrorProvider(this.components);
            this._epStories = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._epStories)).BeginInit();
            this.SuspendLayout();
            // 
            // _yearEdt
            // 
            this._yearEdt.Increment = 1;
            this._yearEdt.Location = new System.Drawing.Point(160, 36);
            this._yearEdt.MaxLength = 7;
            this._yearEdt.MaxValue = 3000;
            this._yearEdt.MinValue = 1600;
            this._yearEdt.Name = "_yearEdt";
            this._yearEdt.Size = new System.Drawing.Size(64, 23);
            this._yearEdt.TabIndex = 3;
            this._yearEdt.Value = 1600;
            this._yearEdt.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._yearEdt_Spinner2ValueChanged);
            this._yearEdt.Validating += new System.ComponentModel.CancelEventHandler(this._yearEdt_Validating);
            // 
            // _lblYear
            // 
            this._lblYear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblYear.Location = new System.Drawing.Point(42, 38);
            this._lblYear.Name = "_lblYear";
            this._lblYear.Size = new System.Drawing.Size(112, 25);
            this._lblYear.TabIndex = 1;
            this._lblYear.Text = "Year Built:";
            this._lblYear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblSqft
            // 
            this._lblSqft.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblSqft.Location = new System.Drawing.Point(42, 66);
            this._lblSqft.Name = "_lblSqft";
            this._lblSqft.Size = new System.Drawing.Size(112, 16);
            this._lblSqft.TabIndex = 2;
            this._lblSqft.Text = "Square Feet:";
            this._lblSqft.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblStories
            // 
            this._lblStories.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._lblStories.Location = new System.Drawing.Point(42, 94);
            this._lblStories.Name = "_lblStories";
            this._lblStories.Size = new System.Drawing.Size(112, 16);
            this._lblStories.TabIndex = 3;
            this._lblStories.Text = "Stories:";
            this._lblStories.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _sqftEdt
            // 
            this._sqftEdt.Location = new System.Drawing.Point(160, 64);
            this._sqftEdt.MaxLength = 6;
            this._sqftEdt.MaxValue = MAX_ADDITION_SQFT;
            this._sqftEdt.Name = "_sqftEdt";
            this._sqftEdt.Size = new System.Drawing.Size(64, 23);
            this._sqftEdt.TabIndex = 4;
            this._sqftEdt.UseCommas = true;
            this._sqftEdt.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._sqftEdt_Spinner2ValueChanged);
            // 
            // _cmbStories
            // 
            this._cmbStories.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cmbStories.Location = new System.Drawing.Point(160, 92);
            this._cmbStories.Name = "_cmbStories";
            this._cmbStories.Size = new System.Drawing.Size(149, 21);
            this._cmbStories.TabIndex = 5;
            this._cmbStories.SelectedValueChanged += new System.EventHandler(this._cmbStories_SelectedValueChanged);
            // 
            // _edtName
            // 
            this._edtName.Location = new System.Drawing.Point(40, 8);
            this._edtName.MaxLength = 30;
            this._edtName.Name = "_edtName";
            this._edtName.Size = new System.Drawing.Size(184, 21);
            this._edtName.TabIndex = 1;
            this._edtName.TextChanged += new System.EventHandler(this._edtName_TextChanged);
            this._edtName.Validating += new System.ComponentModel.CancelEventHandler(this._edtName_Validating);
            // 
            // _lblAddRemove
            // 
            this._lblAddRemove.Location = new System.Drawing.Point(232, 8);
            this._lblAddRemove.Name = "_lblAddRemove";
            this._lblAddRemove.Size = new System.Drawing.Size(61, 16);
            this._lblAddRemove.TabIndex = 2;
            this._lblAddRemove.TabStop = true;
            this._lblAddRemove.Text = "Delete";
            this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
            // 
            // _moreLessBtn
            // 
            this._moreLessBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._moreLessBtn.Image = ((System.Drawing.Image)(resources.GetObject("_moreLessBtn.Image")));
            this._moreLessBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._moreLessBtn.Location = new System.Drawing.Point(8, 8);
            this._moreLessBtn.MoreDetail = false;
            this._moreLessBtn.Name = "_moreLessBtn";
            this._moreLessBtn.Size = new System.Drawing.Size(24, 24);
            this._moreLessBtn.TabIndex = 0;
            this._moreLessBtn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._moreLessBtn.TextLess = "";
            this._moreLessBtn.TextMore = "";
            this._moreLessBtn.Click += new System.EventHandler(this._moreLessBtn_Click);
            // 
            // _epYearBuilt
            // 
            this._epYearBuilt.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epYearBuilt.ContainerControl = this;
            // 
            // _epSF
            // 
            this._epSF.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epSF.ContainerControl = this;
            // 
            // _epStories
            // 
            this._epStories.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this._epStories.ContainerControl = this;
            // 
            // AdditionItem
            // 
            this.Controls.Add(this._moreLessBtn);
            this.Controls.Add(this._lblAddRemove);
            this.Controls.Add(this._edtName);
            this.Controls.Add(this._cmbStories);
            this.Controls.Add(this._sqftEdt);
            this.Controls.Add(this._lblStories);
            this.Controls.Add(this._lblSqft);
            this.Controls.Add(this._yearEdt);
            this.Controls.Add(this._lblYear);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "AdditionItem";
            this.Size = new System.Drawing.Size(321, 120);
            ((System.ComponentModel.ISupportInitialize)(this._epYearBuilt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epSF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._epStories)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region UI Event Handlers
        private void _moreLessBtn_Click(object sender, EventArgs e)
        {
            if (!_moreLessBtn.MoreDetail)
            {
                this.Height = this._cmbStories.Bottom + BORDER_WIDTH;
                this._yearEdt.TabStop = true;
                this._sqftEdt.TabStop = true;
                this._cmbStories.TabStop = true;
            }
            else
            {
                this.Height = this._edtName.Bottom + BORDER_WIDTH;
                this._yearEdt.TabStop = false;
                this._sqftEdt.TabStop = false;
                this._cmbStories.TabStop = false;
            }
        }

        private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AdditionItemDeleteClickedEventHandler clickHandler = AdditionItemDeleteClickedEvent;
            if (clickHandler != null)
            {
                if (!_loading) _itemEdited = true;
                clickHandler(this, null);
            }
        }

        private void _sqftEdt_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (!_loading) _itemEdited = true;
            ValidateSquareFootage();
        }

        #endregion

        #region Read/Write Properties Exposed
        public string AdditionName
        {
            get { return _edtName.Text; }
            set { _edtName.Text = value; }
        }

        public int AdditionYearBuilt
        {
            get { return _yearEdt.Value; }
            set { _yearEdt.Value = value; }
        }

        public int AdditionSqFt
        {
            get { return _sqftEdt.Value; }
            set { _sqftEdt.Value = value; }
        }

        public StoryData AdditionStories
        {
            get { return (StoryData)_cmbStories.SelectedItem; }
        }

        public bool SetAdditionStories(string tag)
        {
            foreach (StoryData storyData in _cmbStories.Items)
            {
                if (storyData.Tag == tag)
                {
                    _cmbStories.SelectedItem = storyData;
                    return true;
                }
            }
            return false;
        }

        public void SetYearBuiltErrorIconVisible(string errorMessage)
        {
            _epYearBuilt.SetError(_yearEdt, errorMessage);
        }

        public bool SqFtErrorIconVisible
        {
            get { return _epSF.GetError(_sqftEdt).Length > 0; }
            set
            {
                if (value) _epSF.SetError(_sqftEdt, XVRS.SQUARE_FOOTAGE_IS_INVALIDDOT);
                else _epSF.SetError(_sqftEdt, "");
            }
        }

        public bool StoriesErrorIconVisible
        {
            get { return _epStories.GetError(_cmbStories).Length > 0; }
            set
            {
                if (value) _epStories.SetError(_cmbStories, XVRS.THE_NUMBER_OF_STORIES_IS_INVALIDDOT);
                else _epStories.SetError(_cmbStories, "");
            }
        }

        public StoryData[] AdditionStoriesSelections
        {
            set
            {
                _cmbStories.Items.Clear();
                _cmbStories.Items.AddRange(value);
            }
        }

        public int MinimumYearCalcable
        {
            get { return _minYearCalcable; }
            set { _minYearCalcable = value; }
        }

        public int MinimumYear
        {
            set { _yearEdt.MinValue = value; }
        }

        public int MaxYear
        {
            get { return _yearEdt.MaxValue; }
            set { _yearEdt.MaxValue = value; }
        }

        public int HomeYearBuilt
        {
            get { return _homeYearBuilt; }
            set { _homeYearBuilt = value; }
        }
        #endregion

        public void SetMaxYear()
        {
            //Set the max year to the current year
            DateTime dt = DateTime.Now;
            int year = dt.Year;
            _yearEdt.MaxValue = year;
        }

        public void SetData(string name, int yearBuilt, int sqft, string storiesTag, StoryData[] storiesSelections, int homeYearBuilt)
        {
            AdditionName = name;
            AdditionYearBuilt = yearBuilt;
            AdditionSqFt = sqft;
            HomeYearBuilt = homeYearBuilt;
            if (storiesSelections != null)
                AdditionStoriesSelections = storiesSelections;
            SetAdditionStories(storiesTag);
            _loading = false;
        }

        public AdditionItemData GetAdditionItemData()
        {
            AdditionItemData additionItemData = new AdditionItemData();
            additionItemData.Name = AdditionName;
            additionItemData.YearBuilt = AdditionYearBuilt;
            additionItemData.SqFt = AdditionSqFt;
            StoryData sd = (StoryData)_cmbStories.SelectedItem;
            additionItemData.StoryTag = sd == null ? "" : sd.Tag;
            return additionItemData;
        }

        private void ValidateSquareFootage()
        {
            int sqft = _sqftEdt.Value;

            if (sqft <= 0)
            {
                SqFtErrorIconVisible = true;
            }
            else
            {
                SqFtErrorIconVisible = false;
            }
        }

        private void _edtName_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            AdditionItemNameChangedEventHandler nameChanged = AdditionItemNameChangedEvent;
            if (nameChanged != null)
            {
                AdditionNameChangedEventArgs ne = new AdditionNameChangedEventArgs(AdditionName);
                nameChanged(this, ne);
                if (!ne._changeAllowed)
                {
                    if (ne._errorMessage != null && ne._errorMessage.Length > 1)
                        Core.UI.MessageBoxOld.Warning(this, ne._errorMessage);
                    e.Cancel = true;
                    _edtName.SelectAll();
                }
            }
        }

        private void _yearEdt_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {

            if (_yearEdt.Value < this.MinimumYearCalcable)
            {
                Core.UI.MessageBoxOld.Warning(this, XVRS.WARNING__JALTEREL_NOT_DESIGNED_FOR_VALUATIONS_ON_HOMES_BUILT_BEFORE_0DOT(MinimumYearCalcable));
            }
        }

        public void SetEnabled(bool enabled)
        {
            this._edtName.Enabled = enabled;
            this._lblAddRemove.Enabled = enabled;
            this._yearEdt.Enabled = enabled;
            this._sqftEdt.Enabled = enabled;
            this._cmbStories.Enabled = enabled;

            _moreLessBtn.Enabled = true;
        }

        private void _yearEdt_Spinner2ValueChanged(object sender, EventArgs e)
        {
            if (!_loading) _itemEdited = true;
            ValidateYearBuilt();
        }

        public void ValidateYearBuilt()
        {
            int year = _yearEdt.Value;

            if (year < HomeYearBuilt)
            {
                SetYearBuiltErrorIconVisible(XVRS.YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_0(HomeYearBuilt));
            }
            else
            {
                SetYearBuiltErrorIconVisible("");
            }
        }

        public bool ItemEdited
        {
            get { return _itemEdited; }
        }

        private void _edtName_TextChanged(object sender, EventArgs e)
        {
            if (!_loading) _itemEdited = true;
        }

        private void _cmbStories_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!_loading) _itemEdited = true;
        }
    }

    // This is used by dialogs so there is no leakage of the class - only strings exposed
    public class StoryData
    {
        public string Tag;
        public string Text;

        public StoryData(string tag, string text)
        {
            Tag = tag;
            Text = text;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
