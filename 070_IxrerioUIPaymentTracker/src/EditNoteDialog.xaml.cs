using System;
using System.ComponentModel;
using System.Windows;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.Res;
using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.PaymentTracker {
	/// <summary>
	/// Editor for Payment Tracker row notes.
	/// </summary>
	public partial class EditNoteDialog : DialogBase, INotifyPropertyChanged {
		#region [====== INotifyPropertyChanged Members ======]
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion
		Action<EditNoteDialog> _okCallback;
		string _note;
		PTPayRow _target;
		/// <summary>
		/// Private; instances come only from ShowDialog so Initialize always runs before display.
		/// </summary>
		EditNoteDialog() : base(false)
		{
			InitializeComponent();

			_btnCancel.Click += CancelClick;
			_btnOK.Click += OKClick;

			// The dialog binds to itself; the note box updates Note on every keystroke, so OK
			// reads the typed text without a focus change.
			DataContext = this;
		}
		void Initialize(PTPayRow row, Action<EditNoteDialog> okCallback)
		{
			_target = row;
			if(null != row)
			{
				Title = RS.PMT_TRACKER_EDIT_NOTE_FOR(row.PayType + " - " + row.Check);
				Note = row.Notes;
			}
			_okCallback = okCallback;
		}
		/// <summary>
		/// Shows the editor dialog.
		/// </summary>
		/// <param name="row">The selected pay row.</param>
		/// <param name="owner">The owner window.</param>
		/// <param name="okCallback">The method to call when "OK" is clicked, can be <see langword="null" />.</param>
		public static void ShowDialog(PTPayRow row, [NotNull] UIWindowBase owner, Action<EditNoteDialog> okCallback)
		{
			var d = new EditNoteDialog();
			d.Initialize(row, okCallback);
			d.ShowDialog(owner);
		}
		/// <summary>
		/// Gets or sets the note text.
		/// </summary>
		[NotNull]
		public string Note {
			// Never returns null, so an entry with no note reads as empty text.
			get { return _note ?? ""; }
			set {
				_note = value;
				OnChange("Note");
			}
		}
		void OnChange(string prperty)
		{
			var handler = PropertyChanged;
			if(null != handler)
				handler(this, new PropertyChangedEventArgs(prperty));
		}
		void CancelClick(object sender, RoutedEventArgs e)
		{
			// Clearing the callback first means no later path can run it after a cancel.
			_okCallback = null;
			DialogResult = false;
			Close();
		}
		void OKClick(object sender, RoutedEventArgs e)
		{
			// A null row skips the write-back, but OK still runs the callback and returns true.
			if(null != _target)
				_target.Notes = Note;
			if(null != _okCallback)
				_okCallback(this);
			_okCallback = null;
			DialogResult = true;
			Close();
		}
		protected override void OnClosedCleanUp()
		{
			_okCallback = null;
			// Unhooks both buttons so the closed dialog holds no handlers.
			_btnCancel.Click -= CancelClick;
			_btnOK.Click -= OKClick;
			base.OnClosedCleanUp();
		}
	}
}
