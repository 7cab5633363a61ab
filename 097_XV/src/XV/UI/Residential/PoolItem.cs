#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.XV;
using Ixrerio.Data.XVRes;

#endregion

namespace XV.UI.Residential
{
	public class PoolItem : UserControl
	{
		#region Events

		/// <summary>
		/// Occurs when the pool item changed
		/// </summary>
		public event VoidDelegate PoolItemChanged;
		/// <summary>
		/// Occurs when [check pools and lanais].
		/// </summary>
		public event VoidDelegate CheckPoolsAndLanais;
		/// <summary>
		/// Occurs when [show pool lanai mismatch dialog].
		/// </summary>
		public event VoidDelegate ShowPoolLanaiMismatchDialog;
		/// <summary>
		/// Occurs when add remove a pool item control has been clicked
		/// </summary>
		public event PoolItemAddRemoveClickedEventHandler PoolItemAddRemovedClicked;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public PoolItem()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes the specified pool item control.
		/// </summary>
		/// <param name="isAddItem">True if the pool item should be an add
		/// pool item control which has the 'Add' link of false if the
		/// item should be a remove pool item and have the 'Remove' link.</param>
		/// <param name="poolTypeInfos">The pool types information.</param>
		/// <param name="poolItemData">The pool item data.</param>
		public void Initialize(bool isAddItem, [NotNull] QuestionSectionItemsInfo poolTypeInfos,
				[NotNull] PoolItemData poolItemData)
		{
			// While set, the value and selection handlers ignore the changes made here, so setup
			// raises no change events.
			_initializing = true;

			IsAddItem = isAddItem;

			SetAddRemoveText();

			InitTypeDropDown(poolTypeInfos);
			Data = poolItemData;

			// The value is set before the type index because both handlers check the flag, which
			// stays true until the end.
			_upDownSquareFeet.Value = Data.SquareFootage;
			_cmbType.SelectedIndex = GetPoolTypeIndex();
			AdjustHorizontalSpacing();

			_initializing = false;
		}

		/// <summary>
		/// Gets the type tag.
		/// </summary>
		/// <returns></returns>
		[NotNull]
		public string GetTypeTag()
		{
			return Data.TypeTag;
		}

		/// <summary>
		/// Sets the enabled state.
		/// </summary>
		/// <param name="enabled">if set to <c>true</c> [enabled].</param>
		public void SetEnabled(bool enabled)
		{
			_upDownSquareFeet.Enabled = enabled;
			_cmbType.Enabled = enabled;
			_lblAddRemove.Enabled = enabled;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance is add item.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is add item; otherwise, <c>false</c>.
		/// </value>
		public bool IsAddItem { get; private set; }

		/// <summary>
		/// Gets or sets the pool item data.
		/// </summary>
		/// <value>The data.</value>
		[NotNull]
		public PoolItemData Data { get; private set; }

		/// <summary>
		/// Gets the pool item square footage.
		/// </summary>
		public int SquareFootage
		{
			get { return Data.SquareFootage; }
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Adjusts the horizontal spacing.
		/// </summary>
		private void AdjustHorizontalSpacing()
		{
			_cmbType.Left = _lblSquareFeet.Right + 1;
			_lblAddRemove.Left = _cmbType.Right + 12;

			Width = _lblAddRemove.Right + 4;
		}

		/// <summary>
		/// Sets the add remove text.
		/// </summary>
		private void SetAddRemoveText()
		{
			_lblAddRemove.Text = IsAddItem ? XVRS.ADD : XVRS.REMOVE;
		}

		/// <summary>
		/// Initializes the pool type dropdown.
		/// </summary>
		/// <param name="poolTypeInfos">The pool type infos.</param>
		private void InitTypeDropDown([NotNull] QuestionSectionItemsInfo poolTypeInfos)
		{
			if (_cmbType != null)
			{
				int count = poolTypeInfos.Count;

				for (int i = 0; i < count; i++)
				{
					// The combo item index doubles as the key, so a key always matches the
					// position of its description; types without a tag or description are skipped
					// and never get a slot.
					int addIndex = _cmbType.Items.Count;

					// A repeated Initialize keeps the entries already mapped instead of adding
					// them twice.
					if (!_typeMap.ContainsKey(addIndex))
					{
						QuestionSectionItemInfo info = poolTypeInfos[i];
						string tag = info.Tag;
						string desc = info.Desc;

						if (!string.IsNullOrEmpty(tag) && !string.IsNullOrEmpty(desc))
						{
							_typeMap.Add(addIndex, tag);
							_cmbType.Items.Add(desc);
						}
					}
				}

				FormUtils.AdjustComboBoxWidth(_cmbType);
			}
		}

		/// <summary>
		/// Gets the index of the this instance's pool type.
		/// </summary>
		/// <returns></returns>
		private int GetPoolTypeIndex()
		{
			if (Data == null)
			{
				return -1;
			}

			string typeTag = Data.TypeTag;
			int count = _cmbType.Items.Count;

			if (count == 0)
			{
				return -1;
			}
			else
			{
				for (int i = 0; i < count; i++)
				{
					// A saved tag that matches no entry selects the first type, while Data.TypeTag
					// itself stays as it was until the user changes the selection.
					string tag = _typeMap[i];

					if (string.Equals(tag, typeTag))
					{
						return i;
					}
				}

				return 0;
			}
		}

		/// <summary>
		/// Sets the pool type tag.
		/// </summary>
		private void SetTypeTag()
		{
			if (_cmbType != null)
			{
				int index = _cmbType.SelectedIndex;

				// SelectedIndex is -1 when nothing is selected, which is never a key, so the tag
				// is left unchanged.
				if (_typeMap.ContainsKey(index))
				{
					string tag = _typeMap[index];

					if (!string.IsNullOrEmpty(tag))
					{
						Data.TypeTag = tag;
					}
				}
			}
		}

		private void OnPoolItemChanged()
		{
			VoidDelegate handle = PoolItemChanged;

			if (handle != null)
			{
				handle();
			}
		}

		private void OnCheckPoolsAndLanais()
		{
			VoidDelegate handle = CheckPoolsAndLanais;

			if (handle != null)
			{
				handle();
			}
		}

		private void OnShowPoolLanaiMismatchDialog()
		{
			VoidDelegate handle = ShowPoolLanaiMismatchDialog;

			if (handle != null)
			{
				handle();
			}
		}

		private void OnAddRemoveClicked()
		{
			PoolItemAddRemoveClickedEventHandler handle = PoolItemAddRemovedClicked;

			if (handle != null)
			{
				handle(this);
			}
		}

		#endregion

		#region Event Handlers

		private void _upDownSquareFeet_Spinner2ValueChanged(object sender, EventArgs e)
		{
			if (!_initializing)
			{
				Data.SquareFootage = _upDownSquareFeet.Value;
				OnPoolItemChanged();
			}
		}

		private void _upDownSquareFeet_Enter(object sender, EventArgs e)
		{
			// The value on entry is kept so the pools and lanais check runs only when leaving with
			// a different size.
			_cachedSF = _upDownSquareFeet.Value;
		}

		private void _upDownSquareFeet_Leave(object sender, EventArgs e)
		{
			if (_upDownSquareFeet.Value != _cachedSF)
			{
				OnCheckPoolsAndLanais();
			}

			// The mismatch dialog is requested on every leave, whether or not the size changed.
			OnShowPoolLanaiMismatchDialog();
		}

		private void _cmbType_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!_initializing)
			{
				SetTypeTag();
				OnPoolItemChanged();
			}
		}

