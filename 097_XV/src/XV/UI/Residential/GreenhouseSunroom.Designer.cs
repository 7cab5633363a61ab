using System.Drawing;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;

namespace XV.UI.Residential
	{
	partial class GreenhouseSunroom
		{

		private void InitializeComponent()
			{
			this._upDownSquareFeet = new Core.UI.AsymSpinner2();
			this._lblAddRemove = new System.Windows.Forms.LinkLabel();
			this._cmbRoomType = new System.Windows.Forms.ComboBox();
			this._lblSquareFeet = new System.Windows.Forms.Label();
			this._chkHeated = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// _upDownSquareFeet
			// 
			this._upDownSquareFeet.Location = new System.Drawing.Point(1, 8);
			this._upDownSquareFeet.MaxLength = 4;
			this._upDownSquareFeet.MaxValue = 9999;
			this._upDownSquareFeet.Name = "_upDownSquareFeet";
			this._upDownSquareFeet.Size = new System.Drawing.Size(48, 23);
			this._upDownSquareFeet.TabIndex = 5;
			// 
			// _lblAddRemove
			// 
			this._lblAddRemove.Location = new System.Drawing.Point(317, 10);
			this._lblAddRemove.Name = "_lblAddRemove";
			this._lblAddRemove.Size = new System.Drawing.Size(89, 16);
			this._lblAddRemove.TabIndex = 9;
			this._lblAddRemove.TabStop = true;
			this._lblAddRemove.Text = "Add";
			// 
			// _cmbRoomType
			// 
			this._cmbRoomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbRoomType.Location = new System.Drawing.Point(66, 8);
			this._cmbRoomType.Name = "_cmbRoomType";
			this._cmbRoomType.Size = new System.Drawing.Size(164, 21);
			this._cmbRoomType.TabIndex = 7;
			// 
			// _lblSquareFeet
			// 
			this._lblSquareFeet.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblSquareFeet.Location = new System.Drawing.Point(48, 10);
			this._lblSquareFeet.Name = "_lblSquareFeet";
			this._lblSquareFeet.Size = new System.Drawing.Size(19, 16);
			this._lblSquareFeet.TabIndex = 6;
			this._lblSquareFeet.Text = "SF";
			this._lblSquareFeet.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _chkHeated
			// 
			this._chkHeated.BackColor = System.Drawing.SystemColors.Control;
			this._chkHeated.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._chkHeated.Location = new System.Drawing.Point(232, 12);
			this._chkHeated.Name = "_chkHeated";
			this._chkHeated.Size = new System.Drawing.Size(79, 13);
			this._chkHeated.TabIndex = 8;
			this._chkHeated.Text = "Heated";
			this._chkHeated.UseVisualStyleBackColor = false;
			// 
			// GreenhouseSunroom
			// 
			this.Controls.Add(this._upDownSquareFeet);
			this.Controls.Add(this._lblAddRemove);
			this.Controls.Add(this._cmbRoomType);
			this.Controls.Add(this._lblSquareFeet);
			this.Controls.Add(this._chkHeated);
			this.Name = "GreenhouseSunroom";
			this.Size = new System.Drawing.Size(421, 40);
			this.ResumeLayout(false);
			}

		[NotNull]
		protected Core.UI.AsymSpinner2 _upDownSquareFeet;
		[NotNull]
		public System.Windows.Forms.LinkLabel _lblAddRemove;
		[NotNull]
		protected System.Windows.Forms.ComboBox _cmbRoomType;
		[NotNull]
		protected System.Windows.Forms.Label _lblSquareFeet;
		[NotNull]
		protected System.Windows.Forms.CheckBox _chkHeated;

		}
	}
