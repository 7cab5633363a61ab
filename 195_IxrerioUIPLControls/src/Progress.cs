/*
 * A fixed, borderless-control dialog that runs one long price-list modification and shows its
 * current step and a progress bar. Reset stores the title, the start callback and that callback's
 * arguments. When the form is activated, the callback runs synchronously, its bool result sets
 * DialogResult to OK or No, and the form closes. While it runs, the operation can report through
 * CmpProg or SptProg, which update the step label when the step changes and move the bar on every
 * call. Application.DoEvents runs at most about once per second so the window keeps painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Core.UI;
using Ixrerio.Busi.PL;
using CorData=Core.Data;

namespace Ixrerio.UI.PLControls
{
    using Data = Ixrerio.Data.Res;

    public class Progress : FormBase {
        private const int MARGIN = 10;
        private ProgressBar _prog;
        private Label _step;
        private PriceList.COMPONENT_MODIFY_STEP _lastCmpStep;
        private PriceList.SUPPORTING_EVENT_MODIFY_STEP _lastSptStep;
        private StartDelegate Start;
        private bool _inProgress;
        private bool _cmp;
        private string _div;
        private List<string> _codes;
        private bool _keepPrices;
        /// <summary>
        /// One second: the shortest gap between two DoEvents calls.
        /// </summary>
        readonly TimeSpan _eventSpan = new TimeSpan (0, 0, 0, 1, 0);

        public PriceList.ComponentModifyProgressNotify CmpProg;
        public PriceList.SupportingEventModifyProgressNotify SptProg;

        private bool _first = true;
        private DateTime _lastDoEvents = DateTime.MinValue;

        public Progress() {
            InitializeComponent();
            ReplaceLanguage();
            // The private handlers are exposed as delegates so the running operation can report
            // progress into this form.
            CmpProg = ShowCmpProgress;
            SptProg = ShowSptProgress;
        }

        private void InitializeComponent() {
            System.Resources.ResourceManager rm = new System.Resources.ResourceManager( typeof( Progress ) );
            this._prog = new System.Windows.Forms.ProgressBar( );
            this._step = new System.Windows.Forms.Label( );
            this.SuspendLayout( );
            //
            // _prog
            //
            this._prog.Anchor = ( (System.Windows.Forms.AnchorStyles) ( ( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
            this._prog.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            this._prog.Location = new System.Drawing.Point( 8, 36 );
            this._prog.Name = "_prog";
            this._prog.Size = new System.Drawing.Size( 277, 26 );
            this._prog.TabIndex = 0;
            //
            // _step
            //
            this._step.AutoSize = true;
            this._step.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._step.Location = new System.Drawing.Point( 96, 7 );
            this._step.Name = "_step";
            this._step.Size = new System.Drawing.Size( 0, 16 );
            this._step.TabIndex = 1;
            //
            // Progress
            //
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 292, 70 );
            this.ControlBox = false;
            this.Controls.Add( this._step );
            this.Controls.Add( this._prog );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ( (System.Drawing.Icon) ( rm.GetObject( "$this.Icon" ) ) );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.Text = "Progress";
            this.Activated += new System.EventHandler( this.Progress_Activated );
            this.ResumeLayout( false );
        }

        public void Reset ( string title, StartDelegate start, bool cmp, string div, List<string> codes, bool keepPrices) {
			this.Cursor = Cursors.WaitCursor;
			// Forces the first report after Reset to set the label, even when its step matches the
			// last step of an earlier run.
			this._first = true;
			this.Text = title;
			this.Start = start;
			this._prog.Value = 0;
			this._cmp = cmp;
			this._div = div;
			this._codes = codes;
			this._keepPrices = keepPrices;
		}

		private void ShowCmpProgress (PriceList.COMPONENT_MODIFY_STEP step, int processedCount, int totalCount) {
			if (this._first || this._lastCmpStep != step)
            {
				this._first = false;
				this._lastCmpStep = step;
				switch (step)
                {
				    case PriceList.COMPONENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_COMPONENTS:
					    this._step.Text = Data.RS.PL_CONTROLS_CREATING_ITEM_LIST;
					    break;
				    case PriceList.COMPONENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS:
					    this._step.Text = Data.RS.PL_CONTROLS_CREATING_PRICE_TABLE;
					    break;
				    case PriceList.COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS:
					    this._step.Text = Data.RS.PL_CONTROLS_REMOVING_COMPS_LIST;
					    break;
				    case PriceList.COMPONENT_MODIFY_STEP.REMOVING_COMPONENTS_FROM_ITEMS:
					    this._step.Text = Data.RS.PL_CONTROLS_REMOVING_COMPS_ITEMS;
					    break;
				    case PriceList.COMPONENT_MODIFY_STEP.SETTING_ITEM_PRICES:
					    this._step.Text = Data.RS.PL_CONTROLS_SETTING_ITEM_PRICES;
					    break;
				}
				// Widens the client area when the label plus MARGIN does not fit, then centers the
				// label. For example, a 300-pixel label in a 292-pixel client makes the width 310
				// and sets Left to 5.
				if (this._step.Width + MARGIN > ClientSize.Width)
                {
					this.ClientSize = new Size(this._step.Width + MARGIN, this.ClientSize.Height);
				}
				this._step.Left = (this.ClientSize.Width - this._step.Width)/2;
				// Refresh repaints the label right away, because the window is otherwise busy with
				// the synchronous operation.
				this._step.Refresh();
			}
			this.DoProg (processedCount, totalCount);
		}

		private void ShowSptProgress (PriceList.SUPPORTING_EVENT_MODIFY_STEP step, int processedCount, int totalCount) {
			if (this._first || this._lastSptStep != step)
            {
				this._first = false;
				this._lastSptStep = step;
				switch (step)
                {
				    case PriceList.SUPPORTING_EVENT_MODIFY_STEP.GETTING_ITEMS_THAT_INCLUDE_SUPPORTING_EVENTS :
					    this._step.Text = Data.RS.PL_CONTROLS_CREATING_ITEM_LIST;
					    break;
				    case PriceList.SUPPORTING_EVENT_MODIFY_STEP.GETTING_PRICES_FOR_ITEMS :
					    this._step.Text = Data.RS.PL_CONTROLS_CREATING_PRICE_TABLE;
					    break;
				    case PriceList.SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS :
					    this._step.Text = Data.RS.PL_CONTROLS_REMOVING_SUP_EV_PL;
					    break;
				    case PriceList.SUPPORTING_EVENT_MODIFY_STEP.REMOVING_SUPPORTING_EVENTS_FROM_ITEMS :
					    this._step.Text = Data.RS.PL_CONTROLS_REMOVING_SUP_EV_ITEMS;
					    break;
				    case PriceList.SUPPORTING_EVENT_MODIFY_STEP.SETTING_ITEM_PRICES :
					    this._step.Text = Data.RS.PL_CONTROLS_SETTING_ITEM_PRICES;
					    break;
				}
				if (this._step.Width + MARGIN > ClientSize.Width)
                {
					this.ClientSize = new Size(this._step.Width + MARGIN, this.ClientSize.Height);
				}
				this._step.Left = (this.ClientSize.Width - this._step.Width)/2;
				this._step.Refresh();
			}
			this.DoProg (processedCount, totalCount);
		}

        private void DoProg (int processedCount, int totalCount)
        {
			// Maximum is set before Value so the new count is checked against the new total. A
			// processedCount outside 0..totalCount makes ProgressBar throw
			// ArgumentOutOfRangeException.
			this._prog.Maximum = totalCount;
			this._prog.Value = processedCount;
			DateTime now = DateTime.Now;
			// Throttles the message pump: DoEvents runs only when more than a second has passed
			// since the last time it ran.
			if (now - this._lastDoEvents > this._eventSpan) {
				Application.DoEvents ();
				this._lastDoEvents = now;
			}
		}

		private void Progress_Activated (object sender, EventArgs e) {
			// The _inProgress guard stops the Activated event, which DoEvents can raise again
			// during the run, from starting the operation a second time.
			if (!this._inProgress && this.Start != null) {
				this._inProgress = true;
				// Resetting the timestamp here means the first DoEvents waits a full second after
				// the start.
				this._lastDoEvents = DateTime.Now;
				this.DialogResult = this.Start (this._cmp, this._div, this._codes, this._keepPrices) ? DialogResult.OK : DialogResult.No;
				this._inProgress = false;
				this.Close ();
			}
		}
	}
}
