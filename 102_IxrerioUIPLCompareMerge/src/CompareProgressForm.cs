/*
 * Shows a progress window that starts its work the first time it is activated. It builds a
 * PLCompareMerge from the MergeProgressInfo given to Initialize, runs the chosen merge first and
 * then the chosen compare, and stores compare results back into that info. BumpCounter is passed
 * to every step as the progress callback. It refreshes counts, the estimate and the bar, shows the
 * hidden window after a delay, and pumps messages so the Abort button can be clicked. Abort sets a
 * flag that the next callback turns into prog.Abort.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.UI.PrintLib;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.Monetary;
using Core.UI.Reporting;
using Ixrerio.UI.Global;
using Core.UI.Extended;
using System.Collections.Generic;
using Core.Sys;
using Core.Interface.ITables;

using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.PLCompareMerge
{
	/// <summary>
	/// Progress dialog shown while price list data is compared or merged.
	/// </summary>
	public class CompareProgressForm : Core.UI.FormBase
	{
		/// <summary>
		/// Chooses the compare step run after any merge; None runs no compare.
		/// </summary>
		public enum CompareType
		{
			Burden,
			Components,
			SupportingEvents,
			Items,
			LaborMinimums,
			None
		}

		/// <summary>
		/// Chooses the merge step run before any compare; None runs no merge.
		/// </summary>
		public enum MergeType
		{
			Burden,
			Components,
			SupEv,
			Items,
			LaborMinimums,
			None
		}

		/// <summary>
		/// The designer creates the form with Opacity 0, so a run that finishes within this many
		/// milliseconds never becomes visible.
		/// </summary>
		const int PAUSE_BEFORE_DISPLAY = 500;

		ICompareMergeDialog _mergeDialog;
		DateTime _startTime;
		CompareType _compareType;
		string _compareString, _mergeString;
		MergeType _mergeType;
		bool _cancelled;
		MergeProgressInfo _mergeInfo;
		/// <summary>
		/// Last total passed to TotalItems; ItemsCompared scales elapsed time by this over the
		/// processed count.
		/// </summary>
		int _totalCount;
		/// <summary>
		/// Seconds component of the last estimate shown, used to skip small changes in the estimate
		/// label.
		/// </summary>
		int _lastEstimateSeconds;
		/// <summary>
		/// Prevents the Activated handler from starting a second run when message pumping during
		/// the work activates the form again.
		/// </summary>
		bool _inProgress = false;

		#region UI Components Code

		private SmoothProgressBar _progressBar;
		private System.Windows.Forms.Button _abortButton;
		private System.Windows.Forms.Label _estimatedTime;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label _elapsedTime;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label _totalItemsToCompare;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label _itemsCompared;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label _targetPL;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label _sourcePL;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Constructor
		public CompareProgressForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();
            base.ReplaceLanguage();
		}
		#endregion

		/// <summary>
		/// Must be called before the form is shown, because the Activated handler reads the info
		/// and runs the chosen steps. The dialog passed in is told to abort when the user confirms
		/// Abort.
		/// </summary>
		public void Initialize( MergeProgressInfo mergeInfo, CompareType compareType, MergeType mergeType, ICompareMergeDialog mergeDialog )
		{
			_mergeDialog = mergeDialog;
			this.CurrentCompareType = compareType;
			this.CurrentMergeType = mergeType;
			_mergeInfo = mergeInfo;
			this.SetFieldsFromInfo();
		}

		#region Dispose
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._progressBar = new SmoothProgressBar();
			this._abortButton = new System.Windows.Forms.Button();
			this._estimatedTime = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this._elapsedTime = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this._totalItemsToCompare = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this._itemsCompared = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._targetPL = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this._sourcePL = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _progressBar
			// 
			this._progressBar.Current = 0;
			this._progressBar.Location = new System.Drawing.Point(72, 176);
			this._progressBar.Maximum = 0;
			this._progressBar.Name = "_progressBar";
			this._progressBar.ShowPercentage = true;
			this._progressBar.Size = new System.Drawing.Size(280, 24);
			this._progressBar.TabIndex = 33;
			// 
			// _abortButton
			// 
			this._abortButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._abortButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._abortButton.Location = new System.Drawing.Point(184, 344);
			this._abortButton.Name = "_abortButton";
			this._abortButton.Size = new System.Drawing.Size(75, 23);
			this._abortButton.TabIndex = 0;
			this._abortButton.Text = "Abort";
			this._abortButton.Click += new System.EventHandler(this._abortButton_Click);
			// 
			// _estimatedTime
			// 
			this._estimatedTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._estimatedTime.Location = new System.Drawing.Point(304, 296);
			this._estimatedTime.Name = "_estimatedTime";
			this._estimatedTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._estimatedTime.Size = new System.Drawing.Size(48, 23);
			this._estimatedTime.TabIndex = 31;
			this._estimatedTime.Text = "00:00:00";
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(72, 296);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(216, 16);
			this.label7.TabIndex = 30;
			this.label7.Text = "Estimated Time:";
			// 
			// _elapsedTime
			// 
			this._elapsedTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._elapsedTime.Location = new System.Drawing.Point(304, 272);
			this._elapsedTime.Name = "_elapsedTime";
			this._elapsedTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._elapsedTime.Size = new System.Drawing.Size(48, 23);
			this._elapsedTime.TabIndex = 29;
			this._elapsedTime.Text = "00:00:00";
			// 
			// label9
			// 
			this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label9.Location = new System.Drawing.Point(72, 272);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(216, 16);
			this.label9.TabIndex = 28;
			this.label9.Text = "Elapsed Time:";
			// 
			// _totalItemsToCompare
			// 
			this._totalItemsToCompare.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._totalItemsToCompare.Location = new System.Drawing.Point(304, 248);
			this._totalItemsToCompare.Name = "_totalItemsToCompare";
			this._totalItemsToCompare.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._totalItemsToCompare.Size = new System.Drawing.Size(48, 23);
			this._totalItemsToCompare.TabIndex = 27;
			this._totalItemsToCompare.Text = "99999";
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(72, 248);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(216, 16);
			this.label6.TabIndex = 26;
			this.label6.Text = "Total Data Points to Compare:";
			// 
			// _itemsCompared
			// 
			this._itemsCompared.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemsCompared.Location = new System.Drawing.Point(312, 224);
			this._itemsCompared.Name = "_itemsCompared";
			this._itemsCompared.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._itemsCompared.Size = new System.Drawing.Size(40, 23);
			this._itemsCompared.TabIndex = 25;
			this._itemsCompared.Text = "99999";
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(72, 224);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(216, 16);
			this.label3.TabIndex = 24;
			this.label3.Text = "Data Points Compared:";
			// 
			// _targetPL
			// 
			this._targetPL.AutoSize = true;
			this._targetPL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._targetPL.Location = new System.Drawing.Point(168, 120);
			this._targetPL.Name = "_targetPL";
			this._targetPL.Size = new System.Drawing.Size(61, 13);
			this._targetPL.TabIndex = 23;
			this._targetPL.Text = "_________";
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(64, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 22;
			this.label4.Text = "Target:";
			// 
			// _sourcePL
			// 
			this._sourcePL.AutoSize = true;
			this._sourcePL.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._sourcePL.Location = new System.Drawing.Point(168, 88);
			this._sourcePL.Name = "_sourcePL";
			this._sourcePL.Size = new System.Drawing.Size(61, 13);
			this._sourcePL.TabIndex = 21;
			this._sourcePL.Text = "_________";
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(64, 88);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 20;
			this.label2.Text = "Source:";
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 23);
			this.label1.TabIndex = 19;
			this.label1.Text = "Comparing Price List Information.  Please Wait...";
			// 
			// CompareProgressForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._abortButton;
			this.ClientSize = new System.Drawing.Size(410, 381);
			this.ControlBox = false;
			this.Controls.Add(this._progressBar);
			this.Controls.Add(this._abortButton);
			this.Controls.Add(this._estimatedTime);
			this.Controls.Add(this.label7);
			this.Controls.Add(this._elapsedTime);
			this.Controls.Add(this.label9);
			this.Controls.Add(this._totalItemsToCompare);
			this.Controls.Add(this.label6);
			this.Controls.Add(this._itemsCompared);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._targetPL);
			this.Controls.Add(this.label4);
			this.Controls.Add(this._sourcePL);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CompareProgressForm";
			this.Opacity = 0;
			this.Text = "Comparing";
			this.Activated += new System.EventHandler(this.CompareProgressForm_Activated);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		#endregion

		bool CheckCancelled()
		{
			// Pumps pending messages first so that a queued click on Abort can set the flag before
			// it is read.
			Application.DoEvents();
			return _cancelled;
		}

		private CompareType CurrentCompareType
		{
			get{ return _compareType; }

			// Builds the text from the window title plus a resource suffix and "...".
			// LaborMinimums and None fall to the default branch, which uses the title alone.
			set
			{
				_compareType = value;
				switch( _compareType )
				{
					case CompareType.Burden:
						_compareString = this.Text + RS.PL_COMP_MERGE_BURDEN;
						break;
					case CompareType.Components:
						_compareString = this.Text + RS.PL_COMP_MERGE_COMPONENTS;
						break;
					case CompareType.SupportingEvents:
						_compareString = this.Text + RS.PL_COMP_MERGE_SUP_EVENTS;
						break;
					case CompareType.Items:
						_compareString = this.Text + RS.PL_COMP_MERGE_ITEMS;
						break;
					default:
						_compareString = this.Text;
						break;
				}
				_compareString += "...";
			}
		}

		private MergeType CurrentMergeType
		{
			get{ return _mergeType; }
			
			// Same scheme as CurrentCompareType, with SupEv mapped to the supporting-events
			// suffix.
			set
			{
				_mergeType = value;
				switch( _mergeType )
				{
					case MergeType.Burden:
						_mergeString = this.Text + RS.PL_COMP_MERGE_BURDEN;
						break;
					case MergeType.Components:
						_mergeString = this.Text + RS.PL_COMP_MERGE_COMPONENTS;
						break;
					case MergeType.SupEv:
						_mergeString = this.Text + RS.PL_COMP_MERGE_SUP_EVENTS;
						break;
					case MergeType.Items:
						_mergeString = this.Text + RS.PL_COMP_MERGE_ITEMS;
						break;
					default:
						_mergeString = this.Text;
						break;
				}
				_mergeString += "...";
			}
		}

		private void SetFieldsFromInfo()
		{
			this._sourcePL.Text = "";
			this._targetPL.Text = "";
			this.TotalItems = 0;
			this.ItemsCompared = 0;
		}

		/// <summary>
		/// Progress callback for merges and compares. After a cancel it asks the running operation
		/// to stop through prog.Abort and skips the display update.
		/// </summary>
		private void BumpCounter( PLCompareMergeProgress prog )
		{
			if( _cancelled )
			{
				prog.Abort = true;
				return;
			}

			this.ItemsCompared = prog.ProcessedCount;
			this.TotalItems = prog.TotalDataPointsToProcess;
			// Shows the window only after PAUSE_BEFORE_DISPLAY; earlier callbacks update it while
			// it is still invisible.
			if( ( DateTime.Now - _startTime ).TotalMilliseconds > PAUSE_BEFORE_DISPLAY )
				this.Opacity = 1.0;
			Application.DoEvents();
		}

		private void CompareProgressForm_Activated(object sender, System.EventArgs e)
		{
			// Activation also follows the confirmation box and hiding, so the flag keeps the work
			// to a single run.
			if(_inProgress)
				return;

			_inProgress = true;
			_startTime = DateTime.Now;
			this.SourcePL = _mergeInfo.SourcePLName;
			this.TargetPL = _mergeInfo.TargetPLName;
			Ixrerio.Busi.PL.PLCompareMerge mergeObj = new Ixrerio.Busi.PL.PLCompareMerge( _mergeInfo );
			PLCompareMergeProgressNotify notify = new PLCompareMergeProgressNotify( BumpCounter );

			// A cancel that is already queued closes the form before any work starts, without
			// setting DialogResult to OK.
			if( this.CheckCancelled() )
			{
				_inProgress = false;
				this.Close();
				return;
			}

			// A merge that returns false closes the form without OK, and the compare step is
			// skipped.
			switch( _mergeType )
			{
				case MergeType.Burden:
					if(!mergeObj.MergeBurdens( _mergeInfo.CompareBurdenResults, notify ))
					{
						_inProgress = false;
						this.Close();
						return;
					}
					break;
				case MergeType.Components:
					if(!mergeObj.MergeComponents( _mergeInfo.CompareComponentResults, notify ))
					{
						_inProgress = false;
						this.Close();
						return;
					}
					break;
				case MergeType.SupEv:
					if(!mergeObj.MergeSupportingEvents( _mergeInfo.CompareSupEvResults, notify ))
					{
						_inProgress = false;
						this.Close();
						return;
					}
					break;
				case MergeType.Items:
					if(!mergeObj.MergeItems( _mergeInfo.CompareItemResults, notify ))
					{
						_inProgress = false;
						this.Close();
						return;
					}
					// The graphics and sales-tax merges run only after a successful items merge,
					// and their results are not checked.
					if( _mergeInfo.MergeAllCustomGraphics )
					{
						mergeObj.MergeAllCustomGraphics();
					}
					if( _mergeInfo.CompareSalesTaxes )
					{
						mergeObj.MergeSalesTaxes();
					}
					break;
				case MergeType.LaborMinimums:
					if(!mergeObj.MergeLaborMinimums( _mergeInfo.CompareLaborMinimumResults, notify ))
					{
						_inProgress = false;
						this.Close();
						return;
					}
					break;
				default:
					break;
			}
			// Compare results replace the matching result set in the shared info, where the caller
			// can read them.
			switch( _compareType )
			{
				case CompareType.Burden:
					_mergeInfo.CompareBurdenResults = mergeObj.CompareBurdens( notify );
					break;
				case CompareType.Components:
					_mergeInfo.CompareComponentResults = mergeObj.CompareComponents( notify );
					break;
				case CompareType.SupportingEvents:
					_mergeInfo.CompareSupEvResults = mergeObj.CompareSupportingEvents( notify );
					break;
				case CompareType.Items:
					_mergeInfo.CompareItemResults = mergeObj.CompareItems( notify );
					break;
				case CompareType.LaborMinimums:
					_mergeInfo.CompareLaborMinimumResults = mergeObj.CompareLaborMinimums( notify );
					break;
				default:
					break;
			}
			// OK is set only on this path, so the caller can tell a finished run from a failed or
			// cancelled one.
			this.DialogResult = DialogResult.OK;
			this.Close();
			_inProgress = false;
		}

		private void _abortButton_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation first. On Yes, the next BumpCounter call aborts the operation;
			// on No, the window is brought forward again.
			if( MessageBoxOld.YesNoQuestion( this, RS.PL_COMP_MERGE_CLOSE_WIZARD ) == DialogResult.Yes )
			{
				_cancelled = true;
				_mergeDialog.Abort();
				this.Hide();
			}
			else
				this.BringToFront();
		}

		public string SourcePL
		{
			set
			{
				this._sourcePL.Text = value;
				this.Update();
			}
		}

		public string TargetPL
		{
			set
			{
				this._targetPL.Text = value;
				this.Update();
			}
		}

		/// <summary>
		/// Also sets the bar maximum; a total of 0 leaves the estimate in ItemsCompared unusable.
		/// </summary>
		public int TotalItems
		{
			set
			{
				_totalCount = value;
				this._totalItemsToCompare.Text = value.ToString();
				this._progressBar.Maximum = value;
			}
		}

		public int ItemsCompared
		{
			set
			{
				this._itemsCompared.Text = value.ToString();

				// Skips the estimate until more than 20 items are done, which also avoids dividing
				// by a zero count.
				if( value > 20 )
				{
					// Update estimated seconds
					DateTime currentTime = DateTime.Now;
					TimeSpan elapsedTime = currentTime - _startTime;
					// Projects the full run time from the rate so far: 10 s elapsed with 50 of 200
					// done gives 10 × 200 / 50 = 40 s.
					long leftTicks = (long)( elapsedTime.Ticks * ( (double)_totalCount/(double)value ) );
					TimeSpan estimated = TimeSpan.FromTicks( leftTicks );

					string timeString = elapsedTime.ToString();
					// TimeSpan text such as "00:00:10.1234567" is cut at the dot to "00:00:10".
					int idx = timeString.IndexOf( '.' );
					if( idx > 0 )
						timeString = timeString.Substring( 0, idx );
					this._elapsedTime.Text = timeString;
					
					// Compares only the Seconds component (0–59). An estimate moving from 40 s to
					// 42 s keeps the old label, while a move to 44 s replaces it.
					if( Math.Abs( estimated.Seconds - _lastEstimateSeconds ) > 2 )
					{
						timeString = estimated.ToString();
						idx = timeString.IndexOf( '.' );
						if( idx > 0 )
							timeString = timeString.Substring( 0, idx );
						this._estimatedTime.Text = timeString;
						_lastEstimateSeconds = estimated.Seconds;
					}
				}

				this._progressBar.Current = value;
				// Repaints the top-level window at once, because the work runs on the UI thread.
				if( this.Parent != null )
					this.TopLevelControl.Update();
			}
		}

	}

}