		private void _lblAddRemove_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!_initializing)
			{
				// A remove also asks for the pools and lanais check, because a pool is about to
				// disappear; the add or remove itself is raised last.
				OnPoolItemChanged();

				if (!IsAddItem)
				{
					// This is a remove item.

					OnCheckPoolsAndLanais();
				}

				OnAddRemoveClicked();
			}
		}

		#endregion

		#region Members

		private readonly Dictionary<int, string> _typeMap = new Dictionary<int, string>();
		private bool _initializing;
		private int _cachedSF;

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_upDownSquareFeet = new Core.UI.AsymSpinner2();
			_lblSquareFeet = new System.Windows.Forms.Label();
			_cmbType = new System.Windows.Forms.ComboBox();
			_lblAddRemove = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// _upDownSquareFeet
			// 
			this._upDownSquareFeet.Location = new System.Drawing.Point(1, 3);
			this._upDownSquareFeet.MaxLength = 4;
			this._upDownSquareFeet.MaxValue = 9999;
			this._upDownSquareFeet.Name = "_upDownSquareFeet";
			this._upDownSquareFeet.Size = new System.Drawing.Size(50, 23);
			this._upDownSquareFeet.TabIndex = 0;
			this._upDownSquareFeet.UseCommas = true;
			this._upDownSquareFeet.Spinner2ValueChanged += new Core.UI.Spinner2ValueChangedEventHandler(this._upDownSquareFeet_Spinner2ValueChanged);
			this._upDownSquareFeet.Enter += new System.EventHandler(this._upDownSquareFeet_Enter);
			this._upDownSquareFeet.Leave += new System.EventHandler(this._upDownSquareFeet_Leave);
			// 
			// _lblSquareFeet
			// 
			this._lblSquareFeet.AutoSize = true;
			this._lblSquareFeet.Location = new System.Drawing.Point(51, 7);
			this._lblSquareFeet.Name = "_lblSquareFeet";
			this._lblSquareFeet.Size = new System.Drawing.Size(19, 13);
			this._lblSquareFeet.TabIndex = 1;
			this._lblSquareFeet.Text = "SF";
			// 
			// _cmbType
			// 
			this._cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbType.FormattingEnabled = true;
			this._cmbType.Location = new System.Drawing.Point(90, 3);
			this._cmbType.Name = "_cmbType";
			this._cmbType.Size = new System.Drawing.Size(150, 21);
			this._cmbType.TabIndex = 3;
			this._cmbType.SelectedIndexChanged += new System.EventHandler(this._cmbType_SelectedIndexChanged);
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.AutoSize = true;
			this._lblAddRemove.Location = new System.Drawing.Point(271, 7);
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new System.Drawing.Size(26, 13);
			this._lblAddRemove.TabIndex = 4;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Add";
			this._lblAddRemove.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lblAddRemove_LinkClicked);
			// 
			// PoolItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._lblAddRemove);
			this.Controls.Add(this._cmbType);
			this.Controls.Add(this._lblSquareFeet);
			this.Controls.Add(this._upDownSquareFeet);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "PoolItem";
			this.Size = new System.Drawing.Size(457, 27);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Core.UI.AsymSpinner2 _upDownSquareFeet;
		private System.Windows.Forms.Label _lblSquareFeet;
		private System.Windows.Forms.ComboBox _cmbType;
		private System.Windows.Forms.LinkLabel _lblAddRemove;

		#endregion

		#region Delegates

		public delegate void PoolItemAddRemoveClickedEventHandler(object sender);

		#endregion
	}
}
