using System;
using System.Drawing;
using System.Windows.Forms;

using Core.Busi;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;

namespace XV.UI.Residential
{
	public class GreenhouseSunroomItem : UserControl
	{
		#region Events

		public event GreenhouseSunroomAddRemoveClickedEventHandler AddRemoveClicked;

		public event GreenhouseSunroomItemChangedEventHandler GreenhouseSunroomItemChanged;

		public event VoidDelegate CheckPoolsAndLanais;

		public event VoidDelegate ShowPoolLanaiMismatchDialog;

		#endregion

		#region Constructors and Destructors

		public GreenhouseSunroomItem()
		{
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
			LanguageReplacer.Replace(this);

			_upDownSquareFeet.Spinner2ValueChanged += this._upDownSquareFeet_Spinner2ValueChanged;
			_cmbRoomType.SelectedIndexChanged += this._cmbRoomType_SelectedIndexChanged;
			_chkHeated.CheckedChanged += this._chkHeated_CheckedChanged;

			_upDownSquareFeet.GotFocus += this._upDownSquareFeet_GotFocus;
			_cmbRoomType.GotFocus += this._cmbRoomType_GotFocus;
			_chkHeated.GotFocus += this._chkHeated_GotFocus;

			ParentChanged += (e, arg) => PaintCheckBoxes();
		}

		#endregion

		#region Public Properties

		public string AddRemoveText
		{
			get { return _lblAddRemove.Text; }

			set { _lblAddRemove.Text = value; }
		}

		public bool IsAddItem { get; set; }

		public bool IsManHome { get; set; }

		public bool Heated
		{
			get { return _chkHeated.Checked; }

			set { _chkHeated.Checked = value; }
		}

		public int Key { get; set; }

		public string RoomType
		{
			get { return _cmbRoomType.Text; }

			set { _cmbRoomType.Text = value; }
		}

		public int RoomTypeCount
		{
			get { return _cmbRoomType.Items.Count; }
		}

		public int RoomTypeSelectedIndex
		{
			get { return _cmbRoomType.SelectedIndex; }

			set { _cmbRoomType.SelectedIndex = value; }
		}

		public int SquareFootage
		{
			get { return _upDownSquareFeet.Value; }

			set { _upDownSquareFeet.Value = value; }
		}

		public bool IsScreenedLanai
		{
			get
			{
				GroupingRoutines groupingRoutines = new GroupingRoutines();
				return string.Equals(_cmbRoomType.Text, groupingRoutines.GetUIName(GroupingType.ScreenedLanai));
			}
		}

		public int RoomHeight
		{
			get { return _upDownRoomHeight.Value; }

			set { _upDownRoomHeight.Value = value; }
		}

		public bool BuiltOverPool
		{
			get { return _chkBuiltOverPool.Checked; }

			set { _chkBuiltOverPool.Checked = value; }
		}

		#endregion

		#region Public Methods

		#endregion

		#region Private Methods

		private void ArrangeControls()
		{
			SetVisibleControls();

			int xMargin = 4;
			int xPos = _cmbRoomType.Right + xMargin;

			if (IsScreenedLanai)
			{
				_upDownRoomHeight.Left = xPos;
				xPos = _upDownRoomHeight.Right + xMargin;

				_lblRoomHeight.Left = xPos;
				xPos = _lblRoomHeight.Right + xMargin;

				if (!IsManHome)
				{
					_chkBuiltOverPool.Left = xPos;
					xPos = _chkBuiltOverPool.Right + xMargin;
				}

				_lblAddRemove.Left = xPos;
			}
			else
			{
				_chkHeated.Left = xPos;
				xPos = _chkHeated.Right + xMargin;

				_lblAddRemove.Left = xPos;
			}
		}

