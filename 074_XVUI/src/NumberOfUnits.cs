/*
 * Builds a vertical list of unit-count rows inside one control, each row a NumberOfUnitsItem with
 * a description and a spinner. AddItem stacks each new row under the previous one and grows the
 * control's height to fit. Rows are found later by their tag and id pair, either to read counts or
 * to attach error messages. A change on any row's spinner is passed on as a single
 * NumberOfUnitsChanged event from this control, and the Enabled and ShowErrors settings are pushed
 * down to every row. Initialize should run before AddItem, because each row copies the error
 * settings at the moment it is added.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.MP;

namespace XV.UI {
	public class NumberOfUnits : UserControl {

        private const int ITEM_LOC_X = 10;
        private const int FIRST_ITEM_LOC_Y = 20;

        public event EventHandler NumberOfUnitsChanged;

        public int Count {
            get { return this._items.Count; }
        }

		private readonly List<NumberOfUnitsItem> _items = new List<NumberOfUnitsItem>();
		private bool _showErrors;
		private string _errorMsg;

		public bool ShowErrors {
			get { return _showErrors; }
			set {
				_showErrors = value;
				UpdateShowErrors();
			}
		}

		public NumberOfUnits() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Stores the settings without touching rows that already exist, so only rows added
		/// afterwards pick them up, unlike the ShowErrors setter.
		/// </summary>
		public void Initialize(bool showErrors, string errorMsg) {
			_showErrors = showErrors;
			_errorMsg = errorMsg;
			_lblNumUnits.InitializeRichTextBox();
		}

		/// <summary>
		/// Location is set before the row joins _items, so GetBottom still measures the previous
		/// last row; height is adjusted afterwards, so it includes the new one. Example: the first
		/// row goes at y 20, and if it is 25 high the control becomes 49 high and the second row
		/// starts at 49.
		/// </summary>
		public void AddItem(string tag, string desc, int id, int count) {
            NumberOfUnitsItem item = new NumberOfUnitsItem();
			item.Initialize(tag, desc, id, count, this._showErrors, _errorMsg);
			RegisterEvents(item);
            SetItemLocation(item);
			this.Controls.Add(item);
			_items.Add(item);
			AdjustHeight();
		}

		private void SetItemLocation(Control item) {
			item.Left = ITEM_LOC_X;
			item.Top = _items.Count == 0 ? FIRST_ITEM_LOC_Y : GetBottom();
		}
        
		private void RegisterEvents(NumberOfUnitsItem item) {
            item.NumberOfUnitsItemChanged += new EventHandler(NumberOfUnitsItemChangedResponse);
		}

		/// <summary>
		/// The loop keeps only the last row's value, so the result is the bottom edge of the last
		/// row in _items plus a 4 pixel gap, or 0 when the list is empty.
		/// </summary>
		private int GetBottom() {
			int bottom = 0;
			foreach(NumberOfUnitsItem item in _items) {
				bottom = item.Bottom + 4;
			}
			return bottom;
		}

		private void AdjustHeight() {
			this.Height = GetBottom();
		}

        /// <summary>
        /// Removes the rows from both the child controls and the list; the control's height is not
        /// changed here.
        /// </summary>
        public void Clear()
        {
			foreach (NumberOfUnitsItem item in _items) {
				this.Controls.Remove(item);
            }
			_items.Clear();
		}

        public int GetNumUnitsFromForm(string useTag, int id) {
            NumberOfUnitsItem item = GetNumUnitsItem(useTag, id);
            return item.Count;
		}

		/// <summary>
		/// Matches on both the tag, compared case-sensitively, and the id. When nothing matches it
		/// returns a fresh row that is in neither _items nor Controls, so callers never get null,
		/// but reads and error settings on that row reach nothing displayed.
		/// </summary>
		private NumberOfUnitsItem GetNumUnitsItem(string useTag, int id) {
			foreach(NumberOfUnitsItem item in _items) {
				if(String.Compare(useTag, item.UseTag) == 0 && id == item.ID) {
					return item;
				}
			}
			return new NumberOfUnitsItem();
		}

		/// <summary>
		/// Each key is a row's tag and each value its id; pairs that name no row fall through to
		/// the unplaced row returned by GetNumUnitsItem.
		/// </summary>
		public void SetErrors(List<KeyValuePair<string, int>> errorInfo, string errorMsg) {
			foreach(KeyValuePair<string, int> error in errorInfo) {
				SetError(error.Key, error.Value, errorMsg);
			}
		}

		private void SetError(string useTag, int id, string errorMsg) {
			NumberOfUnitsItem item = GetNumUnitsItem(useTag, id);
			item.SetError(errorMsg);
		}

		private void UpdateShowErrors() {
			foreach(NumberOfUnitsItem item in _items) {
				item.ShowError = _showErrors;
			}
        }

		/// <summary>
		/// Stripes the rows by position: even indexes take this control's back color and odd ones
		/// the system Control color, so rows 0 and 2 match the control and row 1 stands out.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			int count = _items.Count;
			for(int i=0; i<count; i++) {
				NumberOfUnitsItem item = _items[i];
				item.BackColor = (i%2)==0 ? this.BackColor : Color.FromKnownColor(KnownColor.Control);
			}
		}


		#region Event Generation and Handling

		/// <summary>
		/// Copying the delegate to a local first means a handler removed between the null check and
		/// the call cannot lead to a call on null.
		/// </summary>
		private void OnNumberOfUnitsChanged() {
			EventHandler handler = NumberOfUnitsChanged;
			if (handler != null) {
				handler(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Raises the event again with this control as sender, so listeners cannot tell which row
		/// changed.
		/// </summary>
		private void NumberOfUnitsItemChangedResponse(object sender, System.EventArgs e) {
			OnNumberOfUnitsChanged();
		}

		private void NumberOfUnits_EnabledChanged(object sender, System.EventArgs e) {
			foreach(NumberOfUnitsItem item in _items) {
				item.SetEnabled(this.Enabled);
			}
		}
		#endregion



		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null){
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
		private void InitializeComponent() {
            this._lblNumUnits = new Core.UI.EmphasisLabel();
            this.SuspendLayout();
            // 
            // _lblNumUnits
            // 
            this._lblNumUnits.BackColor = System.Drawing.SystemColors.Control;
            this._lblNumUnits.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._lblNumUnits.Cursor = System.Windows.Forms.Cursors.Arrow;
            this._lblNumUnits.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._lblNumUnits.LabelText = "Number of Units:";
            this._lblNumUnits.Location = new System.Drawing.Point(0, 0);
            this._lblNumUnits.Name = "_lblNumUnits";
            this._lblNumUnits.ReadOnly = true;
            this._lblNumUnits.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this._lblNumUnits.Size = new System.Drawing.Size(212, 16);
            this._lblNumUnits.TabIndex = 11;
            this._lblNumUnits.TabStop = false;
            this._lblNumUnits.Text = "Number of Units:";
            // 
            // NumberOfUnits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._lblNumUnits);
            this.Name = "NumberOfUnits";
            this.Size = new System.Drawing.Size(768, 28);
            this.EnabledChanged += new System.EventHandler(this.NumberOfUnits_EnabledChanged);
            this.ResumeLayout(false);
        }
		#endregion

        #endregion
        private System.ComponentModel.IContainer components;

        private Core.UI.EmphasisLabel _lblNumUnits;
	}
}
