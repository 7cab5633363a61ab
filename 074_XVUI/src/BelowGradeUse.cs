/*
 * A user control stacks percentage rows in an inner panel and shows a bold total beneath them.
 * When one row's percent changes, it spreads what is left of 100 over the rows set automatically.
 * Rows arrive through AddItem, which wires their change events back here before the layout and
 * total are recomputed. A row's PercentChanged leads to AdjustPercentages, which rewrites the
 * other rows and then the total. The _allowEvents flag gates both that rebalancing and the outward
 * BelowGradeUseChanged event. It is switched off during rebalancing so the rows' own change events
 * cannot re-enter it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace XV.UI {
	public class BelowGradeUse : System.Windows.Forms.UserControl {

		//constants
		private const int MAX_PERCENT = 100;

		//vars
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Starts false, so neither rebalancing nor the outward event happens until the control is
		/// entered; Leave turns it off again.
		/// </summary>
		private bool _allowEvents;
		private bool _loading;
	
		//controls
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label _total;
		private System.Windows.Forms.Panel _itemPanel;
		private System.Windows.Forms.Panel _totalPanel;


		public event EventHandler BelowGradeUseChanged;

		public BelowGradeUse() {
			InitializeComponent();
			Core.UI.LanguageReplacer.Replace(this);
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.label3 = new System.Windows.Forms.Label();
			this._total = new System.Windows.Forms.Label();
			this._itemPanel = new System.Windows.Forms.Panel();
			this._totalPanel = new System.Windows.Forms.Panel();
			this._totalPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(0, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(33, 17);
			this.label3.TabIndex = 2;
			this.label3.Text = "Total:";
			// 
			// _total
			// 
			this._total.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._total.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._total.Location = new System.Drawing.Point(34, 8);
			this._total.Name = "_total";
			this._total.Size = new System.Drawing.Size(42, 17);
			this._total.TabIndex = 3;
			this._total.Text = "0%";
			this._total.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _itemPanel
			// 
			this._itemPanel.Location = new System.Drawing.Point(0, 3);
			this._itemPanel.Name = "_itemPanel";
			this._itemPanel.Size = new System.Drawing.Size(494, 24);
			this._itemPanel.TabIndex = 5;
			// 
			// _totalPanel
			// 
			this._totalPanel.Controls.Add(this.label3);
			this._totalPanel.Controls.Add(this._total);
			this._totalPanel.Location = new System.Drawing.Point(250, 29);
			this._totalPanel.Name = "_totalPanel";
			this._totalPanel.Size = new System.Drawing.Size(78, 26);
			this._totalPanel.TabIndex = 6;
			// 
			// BelowGradeUse
			// 
			this.Controls.Add(this._totalPanel);
			this.Controls.Add(this._itemPanel);
			this.Name = "BelowGradeUse";
			this.Size = new System.Drawing.Size(496, 58);
			this.Enter += new System.EventHandler(this.BelowGradeUse_Enter);
			this.Leave += new System.EventHandler(this.BelowGradeUse_Leave);
			this._totalPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Stacks the rows top to bottom in collection order and sizes the panel to fit; with no
		/// rows its height is 0. The total row is shown beneath only when there are at least two
		/// rows.
		/// </summary>
		private void AdjustSize() {
			int currentTop = 0;

			foreach (BelowGradeUseItem ctrl in _itemPanel.Controls) {
				ctrl.Top = currentTop;
				currentTop = ctrl.Bottom;
			}

			_itemPanel.Height = currentTop;
			if (_itemPanel.Controls.Count > 1) {
				_totalPanel.Top = _itemPanel.Bottom;
				Height = _totalPanel.Bottom;
				_totalPanel.Visible = true;
			} else {
				Height = _itemPanel.Bottom;
				_totalPanel.Visible = false;
			}

			OnBelowGradeUseChanged(this, EventArgs.Empty);
		}

		protected override void OnPaint(PaintEventArgs pe) {
            if (Parent != null) {
                BackColor = Parent.BackColor;
            }
            ResetColors();
		}

		private void ResetColors() {
			
			// Rows alternate colours: even indexes take this control's back colour, odd ones the
			// system Control colour.
			for (int i = 0; i < _itemPanel.Controls.Count; i++) {
				BelowGradeUseItem ctrl = (BelowGradeUseItem)_itemPanel.Controls[i];

				if (i % 2 == 0) {
					ctrl.BackColor = BackColor;
				} else {
                    ctrl.BackColor = System.Drawing.Color.FromKnownColor(KnownColor.Control);
				}
			}
		}

		#region Public Interface

		public void AddItem(string useName, string useTag, int belowGradeUse, List<string> qualityTags, 
			List<string> qualityDescs, int selectedIndex) {
			BelowGradeUseItem ctrl = 
				new BelowGradeUseItem(useName, useTag, belowGradeUse, qualityTags, qualityDescs, selectedIndex);
			RegisterBelowGradeUseItemChangedEvent(ctrl);
			RegisterPercentChangedEvent(ctrl);

			_itemPanel.Controls.Add(ctrl);

			// A zero percent cannot change the sum, so the total is recomputed only for a nonzero
			// one.
			if (belowGradeUse != 0) {
				SetTotal();
			}

			AdjustSize();
		}

		public void Clear() {
			// Walks backwards because each Remove shrinks the collection. After this, the total
			// reads 0% and the total row is hidden.
			for (int i = _itemPanel.Controls.Count - 1; i >= 0; i--) {
				BelowGradeUseItem ctrl = (BelowGradeUseItem)_itemPanel.Controls[i];
				_itemPanel.Controls.Remove(ctrl);
				ctrl.Dispose();
			}

			SetTotal();
			AdjustSize();
		}

		public void ClearValues() {
			for (int i = _itemPanel.Controls.Count - 1; i >= 0; i--) {
				BelowGradeUseItem ctrl = (BelowGradeUseItem)_itemPanel.Controls[i];
				ctrl.Reset();
			}
		}

		/// <summary>
		/// Only rows that are checked and not edited manually are rebalanced; all other rows keep
		/// their percent. While Loading is true the rebalancing is skipped and only the total is
		/// refreshed.
		/// </summary>
		private void AdjustPercentages(BelowGradeUseItem item) {
			_allowEvents = false;

			if (Loading == false) {
				int pcntTotal = 0;

				List<BelowGradeUseItem> items = new List<BelowGradeUseItem>();
				int totalPcnt = 0;

				foreach (BelowGradeUseItem ctrl in _itemPanel.Controls) {
					if (!ctrl.EditedManually && ctrl.Checked) {
						pcntTotal += ctrl.Percent;
						items.Add(ctrl);
					}

					totalPcnt += ctrl.Percent;
				}

				// remainders is the share held by the fixed rows. At 100 or more, every automatic
				// row is set to 0, except the row that changed, which gets 5 if it is itself
				// automatic.
				int remainders = totalPcnt - pcntTotal;

				if (remainders >= MAX_PERCENT) {
					foreach (BelowGradeUseItem ctrl in items) {
                        if (!item.Equals(ctrl)) {
							ctrl.Percent = 0;
						} else {
							ctrl.Percent = 5;
						}
					}
				} else {
					int ctrlCount = items.Count;

					if (ctrlCount > 0) {
						// Otherwise what is left of 100 is split evenly, and the first rows take
						// one extra each for the remainder. With 30 fixed and three automatic
						// rows, 70 / 3 = 23 with 1 over, giving 24, 23, 23.
						int pcnt = (MAX_PERCENT - remainders) / ctrlCount;
						int remaining = (MAX_PERCENT - remainders) % ctrlCount;

						foreach (BelowGradeUseItem ctrl in items) {
							ctrl.Percent = pcnt;
							if (remaining > 0) {
								ctrl.Percent++;
								remaining--;
							}
						}
					}
				}
			}

			SetTotal();

			_allowEvents = true;
		}

		private void SetTotal() {
			int currentTotal = 0;

			foreach (BelowGradeUseItem ctrl in _itemPanel.Controls) {
				currentTotal += ctrl.Percent;
			}

			Total = currentTotal;
		}

		/// <summary>
		/// An index outside the row range yields an empty string here and in GetQualityTag, and 0
		/// in GetBelowGradeUse.
		/// </summary>
		public string GetQualityDesc(int index) {
			string text = "";
			if (index >= 0 && index < _itemPanel.Controls.Count) {
				text =  ((BelowGradeUseItem)_itemPanel.Controls[index]).QualityDesc;
			}
			return text;
		}

		public string GetQualityTag(int index) {
			string text = "";
			if (index >= 0 && index < _itemPanel.Controls.Count) {
				BelowGradeUseItem ctrl = (BelowGradeUseItem)_itemPanel.Controls[index];
				text = ctrl.QualityTag;
			}
			return text;
		}

		public int GetBelowGradeUse(int index) {
			int pcnt = 0;
			if (index >= 0 && index < _itemPanel.Controls.Count) {
				BelowGradeUseItem ctrl = (BelowGradeUseItem)_itemPanel.Controls[index];
				pcnt = ctrl.Percent;
			}
			return pcnt;
		}

		#endregion

		#region Responses

		private void BelowGradeUseItemChangedResponse(object sender, EventArgs e) {
			OnBelowGradeUseChanged(sender, e);
		}

		private void PercentChangedResponse(object sender, EventArgs e) {
			if (_allowEvents) {
				AdjustPercentages((BelowGradeUseItem)sender);
			}
		}

		#endregion

		#region Events

		private void OnBelowGradeUseChanged(object sender, EventArgs e) {
			if (BelowGradeUseChanged != null && _allowEvents) {
				BelowGradeUseChanged(sender, e);
			}
		}

		#endregion

		private void RegisterBelowGradeUseItemChangedEvent(BelowGradeUseItem item) {
			item.BelowGradeUseItemChanged += new EventHandler(BelowGradeUseItemChangedResponse);
		}

		private void RegisterPercentChangedEvent(BelowGradeUseItem item) {
			item.PercentChanged += new EventHandler(PercentChangedResponse);
		}

		private void BelowGradeUse_Enter(object sender, System.EventArgs e) {
			_allowEvents = true;
		}

		private void BelowGradeUse_Leave(object sender, System.EventArgs e) {
			_allowEvents = false;
		}

		#region Properties

		/// <summary>
		/// Reads the total back from the label by dropping its last character and parsing the rest.
		/// An empty label, or text that does not parse, gives 0.
		/// </summary>
		public int Total {
			get {
				if (_total.Text.Length > 0) {
					string newText = _total.Text.Substring(0, _total.Text.Length - 1); // strip the %
					int pcnt;
					if (Int32.TryParse(newText, out pcnt)) {
						return pcnt;
					}
                    return 0;
				}
				return 0;
			}
			set {
				_total.Text = value.ToString() + "%";
			}
		}

		public bool Loading {
			get {
				return _loading;
			}
			set {
				_loading = value;
			}
		}

		public int Count {
			get {
				return _itemPanel.Controls.Count;
			}
		}

		#endregion
	}
}