		private void SetVisibleControls()
		{
			if (IsScreenedLanai)
			{
				_lblRoomHeight.Visible = true;
				_upDownRoomHeight.Visible = true;
				if (IsManHome)
				{
					_chkBuiltOverPool.Visible = false;
				}
				else
				{
					_chkBuiltOverPool.Visible = true;
				}
				_chkHeated.Visible = false;
			}
			else
			{
				_lblRoomHeight.Visible = false;
				_upDownRoomHeight.Visible = false;
				_chkBuiltOverPool.Visible = false;
				_chkHeated.Visible = true;
			}
		}

		public void AddRoomTypeItem([NotNull] string item)
		{
			_cmbRoomType.Items.Add(item);
			if (_cmbRoomType != null)
			{
				FormUtils.AdjustDropdownWidth(_cmbRoomType, item, ref _greatestWidth);
			}
		}

		[NotNull]
		public string GetRoomTypeItem(int index)
		{
			int comboBoxCount = _cmbRoomType.Items.Count;
			if (index >= 0 && index < comboBoxCount)
			{
				String item = _cmbRoomType.Items[index] as String;
				if (!String.IsNullOrEmpty(item))
				{
					return item;
				}
			}

			return String.Empty;
		}

		protected virtual void OnAddRemoveClicked()
		{
			GreenhouseSunroomAddRemoveClickedEventHandler sunroomHandler = AddRemoveClicked;
			if (sunroomHandler != null)
			{
				sunroomHandler(this, new EventArgs());
			}
		}

		protected virtual void OnGreenhouseSunroomItemChanged()
		{
			GreenhouseSunroomItemChangedEventHandler changedHandler = GreenhouseSunroomItemChanged;
			if (changedHandler != null)
			{
				changedHandler(this, new EventArgs());
			}
		}

		private void OnCheckPoolsAndLanais()
		{
			VoidDelegate poolLanaiCheckingHandler = CheckPoolsAndLanais;
			if (poolLanaiCheckingHandler != null)
			{
				poolLanaiCheckingHandler();
			}
		}

		private void OnShowPoolLanaiMismatchDialog()
		{
			VoidDelegate mismatchDialogHandler = ShowPoolLanaiMismatchDialog;
			if (mismatchDialogHandler != null)
			{
				mismatchDialogHandler();
			}
		}

		private void PaintCheckBoxes()
		{
			if (BackColor == Color.FromKnownColor(KnownColor.Transparent))
			{
				if (Parent != null)
				{
					_chkHeated.BackColor = Parent.BackColor;
				}
			}
			else
			{
				_chkHeated.BackColor = BackColor;
			}
		}

		public void SetEnabled(bool enabled)
		{
			_chkHeated.Enabled = enabled;
			_cmbRoomType.Enabled = enabled;
			_lblAddRemove.Enabled = enabled;
			_upDownSquareFeet.Enabled = enabled;
			_upDownRoomHeight.Enabled = enabled;
			_chkBuiltOverPool.Enabled = enabled;
		}

		public void SetUpDownSquareFeetFocus()
		{
			_upDownSquareFeet.Focus();
		}

		#region Event Handlers

		#region _chkHeated

		private void _chkHeated_CheckedChanged(object sender, EventArgs e)
		{
			OnGreenhouseSunroomItemChanged();
		}

		private void _chkHeated_GotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		#endregion _chkHeated

		#region _cmbRoomType

		private void _cmbRoomType_GotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void _cmbRoomType_SelectedIndexChanged(object sender, EventArgs e)
		{
			ArrangeControls();
			OnGreenhouseSunroomItemChanged();
		}

		private bool _cachedIsScreenedLanai;

		private void _cmbRoomType_Enter(object sender, EventArgs e)
		{
			_cachedIsScreenedLanai = IsScreenedLanai;
		}

		private void _cmbRoomType_Leave(object sender, EventArgs e)
		{
			if(IsScreenedLanai || _cachedIsScreenedLanai)
			{
				OnCheckPoolsAndLanais();
			}

			OnShowPoolLanaiMismatchDialog();
		}

		#endregion

		#region _lblAddRemove

		private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (IsScreenedLanai && !IsAddItem)
			{
				OnCheckPoolsAndLanais();
			}

			OnAddRemoveClicked();
		}

		#endregion

