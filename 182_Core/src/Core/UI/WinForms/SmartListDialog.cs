/*
 * Hosts a SmartListControl2 that fills the form and forwards adding, initializing, selection and
 * refresh calls to it. Window size, position and state are kept per dialog ID in
 * CoreState.DialogsDoc: Initialize reads them, Load applies them and Closing writes them back.
 * When any added list raises GridDefaultsRestored, the window returns to the geometry captured at
 * Load and every list is reset. The dialog ID and CoreState must both be set for settings to
 * persist; otherwise only the defaults are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Core.Win32;

namespace Core.UI.WinForms
{
	/// <summary>
	/// The dialog class designed to contain multiple SmartList3's, switched with a combo box. 
	/// Use Add() to add a new SmartList3 to the list, then call InitForm() and ShowDialog().
	/// </summary>
	public class SmartListDialog : CoreForm
	{
		#region Private Variables
		private SmartListControl2 _smartListControl2;
		private bool _userSL;
		protected DialogIDEnum _smartListDialogID;
		protected WindowInfo _originalWindowInfo;
		protected DialogDoc _slDialogSettings;
		private SizeGripStyle _sizeGripStyleOriginal;
		#endregion


		#region GetSelectedRows(), SelectedRowsCount
		/// <summary>
		/// Get the list of selected DataRows
		/// </summary>
		/// <returns></returns>
		public DataRow[] GetSelectedRows()
		{
			return GetSelectedRows(false);
		}
		[Browsable(false)]
		public DataRow[] GetSelectedRows(bool forDeletion)
		{
			return _smartListControl2.GetSelectedRows(forDeletion);
		}
		/// <summary>
		/// The count of grids that have a value set to true in the check box column.
		/// </summary>
		[Browsable(false)]
		public int SelectedRowsCount
		{
			get
			{
				return _smartListControl2.SelectedRowsCount;
			}
		}
		#endregion

		#region CurrentDockConfigNode

		public SmartList3 CurrentSmartList
		{
			get { return _smartListControl2.CurrentSmartList; }
			set { _smartListControl2.CurrentSmartList = value; }
		}

		public List<SmartList3> SmartListArray
		{
			get { return _smartListControl2.SmartListArray; }
			set { _smartListControl2.SmartListArray = value; }
		}

		public List<int> ValueArray
		{
			get { return _smartListControl2.ValueArray; }
			set { _smartListControl2.ValueArray = value; }
		}
		
		public List<string> NameArray
		{
			get { return _smartListControl2.NameArray; }
			set { _smartListControl2.NameArray = value; }
		}
		
		private bool _doNotResetSizePosition;
		public bool DoNotResetSizePosition
		{
			get { return _doNotResetSizePosition; }
			set { _doNotResetSizePosition = value; }
		}
		
		/// <summary>
		/// Replacing the control disposes the old one only if the dialog created it itself. After
		/// the first assignment _userSL stays true, so a control supplied by a caller is removed
		/// but never disposed by later replacements.
		/// </summary>
		protected SmartListControl2 SmartListControl
		{
			get { return _smartListControl2; }
			set
			{
				if (_smartListControl2 != null)
				{
					Controls.Remove(_smartListControl2);
					if (!_userSL)
					{
						_smartListControl2.Dispose();
					}
				}
				_userSL = true;
				_smartListControl2 = value;
				_smartListControl2.Dock = DockStyle.Fill;
				Controls.Add(_smartListControl2);
			}
		}

		#endregion
		#region SmartListBaseForm()
		/// <summary>
		/// Add SmartList3's with the Add() function then call InitForm() and ShowDialog()
		/// </summary>
		[Description("Add SmartList3's with the Add() function then call InitForm() and ShowDialog()")]
		public SmartListDialog()
		{
			InitializeComponent();
			_smartListControl2 = new SmartListControl2();
			_smartListControl2.Dock = DockStyle.Fill;
			Controls.Add(_smartListControl2);
		}
		/// <summary>
		/// Add SmartList3's with the Add() function then call InitForm() and ShowDialog()
		/// </summary>
		[Description("Add SmartList3's with the Add() function then call InitForm() and ShowDialog()")]
		public SmartListDialog(DialogIDEnum smartListDialogID)
			: this()
		{
			_smartListDialogID = smartListDialogID;
		}
		#endregion

		public override void Initialize(ICoreState coreState)
		{
			// Uses the ID given to the constructor; Unknown (for example from the parameterless
			// constructor) turns off saving and restoring.
			Initialize(coreState, _smartListDialogID);
		}

		public void Initialize(ICoreState coreState, DialogIDEnum smartListDialogID)
		{
			base.Initialize(coreState);
			_smartListDialogID = smartListDialogID;
			GetSmartListDialogSettings();
			// Records the form's own grip style so SetSizeGrip can tell whether it may toggle the
			// grip.
			_sizeGripStyleOriginal = SizeGripStyle;
		}

		#region InitializeComponent() (generated)
		void InitializeComponent()
		{
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(320, 300);
			this.Name = "SmartListDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SmartListDialog";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SmartListDialog_Closing);
			this.SizeChanged += new System.EventHandler(this.SmartListDialog_SizeChanged);
			this.Load += new System.EventHandler(this.SmartListDialog_Load);
		}
		#endregion
		#region Add()
		/// <summary>
		/// Add a new SmartList3 to the list.
		/// </summary>
		/// <param name="name">Name (label) on the SmartList3 tab</param>
		/// <param name="smartList">current SmartList3 instance</param>
		public void Add(SmartList3 smartList, int value1, string name)
		{
			// The control also subscribes its own GridDefaultsRestored handler when InitForm runs;
			// this adds the dialog's handler so the window geometry is reset as well.
			_smartListControl2.Add(smartList, value1, name);
			if (smartList != null)
			{
				smartList.GridDefaultsRestored += new GridDefaultsRestoredEventHandler(smartList_GridDefaultsRestored);
			}
		}
		#endregion
		#region AttachToExistingSlot()
		/// <summary>
		/// Attach a temporary SL to an existing slot
		/// </summary>
		/// <param name="smartList">the SL object to be attached</param>
		/// <param name="pos">pos of the existing slot</param>
		public void AttachToExistingSlot(SmartList3 smartList, int pos)
		{
			_smartListControl2.AttachToExistingSlot(smartList, pos);
		}
		#endregion

		public void ClearSLs()
		{
			// Detaches the dialog's handlers before the control disposes the lists; the control's
			// ClearSLs detaches only its own handlers.
			foreach (SmartList3 smartList in _smartListControl2.SmartListArray)
			{
				if (smartList != null)
				{
					smartList.GridDefaultsRestored -= smartList_GridDefaultsRestored;
				}
			}
			_smartListControl2.ClearSLs();
		}

		#region InitForm()
		/// <summary>
		/// Finish setting up before showing the form
		/// </summary>
		public bool InitForm()
		{
			return InitForm(0);
		}
		public bool InitForm(int initialSmartList)
		{
			bool retval = _smartListControl2.InitForm(initialSmartList);
			// The control's InitForm sets CurrentSmartList only when at least one list was added,
			// so this line needs an earlier Add.
			CancelButton = _smartListControl2.CurrentSmartList.ButtonList.GetCancelButton;
			return retval;
		}
		#endregion 
		#region RefreshSL()
		/// <summary>
		/// Update grid data
		/// </summary>
		public void RefreshSL()
		{
			_smartListControl2.RefreshSL();
		}
		#endregion

		private void SetSizeGrip()
		{
			// A grip style set to Show or Hide is left alone. With Auto, the grip is hidden while
			// maximized and restored to Auto otherwise.
			if (_sizeGripStyleOriginal == SizeGripStyle.Auto)
			{
				if (WindowState == FormWindowState.Maximized)
				{
					SizeGripStyle = SizeGripStyle.Hide;
				}
				else
				{
					SizeGripStyle = SizeGripStyle.Auto;
				}
			}
		}
		#region Save/Restore/ResetSmartListDialogSettings()
		private void SaveSmartListDialogSettings()
		{
			if (_smartListDialogID != DialogIDEnum.Unknown && CoreState != null)
			{
				DialogDoc dd = new DialogDoc {ID = _smartListDialogID, WindowInfo = GetWindowInfo()};

				CoreState.DialogsDoc.AddOrUpdate(dd);
			}
		}
		private void GetSmartListDialogSettings()
		{
			if (_smartListDialogID != DialogIDEnum.Unknown && CoreState != null)
			{
				// If no entry exists, the field stays null and RestoreSmartListDialogSettings does
				// nothing.
				if (!CoreState.DialogsDoc.GetFromID((int)_smartListDialogID, out _slDialogSettings))
				{
					_slDialogSettings = null;
				}
			}
		}

		private void RestoreSmartListDialogSettings()
		{
			// Saved geometry is applied only when the form is top level, not when it is embedded
			// as a child control.
			if (TopLevel && _slDialogSettings != null)
			{
				System.Drawing.Rectangle rect = Core.Sys.Drawing.ConvertRectangle.ToSystemDrawingRectangle(_slDialogSettings.WindowInfo.Rectangle);
				Location = new Point(rect.Left, rect.Top);
				Width = rect.Width;
				Height = rect.Height;
				// The rectangle is applied first; SetWindowState then applies the saved state,
				// such as maximized, and updates the size grip to match.
				SetWindowState(_slDialogSettings.WindowInfo);
			}
		}
		#endregion

		#region ResetToDefaultSettings()
		/// <summary>
		/// Reset to SmartList controls to original settings
		/// </summary>
		private void ResetToDefaultSettings()
		{
			if (TopLevel && _originalWindowInfo != null)
			{
				// _originalWindowInfo is the geometry captured at Load before saved settings were
				// applied, so this returns the window to its designed size and position.
				SetWindowInfo(_originalWindowInfo, true);
			}

			_smartListControl2.ResetToDefaultSettings();
		}
		#endregion

		private void SetWindowState(WindowInfo wi)
		{
			SetWindowInfo(wi, false);
			SetSizeGrip();
		}

		#region Events
		private void SmartListDialog_SizeChanged(object sender, EventArgs e)
		{
			SetSizeGrip(); 
		}

		private void SmartListDialog_Load(object sender, EventArgs e)
		{
			// The original geometry has to be captured before the restore; in the other order, the
			// "defaults" would be the saved user settings.
			_originalWindowInfo = GetWindowInfo();
			RestoreSmartListDialogSettings();
			// Fills in the list's "None" item text from the dialog title if it is empty, and
			// starts the control's timer that moves focus to the search field and turns mnemonic
			// keys back on.
			_smartListControl2.OnSmartListDialogLoad(Text);
		}

		private void SmartListDialog_Closing(object sender, CancelEventArgs e)
		{
			// Saves on every close, whatever the dialog result.
			SaveSmartListDialogSettings();
		}
		private void smartList_GridDefaultsRestored(object sender, EventArgs e)
		{
			ResetToDefaultSettings();
		}

		#endregion
	}
}
