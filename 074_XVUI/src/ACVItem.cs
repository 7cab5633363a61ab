/*
 * A WinForms user control for entering the inputs of an ACV calculation, either by structure age
 * (actual age, effective age and a condition factor) or by a percentage, plus a plain data class
 * with matching properties. Callers construct the control, call Initialize once to choose one of
 * four layouts and read-only mode, then read and write values through the properties. Changing the
 * actual age recomputes the shown year built and copies the age into the effective age until the
 * user edits the effective age. The SettingEffectiveAge flag, shared by the EffectiveAge setter
 * and the effective-age change handler, separates those copies from user edits. The occupancy
 * heading is rebuilt whenever a flag or text it depends on is set.
 */
namespace XV.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Core.UI;
    using Ixrerio.Data.XVRes;

	public class ACVItem : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Factors that ACVCondition maps to and from combo indices 0, 1 and 2; the order matches
		/// the Excellent, Average, Fair items added in InitializeComponent.
		/// </summary>
		private const double ACV_EXCELLENT_FACTOR = .7;
		private const double ACV_AVERAGE_FACTOR = 1;
		private const double ACV_FAIR_FACTOR = 1.3;

        /// <summary>
        /// Only SetOccupancyText reads these two values; they choose between the primary and
        /// numbered additional heading.
        /// </summary>
        private bool _isPrimary = true;
        private int _nth = 1;
		/// <summary>
		/// Kept in step with the radio buttons: the ACVBasedOn setter checks a radio, and the
		/// CheckedChanged handlers write back here.
		/// </summary>
		private ACVType _acvBasedOn = ACVType.AgeOfStructure;     
		/// <summary>
		/// Once true, changes to the actual age no longer overwrite the effective age.
		/// </summary>
		private bool _effectiveAgeEdited;
		private bool _isAgricultural;
		private bool _isCommercial;
		private bool _isCondoBareWallsIn;
		private bool _isResidential;
		/// <summary>
		/// True while code, not the user, writes the effective-age spinner, so the change handler
		/// does not set _effectiveAgeEdited.
		/// </summary>
		private bool _settingEffectiveAge;
		private bool _useCondition;
        private string _purposeUse = "";
		/// <summary>
		/// These flags are read by SetLayout and the radio handlers; setting them after Initialize
		/// does not redo the layout.
		/// </summary>
		private bool _useEffectiveAge=true;
		private bool _usePercentage = true;
        private bool _readOnly;
		private Label _lblOccupancyUse;
		private Label _lblCalculateACVBasedOn;
		private RadioButton _rdoAge;
		private RadioButton _rdoPercentage;
		private Label _lblYearBuiltHeader;
		private Label _lblActualAgeHeader;
		private Label _lblEffectiveAgeHeader;
		private Label _lblYearBuilt;
		private AsymSpinner2 _upDownActualAge;
		private AsymSpinner2 _upDownEffectiveAge;
		private AsymSpinner2 _upDownPercentage;
		private Label _lblPercentSign;
		private Label _lblAgeHeader;
		private Label _lblConditionHeader;
		private ComboBox _cmbCondition;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		
		/// <summary>
		/// LanguageReplacer is called after InitializeComponent so the child controls already exist
		/// when it receives the control.
		/// </summary>
		public ACVItem()
		{
			// Double-buffered control - reduce flicker on Paint
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			// All paints are initiated in WM_PAINT
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace("XV.UI.ACVItem", this);
		}

        /// <summary>
        /// Configures the layout of the control; call it after the control is constructed.
        /// </summary>
        /// <param name="useCondition">If true the Condition box is used.</param>
        /// <param name="useEffectiveAge">If true the Effective Age box is shown.</param>
        /// <param name="usePercentage">If true the Percent box is shown.</param>
        /// <param name="readOnly">If true the all controls will be disabled.</param>
        public void Initialize(bool useCondition, bool useEffectiveAge, bool usePercentage, bool readOnly)
        {
            // The actual-age limit and use flags must be set before SetLayout, which reads the
            // flags to pick the layout.
            SetActualAgeMaxValue();
            UseCondition = useCondition;
            UseEffectiveAge = useEffectiveAge;
            UsePercentage = usePercentage;
            SetLayout();
            // _readOnly is assigned only after SetLayout, so the read-only checks inside the
            // layout methods still see the previous value; the call below applies it.
            _readOnly = readOnly;
            if (_readOnly == true)
            {
                SetReadOnly();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._lblOccupancyUse = new System.Windows.Forms.Label();
			this._lblCalculateACVBasedOn = new System.Windows.Forms.Label();
			this._rdoAge = new System.Windows.Forms.RadioButton();
			this._rdoPercentage = new System.Windows.Forms.RadioButton();
			this._lblYearBuiltHeader = new System.Windows.Forms.Label();
			this._lblActualAgeHeader = new System.Windows.Forms.Label();
			this._lblEffectiveAgeHeader = new System.Windows.Forms.Label();
			this._lblYearBuilt = new System.Windows.Forms.Label();
			this._upDownActualAge = new Core.UI.AsymSpinner2();
			this._upDownEffectiveAge = new Core.UI.AsymSpinner2();
			this._upDownPercentage = new Core.UI.AsymSpinner2();
			this._lblPercentSign = new System.Windows.Forms.Label();
			this._lblAgeHeader = new System.Windows.Forms.Label();
			this._lblConditionHeader = new System.Windows.Forms.Label();
			this._cmbCondition = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// _lblOccupancyUse
			// 
			this._lblOccupancyUse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblOccupancyUse.Location = new System.Drawing.Point(8, 4);
			this._lblOccupancyUse.Name = "_lblOccupancyUse";
			this._lblOccupancyUse.Size = new System.Drawing.Size(368, 16);
			this._lblOccupancyUse.TabIndex = 0;
			this._lblOccupancyUse.Text = "Primary Occupancy: ";
			// 
			// _lblCalculateACVBasedOn
			// 
			this._lblCalculateACVBasedOn.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblCalculateACVBasedOn.Location = new System.Drawing.Point(24, 28);
			this._lblCalculateACVBasedOn.Name = "_lblCalculateACVBasedOn";
			this._lblCalculateACVBasedOn.Size = new System.Drawing.Size(208, 16);
			this._lblCalculateACVBasedOn.TabIndex = 1;
			this._lblCalculateACVBasedOn.Text = "Calculate ACV Based On:";
			// 
			// _rdoAge
			// 
			this._rdoAge.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rdoAge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rdoAge.Location = new System.Drawing.Point(40, 52);
			this._rdoAge.Name = "_rdoAge";
			this._rdoAge.Size = new System.Drawing.Size(192, 16);
			this._rdoAge.TabIndex = 2;
			this._rdoAge.Text = "Age of Structure";
			this._rdoAge.CheckedChanged += new System.EventHandler(this._rdoAge_CheckedChanged);
			// 
			// _rdoPercentage
			// 
			this._rdoPercentage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rdoPercentage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._rdoPercentage.Location = new System.Drawing.Point(40, 180);
			this._rdoPercentage.Name = "_rdoPercentage";
			this._rdoPercentage.Size = new System.Drawing.Size(96, 16);
			this._rdoPercentage.TabIndex = 3;
			this._rdoPercentage.Text = "Percentage";
			this._rdoPercentage.CheckedChanged += new System.EventHandler(this._rdoPercentage_CheckedChanged);
			// 
			// _lblYearBuiltHeader
			// 
			this._lblYearBuiltHeader.Location = new System.Drawing.Point(56, 76);
			this._lblYearBuiltHeader.Name = "_lblYearBuiltHeader";
			this._lblYearBuiltHeader.Size = new System.Drawing.Size(109, 16);
			this._lblYearBuiltHeader.TabIndex = 4;
			this._lblYearBuiltHeader.Text = "Year Built:";
			// 
			// _lblActualAgeHeader
			// 
			this._lblActualAgeHeader.Location = new System.Drawing.Point(56, 102);
			this._lblActualAgeHeader.Name = "_lblActualAgeHeader";
			this._lblActualAgeHeader.Size = new System.Drawing.Size(109, 16);
			this._lblActualAgeHeader.TabIndex = 5;
			this._lblActualAgeHeader.Text = "Actual Age:";
			// 
			// _lblEffectiveAgeHeader
			// 
			this._lblEffectiveAgeHeader.Location = new System.Drawing.Point(56, 126);
			this._lblEffectiveAgeHeader.Name = "_lblEffectiveAgeHeader";
			this._lblEffectiveAgeHeader.Size = new System.Drawing.Size(109, 16);
			this._lblEffectiveAgeHeader.TabIndex = 6;
			this._lblEffectiveAgeHeader.Text = "Effective Age:";
			// 
			// _lblYearBuilt
			// 
			this._lblYearBuilt.Location = new System.Drawing.Point(171, 76);
			this._lblYearBuilt.Name = "_lblYearBuilt";
			this._lblYearBuilt.Size = new System.Drawing.Size(72, 16);
			this._lblYearBuilt.TabIndex = 7;
			// 
			// _upDownActualAge
			// 
			this._upDownActualAge.Location = new System.Drawing.Point(171, 98);
			this._upDownActualAge.MaxLength = 4;
			this._upDownActualAge.MaxValue = 2005;
			this._upDownActualAge.Name = "_upDownActualAge";
			this._upDownActualAge.Size = new System.Drawing.Size(72, 23);
			this._upDownActualAge.TabIndex = 8;
			this._upDownActualAge.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownActualAge_Spinner2ValueChanged);
			// 
			// _upDownEffectiveAge
			// 
			this._upDownEffectiveAge.Location = new System.Drawing.Point(171, 122);
			this._upDownEffectiveAge.MaxLength = 4;
			this._upDownEffectiveAge.MaxValue = 2005;
			this._upDownEffectiveAge.Name = "_upDownEffectiveAge";
			this._upDownEffectiveAge.Size = new System.Drawing.Size(72, 23);
			this._upDownEffectiveAge.TabIndex = 9;
			this._upDownEffectiveAge.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownEffectiveAge_Spinner2ValueChanged);
			// 
			// _upDownPercentage
			// 
			this._upDownPercentage.Location = new System.Drawing.Point(171, 178);
			this._upDownPercentage.Name = "_upDownPercentage";
			this._upDownPercentage.Size = new System.Drawing.Size(72, 23);
			this._upDownPercentage.TabIndex = 10;
			// 
			// _lblPercentSign
			// 
			this._lblPercentSign.Location = new System.Drawing.Point(249, 180);
			this._lblPercentSign.Name = "_lblPercentSign";
			this._lblPercentSign.Size = new System.Drawing.Size(16, 16);
			this._lblPercentSign.TabIndex = 11;
			this._lblPercentSign.Text = "%";
			// 
			// _lblAgeHeader
			// 
			this._lblAgeHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._lblAgeHeader.Location = new System.Drawing.Point(40, 220);
			this._lblAgeHeader.Name = "_lblAgeHeader";
			this._lblAgeHeader.Size = new System.Drawing.Size(192, 16);
			this._lblAgeHeader.TabIndex = 12;
			this._lblAgeHeader.Text = "Age of Structure";
			// 
			// _lblConditionHeader
			// 
			this._lblConditionHeader.Location = new System.Drawing.Point(56, 148);
			this._lblConditionHeader.Name = "_lblConditionHeader";
			this._lblConditionHeader.Size = new System.Drawing.Size(109, 16);
			this._lblConditionHeader.TabIndex = 14;
			this._lblConditionHeader.Text = "Condition:";
			// 
			// _cmbCondition
			// 
			this._cmbCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbCondition.Items.AddRange(new object[] {
															   "Excellent",
															   "Average",
															   "Fair"});
			this._cmbCondition.Location = new System.Drawing.Point(171, 148);
			this._cmbCondition.Name = "_cmbCondition";
			this._cmbCondition.Size = new System.Drawing.Size(121, 21);
			this._cmbCondition.TabIndex = 15;
			// 
			// ACVItem
			// 
			this.Controls.Add(this._cmbCondition);
			this.Controls.Add(this._lblConditionHeader);
			this.Controls.Add(this._lblAgeHeader);
			this.Controls.Add(this._lblPercentSign);
			this.Controls.Add(this._upDownPercentage);
			this.Controls.Add(this._upDownEffectiveAge);
			this.Controls.Add(this._upDownActualAge);
			this.Controls.Add(this._lblYearBuilt);
			this.Controls.Add(this._lblEffectiveAgeHeader);
			this.Controls.Add(this._lblActualAgeHeader);
			this.Controls.Add(this._lblYearBuiltHeader);
			this.Controls.Add(this._rdoPercentage);
			this.Controls.Add(this._rdoAge);
			this.Controls.Add(this._lblCalculateACVBasedOn);
			this.Controls.Add(this._lblOccupancyUse);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ACVItem";
			this.Size = new System.Drawing.Size(384, 247);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting this goes through the spinner, whose change handler refreshes the year built and
		/// may copy the age to the effective age.
		/// </summary>
		public int ActualAge
		{
			get
			{
				return _upDownActualAge.Value;
			}
			set
			{
				_upDownActualAge.Value = value;
			}
		}

		public double ACVCondition
		{
			get
			{
				// SelectedIndex is -1 when nothing is chosen, which falls to the default and
				// reports the average factor.
				switch(_cmbCondition.SelectedIndex)
				{
					case 0:
						return ACV_EXCELLENT_FACTOR;
					case 1:
						return ACV_AVERAGE_FACTOR;
					case 2:
						return ACV_FAIR_FACTOR;
					default:
						return ACV_AVERAGE_FACTOR;
				}
			}
			set
			{
				// Exact double comparison: 1.3 selects Fair, while any other value such as 1.2
				// selects Average.
				if(value == ACV_EXCELLENT_FACTOR)
				{
					_cmbCondition.SelectedIndex = 0;
				}
				else if(value == ACV_AVERAGE_FACTOR)
				{
					_cmbCondition.SelectedIndex = 1;
				}
				else if(value == ACV_FAIR_FACTOR)
				{
					_cmbCondition.SelectedIndex = 2;
				}
				else
				{
					_cmbCondition.SelectedIndex = 1;
				}
			}
		}

		public ACVType ACVBasedOn
		{
			get
			{
				return _acvBasedOn;
			}
			set
			{
				_acvBasedOn = value;
				// Any value other than AgeOfStructure checks the percentage radio. The resulting
				// CheckedChanged handler sets this property again with the same value; that radio
				// is already checked, so no further event follows.
				switch(value)
				{
					case ACVType.AgeOfStructure:
						_rdoAge.Checked = true;
						break;
					default:
						_rdoPercentage.Checked = true;
						break;
				}
			}
		}

		public int EffectiveAge
		{
			get
			{
				return _upDownEffectiveAge.Value;
			}
			set
			{
				// A change of the effective age marks it as edited by the user.
				// Setting it here must not do so, so that notification is
				//	turned off while the value is set.
				SettingEffectiveAge = true;
				_upDownEffectiveAge.Value = value;
				SettingEffectiveAge = false;
			}
		}

		/// <summary>
		/// Public so callers can store or restore whether the effective age should stop following
		/// the actual age.
		/// </summary>
		public bool EffectiveAgeEdited
		{
			get
			{
				return _effectiveAgeEdited;
			}
			set
			{
				_effectiveAgeEdited = value;
			}
		}

		private bool SettingEffectiveAge
		{
			get
			{
				return _settingEffectiveAge;
			}
			set
			{
				_settingEffectiveAge = value;
			}
		}

		public bool IsAgricultural
		{
			get
			{
				return _isAgricultural;
			}
			set
			{
				_isAgricultural = value;
				// Each setter that feeds the heading rebuilds it at once, so the label always
				// reflects the latest values.
				this.SetOccupancyText();
			}
		}

		public bool IsCommercial
		{
			get
			{
				return _isCommercial;
			}
			set
			{
				_isCommercial = value;
				this.SetOccupancyText();
			}
		}

		public bool IsCondoBareWallsIn
		{
			get
			{
				return _isCondoBareWallsIn;
			}
			set
			{
				_isCondoBareWallsIn = value;
				this.SetOccupancyText();
			}
		}

		public bool IsResidential
		{
			get
			{
				return _isResidential;
			}
			set
			{
				_isResidential = value;
				this.SetOccupancyText();
			}
		}

		public bool IsPrimary
		{
			get
			{
				return _isPrimary;
			}
			set
			{
				_isPrimary = value;
				this.SetOccupancyText();
			}
		}

		/// <summary>
		/// Write-only limit for the percentage spinner. For 100 the maximum becomes 100 and the
		/// input length 3, the digit count of "100".
		/// </summary>
		public double MaxDepreciation
		{
			set
			{
				_upDownPercentage.MaxValue = (int)value;
				_upDownPercentage.MaxLength = value.ToString().Length;
			}
		}

		public int Nth
		{
			get
			{
				return _nth;
			}
			set
			{
				_nth = value;
			}
		}

		public int Percentage
		{
			get
			{
				return _upDownPercentage.Value;
			}
			set
			{
				_upDownPercentage.Value = value;
			}
		}

		public string PurposeUse
		{
			get
			{
				return _purposeUse;
			}
			set
			{
				_purposeUse = value;
				this.SetOccupancyText();
			}
		}

		public bool UseCondition
		{
			get
			{
				return _useCondition;
			}
			set
			{
				_useCondition = value;
			}
		}

		public bool UseEffectiveAge
		{
			get
			{
				return _useEffectiveAge;
			}
			set
			{
				_useEffectiveAge = value;
			}
		}

		public bool UsePercentage
		{
			get
			{
				return _usePercentage;
			}
			set
			{
				_usePercentage = value;
			}
		}

		public int YearBuilt
		{
			get
			{
				// Requires the label to hold a number; it is filled by the setter or by a change
				// of the actual age, and int.Parse rejects the empty label.
				return int.Parse(_lblYearBuilt.Text);
			}
			set
			{
				_lblYearBuilt.Text = value.ToString();
			}
		}

        /// <summary>
        /// Limits the actual age so the derived year built cannot fall before 1600; until
        /// Initialize runs, the designer maximum of 2005 applies.
        /// </summary>
        private void SetActualAgeMaxValue()
        {
            int yearMax = DateTime.Now.Year;
            _upDownActualAge.MaxValue = yearMax - 1600;
        }

        /// <summary>
        /// Chooses one of four layouts from the two use flags; each removes the unused controls
        /// from Controls for good and shrinks Height to fit.
        /// </summary>
        private void SetLayout()
        {
            if(UseEffectiveAge == false)
            {
                if(UsePercentage == false)
                {
                    SetLayoutForConditionOnly();
                }
                else
                {
                    SetLayoutForConditionAndPercentage();
                }
            }
            else
            {
                if(UsePercentage == false)
                {
                    SetLayoutForEffectiveAgeOnly();
                }
                else
                {
                    SetLayoutForEffectiveAgeAndPercentage();
                }
            }
        }

        private void SetReadOnly()
        {
            // Disables the whole control, which also blocks input to every child whatever their
            // own Enabled values are.
            Enabled = !_readOnly;
        }

		private void SetLayoutForEffectiveAgeAndPercentage()
		{
			// This layout is the default layout when this UserControl is
			//	drawn, so all we have to do is remove the conditionals.
			this.Controls.Remove(_lblConditionHeader);
			this.Controls.Remove(_cmbCondition);
			this.Controls.Remove(_lblAgeHeader);
			// Moves the percentage row up by one row plus the spinner height. With designer sizes,
			// 122 + (145 - 98) = 169, giving a height of 169 + 23 + 4 = 196.
			_upDownPercentage.Top = _upDownEffectiveAge.Top + (_upDownEffectiveAge.Bottom - _upDownActualAge.Top);
			_rdoPercentage.Top = _upDownPercentage.Top;
			_lblPercentSign.Top = _rdoPercentage.Top;
			this.Height = _upDownPercentage.Bottom + 4;
		}

		private void SetLayoutForEffectiveAgeOnly()
		{
			// The heading takes the place of the removed age radio. Spinners are enabled here
			// because the radio handlers do nothing when UsePercentage is false.
			_lblAgeHeader.Location = _rdoAge.Location;
			_upDownActualAge.Enabled = true;
			_upDownEffectiveAge.Enabled = true;
			this.ACVBasedOn = ACVType.AgeOfStructure;
			this.Controls.Remove(_rdoAge);
			this.Controls.Remove(_lblConditionHeader);
			this.Controls.Remove(_cmbCondition);
			this.Controls.Remove(_rdoPercentage);
			this.Controls.Remove(_upDownPercentage);
			this.Controls.Remove(_lblPercentSign);
			this.Height = _upDownEffectiveAge.Bottom + 4;
            // During Initialize this still sees the earlier _readOnly value; Initialize applies
            // read-only itself afterwards.
            if (_readOnly == true)
            {
                SetReadOnly();
            }
		}
		
		private void SetLayoutForConditionAndPercentage()
		{
			// Condition takes over the effective-age row, and the percentage row moves up just as
			// in the effective-age-and-percentage layout.
			_lblConditionHeader.Location = _lblEffectiveAgeHeader.Location;
			_cmbCondition.Top = _upDownEffectiveAge.Top;
			_upDownPercentage.Top = _upDownEffectiveAge.Top + (_upDownEffectiveAge.Bottom - _upDownActualAge.Top);
			_rdoPercentage.Top = _upDownPercentage.Top;
			_lblPercentSign.Top = _rdoPercentage.Top;
			this.Controls.Remove(_lblEffectiveAgeHeader);
			this.Controls.Remove(_upDownEffectiveAge);
			this.Controls.Remove(_lblAgeHeader);
			this.Height = _upDownPercentage.Bottom + 4;
		}

		private void SetLayoutForConditionOnly()
		{
			// Same heading swap as the effective-age-only layout, with the condition combo moved
			// up into the effective-age row.
			_lblAgeHeader.Location = _rdoAge.Location;
			_lblConditionHeader.Location = _lblEffectiveAgeHeader.Location;
			_cmbCondition.Top = _upDownEffectiveAge.Top;
			_upDownActualAge.Enabled = true;
			_cmbCondition.Enabled = true;
			this.ACVBasedOn = ACVType.AgeOfStructure;
			this.Controls.Remove(_rdoAge);
			this.Controls.Remove(_lblEffectiveAgeHeader);
			this.Controls.Remove(_upDownEffectiveAge);
			this.Controls.Remove(_rdoPercentage);
			this.Controls.Remove(_upDownPercentage);
			this.Controls.Remove(_lblPercentSign);
			// With designer sizes the combo spans 122 to 143, so the control becomes 147 pixels
			// high.
			this.Height = _cmbCondition.Bottom + 4;
            if (_readOnly == true)
            {
                SetReadOnly();
            }
		}

		/// <summary>
		/// The heading appears only for commercial or agricultural items; residential and condo
		/// flags only cause a rebuild, which hides it.
		/// </summary>
		private void SetOccupancyText()
		{
			if((this.IsCommercial || this.IsAgricultural))
			{
				string use = XVRS.PRIMARY_;
				if(!this.IsPrimary)
					use = XVRS.ADDITIONAL_;

				string occupancy = XVRS.OCCUPANCY;
				if(this.IsAgricultural)
					occupancy = XVRS.USE;

				// A primary item gets no number; an additional item gets Nth after a space.
				string nth = "";
				// first is not nth, second is first remaining nth, third is
				//	the second remaining nth, etc...
				if(!this.IsPrimary)
				{
                    // add a space between the occupancy or use and its number
                    occupancy += " ";
                    nth = this.Nth.ToString();
				}

				string purposeUse = this.PurposeUse;

				// For an additional commercial item with Nth 2 this gives the XVRS additional
				// text, a space, the XVRS occupancy text, " 2: " and the purpose use.
				string occupancyUse = use + " " + occupancy + nth + ": " + purposeUse;
				_lblOccupancyUse.Text = occupancyUse;
				_lblOccupancyUse.Visible = true;
			}
			else
				_lblOccupancyUse.Visible = false;
		}

		#region Events
		private void _rdoAge_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only acts when the percentage choice exists; in the other layouts the age inputs
			// stay enabled as the layout set them.
			if(this.UsePercentage == true)
			{
				if(_rdoAge.Checked == true)
					this.ACVBasedOn = ACVType.AgeOfStructure;
				else
					this.ACVBasedOn = ACVType.Percentage;
				// Age, effective age and condition are enabled exactly when the age radio is
				// checked, and the percentage spinner exactly when it is not.
				_upDownActualAge.Enabled = _rdoAge.Checked;
				_upDownEffectiveAge.Enabled = _rdoAge.Checked;
				_cmbCondition.Enabled = _rdoAge.Checked;
				_upDownPercentage.Enabled = !_rdoAge.Checked;
                // Disabling the whole control again keeps read-only mode in force after the
                // children have been re-enabled.
                if(_readOnly==true) 
                {
                    SetReadOnly();
                }
			}
		}

		/// <summary>
		/// Mirror of the age handler; both run on one switch, since checking one radio unchecks the
		/// other, and both leave the same state.
		/// </summary>
		private void _rdoPercentage_CheckedChanged(object sender, System.EventArgs e)
		{
			if(this.UsePercentage == true)
			{
				if(this._rdoPercentage.Checked == true)
					this.ACVBasedOn = ACVType.Percentage;
				else
					this.ACVBasedOn = ACVType.AgeOfStructure;
				_upDownPercentage.Enabled = _rdoPercentage.Checked;
				_upDownActualAge.Enabled = !_rdoPercentage.Checked;
				_upDownEffectiveAge.Enabled = !_rdoPercentage.Checked;
				_cmbCondition.Enabled = !_rdoPercentage.Checked;
                if(_readOnly==true) 
                {
                    SetReadOnly();
                }
			}
		}

		private void _upDownActualAge_Spinner2ValueChanged(object sender, System.EventArgs e)
		{
			int actualAge = _upDownActualAge.Value;
			int currentYear = DateTime.Now.Year;
			// For an actual age of 30 the label shows the current year minus 30.
			int yearBuilt = currentYear - actualAge;
			_lblYearBuilt.Text = yearBuilt.ToString();
			// Until the user edits the effective age, it follows the actual age.
			if(!this.EffectiveAgeEdited)
			{
				// Following the actual age must not mark the effective age
				//	as edited by the user.
				SettingEffectiveAge = true;
				this.EffectiveAge = actualAge;
				SettingEffectiveAge = false;
			}
		}

		private void _upDownEffectiveAge_Spinner2ValueChanged(object sender, System.EventArgs e)
		{
			// Programmatic writes raise this too; only writes made outside the SettingEffectiveAge
			// window count as edits by the user.
			if(!this.SettingEffectiveAge)
				this.EffectiveAgeEdited = true;
		}
		#endregion
	}


    #region ACVItem Class
    /// <summary>
    /// Plain data holder with the same properties as ACVItem and no behaviour, so values can be
    /// kept and passed without a control; defaults are primary, Nth 1, the average condition factor
    /// 1, effective age and percentage in use, and a year built five years before the current year.
    /// </summary>
    public class ACVItemInfo
    {
        private const double ACV_EXCELLENT_FACTOR = .7;
        private const double ACV_AVERAGE_FACTOR = 1;
        private const double ACV_FAIR_FACTOR = 1.3;

        private int _actualAge;
        private ACVType _acvType;
        private double _acvCondition = 1;
        private int _effectiveAge;
        private bool _effectiveAgeEdited;
        private bool _isAgricultural;
        private bool _isCommercial;
        private bool _isCondoBareWallsIn;
        private bool _isResidential;
        private bool _isPrimary = true;
        private int _nth = 1;
        private int _percentage;
        private bool _useCondition;
        private string _purposeUse = "";
        private bool _useEffectiveAge = true;
        private bool _usePercentage = true;
        private int _yearBuilt = (DateTime.Now.Year - 5);

        public ACVItemInfo()
        {
        }

        public int ActualAge
        {
            get { return _actualAge; }
            set { _actualAge = value; }
        }

        public double ACVCondition
        {
            get { return _acvCondition; }
            set { _acvCondition = value; }
        }

        public ACVType ACVBasedOn
        {
            get { return _acvType; }
            set { _acvType = value; }
        }

        public int EffectiveAge
        {
            get { return _effectiveAge; }
            set { _effectiveAge = value; }
        }

        public bool EffectiveAgeEdited
        {
            get { return _effectiveAgeEdited; }
            set { _effectiveAgeEdited = value; }
        }

        public bool IsAgricultural
        {
            get { return _isAgricultural; }
            set { _isAgricultural = value; }
        }

        public bool IsCommercial
        {
            get { return _isCommercial; }
            set { _isCommercial = value; }
        }

        public bool IsCondoBareWallsIn
        {
            get { return _isCondoBareWallsIn; }
            set { _isCondoBareWallsIn = value; }
        }

        public bool IsResidential
        {
            get { return _isResidential; }
            set { _isResidential = value; }
        }

        public bool IsPrimary
        {
            get { return _isPrimary; }
            set { _isPrimary = value; }
        }

        public int Nth
        {
            get { return _nth; }
            set { _nth = value; }
        }

        public int Percentage
        {
            get { return _percentage; }
            set { _percentage = value; }
        }

        public string PurposeUse
        {
            get { return _purposeUse; }
            set { _purposeUse = value; }
        }

        public bool UseCondition
        {
            get { return _useCondition; }
            set { _useCondition = value; }
        }

        public bool UseEffectiveAge
        {
            get { return _useEffectiveAge; }
            set { _useEffectiveAge = value; }
        }

        public bool UsePercentage
        {
            get { return _usePercentage; }
            set { _usePercentage = value; }
        }


        public int YearBuilt
        {
            get { return _yearBuilt; }
            set { _yearBuilt = value; }
        }
    }
    #endregion

}