		#region _upDownSquareFeet

		private void _upDownSquareFeet_GotFocus(object sender, EventArgs e)
		{
			OnGotFocus(e);
		}

		private void _upDownSquareFeet_Spinner2ValueChanged(object sender, EventArgs e)
		{
			OnGreenhouseSunroomItemChanged();
		}

		#endregion

		#region _chkBuiltOverPool

		private void _chkBuiltOverPool_CheckedChanged(object sender, EventArgs e)
		{
			OnGreenhouseSunroomItemChanged();
		}

		#endregion

		#region _upDownRoomHeight

		private void _upDownRoomHeight_Spinner2ValueChanged(object sender, EventArgs e)
		{
			OnGreenhouseSunroomItemChanged();
		}

		#endregion

		private int _cachedSF;

		private void _upDownSquareFeet_Enter(object sender, EventArgs e)
		{
			_cachedSF = _upDownSquareFeet.Value;
		}

		private void _upDownSquareFeet_Leave(object sender, EventArgs e)
		{
			if (_upDownSquareFeet.Value != _cachedSF)
			{
				OnCheckPoolsAndLanais();
			}

			OnShowPoolLanaiMismatchDialog();
		}

		private bool _cachedBuiltOverPool;

		private void _chkBuiltOverPool_Enter(object sender, EventArgs e)
		{
			_cachedBuiltOverPool = _chkBuiltOverPool.Checked;
		}

		private void _chkBuiltOverPool_Leave(object sender, EventArgs e)
		{
			if (_chkBuiltOverPool.Checked != _cachedBuiltOverPool)
			{
				OnCheckPoolsAndLanais();
			}

			OnShowPoolLanaiMismatchDialog();
		}

		#endregion

