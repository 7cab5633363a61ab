/*
 * Shows a dialog listing the reminder items that are due, where the user can dismiss some or all
 * of them or choose Remind Me with a snooze interval. Callers fetch the items with HasItems, then
 * call Initialize and then Populate; Populate uses the translator that Initialize sets. Dismissed
 * rows are deleted from the reminder table object that Initialize stores, keyed by the value kept
 * in each row's Tag. The dialog closes with Cancel once nothing is left and with OK for Remind Me.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;

using Core.UI;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.Writer
{
	/// <summary>
	/// Activity calendar reminder dialog.
	/// </summary>
	public class Reminder : FormBase
	{
		private IReminder           _reminderTbl;
		private Translator      	_translator;
		private ListView            _lvItemList;
		private ColumnHeader        colDescription;
		private ColumnHeader        colDate;
		private Button              _btnDismiss;
		private Button              _btnDismissAll;
		private Label               label1;
		private ComboBox            _cbSnooze;
		private Button              _btnRemind;

		/// <summary>
		/// Construct a Reminder
		/// </summary>
		public Reminder() : base()
		{
			InitializeComponent();

			// replace language
			ReplaceLanguage();

			// replace application
			Text = string.Format( Text, Core.Data.ApplicationData.GetApplicationForDisplay() );
		}
		public void Initialize( Ixrerio.Interface.ITables.IXm8Tables xm8Tables, Translator translator )
		{
			// Deletes go to the object returned by ConstructCopy, not to xm8Tables.Reminder
			// itself. Selecting index 0 ("5 minutes") keeps SnoozeInterval nonzero by default.
			_reminderTbl    = (IReminder) xm8Tables.Reminder.ConstructCopy();
			_translator	    = translator;
			_cbSnooze.SelectedIndex      = 0;
		}
		//-----------------------------------------------------------------------
		public int SnoozeInterval
		{
			get
			{
				// Returns minutes for each combo index, in the order the items are added in
				// InitializeComponent. For example, index 8 ("1 day") gives 1440, which is 24 ×
				// 60. No selection (-1) falls to 0. Reordering the combo items requires changing
				// this switch.
				switch( _cbSnooze.SelectedIndex )
				{
					default: return 0;
					case  0: return 5;
					case  1: return 10;
					case  2: return 15;
					case  3: return 30;
					case  4: return 60;
					case  5: return 120;
					case  6: return 240;
					case  7: return 480;
					case  8: return 1440;
					case  9: return 2880;
					case 10: return 4320;
					case 11: return 5760;
					case 12: return 10080;
				}
			}
		}
		//-----------------------------------------------------------------------
		public static bool HasItems( [NotNull] IReminder reminderTbl, out List<ReminderSelectionItem> items )
		{
			items = null;
			// Any exception from the lookup counts as having no items, and items is then left
			// null.
			try
			{
				items = reminderTbl.GetSelectionItems( new XWDateTime(true) );
			}
			catch( Exception )
			{
				return false;
			}
			if( items==null )
				return false;

			return items.Count > 0;
		}
		//-----------------------------------------------------------------------
		public void Populate( [NotNull] List<ReminderSelectionItem> items )
		{
			foreach( ReminderSelectionItem item in items )
			{
				// A Start of zero ticks shows an empty date cell instead of a date.
				string startDate    = ( item.Start.Ticks == 0 ? string.Empty :item.Start.ToShortDateString() );
				string description	= item.Description;

				ListViewItem lvItem =
					new ListViewItem( _translator.ProcessActivityDescToDisplay(description) );
				lvItem.SubItems.Add( startDate );
				// The dismiss handlers cast this Key back to XWDateTime to delete the matching
				// entry.
				lvItem.Tag = item.Key;
				_lvItemList.Items.Add( lvItem );
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this._lvItemList = new System.Windows.Forms.ListView();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.colDate = new System.Windows.Forms.ColumnHeader();
			this._btnDismiss = new System.Windows.Forms.Button();
			this._btnDismissAll = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this._cbSnooze = new System.Windows.Forms.ComboBox();
			this._btnRemind = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _lvItemList
			// 
			this._lvItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lvItemList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colDescription,
            this.colDate});
			this._lvItemList.FullRowSelect = true;
			this._lvItemList.Location = new System.Drawing.Point(8, 8);
			this._lvItemList.Name = "_lvItemList";
			this._lvItemList.Size = new System.Drawing.Size(450, 168);
			this._lvItemList.TabIndex = 0;
			this._lvItemList.UseCompatibleStateImageBehavior = false;
			this._lvItemList.View = System.Windows.Forms.View.Details;
			this._lvItemList.SelectedIndexChanged += new System.EventHandler(this._lvItemList_SelectedIndexChanged);
			// 
			// colDescription
			// 
			this.colDescription.Text = "Description";
			this.colDescription.Width = 270;
			// 
			// colDate
			// 
			this.colDate.Text = "Start Date";
			this.colDate.Width = 176;
			// 
			// _btnDismiss
			// 
			this._btnDismiss.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDismiss.Enabled = false;
			this._btnDismiss.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDismiss.Location = new System.Drawing.Point(306, 184);
			this._btnDismiss.Name = "_btnDismiss";
			this._btnDismiss.Size = new System.Drawing.Size(75, 23);
			this._btnDismiss.TabIndex = 1;
			this._btnDismiss.Text = "&Dismiss";
			this._btnDismiss.Click += new System.EventHandler(this._btnDismiss_Click);
			// 
			// _btnDismissAll
			// 
			this._btnDismissAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDismissAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDismissAll.Location = new System.Drawing.Point(386, 184);
			this._btnDismissAll.Name = "_btnDismissAll";
			this._btnDismissAll.Size = new System.Drawing.Size(75, 23);
			this._btnDismissAll.TabIndex = 2;
			this._btnDismissAll.Text = "Dismiss &All";
			this._btnDismissAll.Click += new System.EventHandler(this._btnDismissAll_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(8, 234);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(226, 27);
			this.label1.TabIndex = 3;
			this.label1.Text = "&Click the Remind Me button to be reminded in:";
			// 
			// _cbSnooze
			// 
			this._cbSnooze.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._cbSnooze.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbSnooze.Items.AddRange(new object[] {
            "5 minutes",
            "10 minutes",
            "15 minutes",
            "30 minutes",
            "1 hour",
            "2 hours",
            "4 hours",
            "8 hours",
            "1 day",
            "2 day",
            "3 day",
            "4 day",
            "1 week"});
			this._cbSnooze.Location = new System.Drawing.Point(240, 231);
			this._cbSnooze.Name = "_cbSnooze";
			this._cbSnooze.Size = new System.Drawing.Size(121, 21);
			this._cbSnooze.TabIndex = 4;
			// 
			// _btnRemind
			// 
			this._btnRemind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnRemind.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnRemind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnRemind.Location = new System.Drawing.Point(367, 229);
			this._btnRemind.Name = "_btnRemind";
			this._btnRemind.Size = new System.Drawing.Size(94, 23);
			this._btnRemind.TabIndex = 5;
			this._btnRemind.Text = "Remind Me";
			this._btnRemind.Click += new System.EventHandler(this._btnRemind_Click);
			// 
			// Reminder
			// 
			this.AcceptButton = this._btnRemind;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(466, 261);
			this.Controls.Add(this._btnRemind);
			this.Controls.Add(this._cbSnooze);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._btnDismissAll);
			this.Controls.Add(this._btnDismiss);
			this.Controls.Add(this._lvItemList);
			this.MinimumSize = new System.Drawing.Size(456, 160);
			this.Name = "Reminder";
			this.Text = "{0} - Activity Calendar Reminder";
			this.ResumeLayout(false);

		}
		#endregion
		//-----------------------------------------------------------------------
		private void _lvItemList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Dismiss starts disabled and is enabled only while at least one row is selected.
			_btnDismiss.Enabled = ( _lvItemList.SelectedItems.Count > 0 );
		}
		//-----------------------------------------------------------------------
		private void _btnDismiss_Click(object sender, System.EventArgs e)
		{
			foreach( ListViewItem item in _lvItemList.SelectedItems )
			{
				_reminderTbl.Delete( (XWDateTime) item.Tag );
				item.Remove();
			}
			// Dismissing the last row closes the dialog just as Dismiss All does.
			if( _lvItemList.Items.Count == 0 )
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
		}
		//-----------------------------------------------------------------------
		private void _btnDismissAll_Click(object sender, System.EventArgs e)
		{
			foreach( ListViewItem item in _lvItemList.Items )
				_reminderTbl.Delete( (XWDateTime) item.Tag );
			
			_lvItemList.Items.Clear();

			// Cancel tells the caller this close is a dismissal, not Remind Me, which returns OK.
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		//-----------------------------------------------------------------------
		private void _btnRemind_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