		#endregion

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this._lblAddRemove = new LinkLabel();
			this._cmbRoomType = new ComboBox();
			this._lblSquareFeet = new Label();
			this._chkHeated = new CheckBox();
			this._upDownSquareFeet = new AsymSpinner2();
			this._chkBuiltOverPool = new CheckBox();
			this._upDownRoomHeight = new AsymSpinner2();
			this._lblRoomHeight = new Label();
			this.SuspendLayout();
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.Location = new Point(553, 12);
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new Size(101, 13);
			this._lblAddRemove.TabIndex = 7;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Add";
			this._lblAddRemove.LinkClicked += new LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
			// 
			// _cmbRoomType
			// 
			this._cmbRoomType.DropDownStyle = ComboBoxStyle.DropDownList;
			this._cmbRoomType.Location = new Point(73, 7);
			this._cmbRoomType.Name = "_cmbRoomType";
			this._cmbRoomType.Size = new Size(164, 21);
			this._cmbRoomType.TabIndex = 2;
			this._cmbRoomType.Enter += new EventHandler(this._cmbRoomType_Enter);
			this._cmbRoomType.Leave += new EventHandler(this._cmbRoomType_Leave);
			// 
			// _lblSquareFeet
			// 
			this._lblSquareFeet.FlatStyle = FlatStyle.System;
			this._lblSquareFeet.Location = new Point(52, 12);
			this._lblSquareFeet.Name = "_lblSquareFeet";
			this._lblSquareFeet.Size = new Size(19, 16);
			this._lblSquareFeet.TabIndex = 1;
			this._lblSquareFeet.Text = "SF";
			this._lblSquareFeet.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _chkHeated
			// 
			this._chkHeated.AutoSize = true;
			this._chkHeated.BackColor = SystemColors.Control;
			this._chkHeated.FlatStyle = FlatStyle.System;
			this._chkHeated.Location = new Point(362, 11);
			this._chkHeated.Name = "_chkHeated";
			this._chkHeated.Size = new Size(67, 18);
			this._chkHeated.TabIndex = 5;
			this._chkHeated.Text = "Heated";
			this._chkHeated.UseVisualStyleBackColor = false;
			// 
			// _upDownSquareFeet
			// 
			this._upDownSquareFeet.Location = new Point(1, 8);
			this._upDownSquareFeet.MaxLength = 5;
			this._upDownSquareFeet.MaxValue = 9999;
			this._upDownSquareFeet.Name = "_upDownSquareFeet";
			this._upDownSquareFeet.Size = new Size(50, 23);
			this._upDownSquareFeet.TabIndex = 0;
			this._upDownSquareFeet.UseCommas = true;
			this._upDownSquareFeet.Enter += new EventHandler(this._upDownSquareFeet_Enter);
			this._upDownSquareFeet.Leave += new EventHandler(this._upDownSquareFeet_Leave);
			// 
			// _chkBuiltOverPool
			// 
			this._chkBuiltOverPool.AutoSize = true;
			this._chkBuiltOverPool.BackColor = SystemColors.Control;
			this._chkBuiltOverPool.FlatStyle = FlatStyle.System;
			this._chkBuiltOverPool.Location = new Point(441, 11);
			this._chkBuiltOverPool.Name = "_chkBuiltOverPool";
			this._chkBuiltOverPool.Size = new Size(102, 18);
			this._chkBuiltOverPool.TabIndex = 6;
			this._chkBuiltOverPool.Text = "Built Over Pool";
			this._chkBuiltOverPool.UseVisualStyleBackColor = false;
			this._chkBuiltOverPool.CheckedChanged += new EventHandler(this._chkBuiltOverPool_CheckedChanged);
			this._chkBuiltOverPool.Enter += new EventHandler(this._chkBuiltOverPool_Enter);
			this._chkBuiltOverPool.Leave += new EventHandler(this._chkBuiltOverPool_Leave);
			// 
			// _upDownRoomHeight
			// 
			this._upDownRoomHeight.Increment = 1;
			this._upDownRoomHeight.Location = new Point(243, 8);
			this._upDownRoomHeight.MaxLength = 2;
			this._upDownRoomHeight.MaxValue = 25;
			this._upDownRoomHeight.MinValue = 7;
			this._upDownRoomHeight.Name = "_upDownRoomHeight";
			this._upDownRoomHeight.Size = new Size(50, 23);
			this._upDownRoomHeight.TabIndex = 3;
			this._upDownRoomHeight.UseCommas = true;
			this._upDownRoomHeight.Value = 7;
			this._upDownRoomHeight.Spinner2ValueChanged += new Spinner2ValueChangedEventHandler(this._upDownRoomHeight_Spinner2ValueChanged);
			// 
			// _lblRoomHeight
			// 
			this._lblRoomHeight.AutoSize = true;
			this._lblRoomHeight.FlatStyle = FlatStyle.System;
			this._lblRoomHeight.Location = new Point(299, 12);
			this._lblRoomHeight.Name = "_lblRoomHeight";
			this._lblRoomHeight.Size = new Size(56, 13);
			this._lblRoomHeight.TabIndex = 4;
			this._lblRoomHeight.Text = "Height (ft.)";
			this._lblRoomHeight.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// GreenhouseSunroomItem
			// 
			this.Controls.Add(this._lblRoomHeight);
			this.Controls.Add(this._upDownRoomHeight);
			this.Controls.Add(this._chkBuiltOverPool);
			this.Controls.Add(this._upDownSquareFeet);
			this.Controls.Add(this._lblAddRemove);
			this.Controls.Add(this._cmbRoomType);
			this.Controls.Add(this._lblSquareFeet);
			this.Controls.Add(this._chkHeated);
			this.Name = "GreenhouseSunroomItem";
			this.Size = new Size(660, 40);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Controls

		protected AsymSpinner2 _upDownSquareFeet;
		public LinkLabel _lblAddRemove;
		protected Label _lblSquareFeet;
		protected ComboBox _cmbRoomType;
		protected CheckBox _chkHeated;
		protected CheckBox _chkBuiltOverPool;
		protected AsymSpinner2 _upDownRoomHeight;
		protected Label _lblRoomHeight;

		#endregion
		#region Fields

		private int _greatestWidth;

		#endregion
	}
}
