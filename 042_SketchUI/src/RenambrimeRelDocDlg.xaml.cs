#region Using directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Core.UI;
using Sketch.Data.Res;
using Sketch.Interface;
using MessageBox = System.Windows.MessageBox;
#endregion

namespace Sketch.UI 
{
	public partial class RenambrimeRelDocDlg : UIWindowBase 
	{
		private IHost _iHost;
		private GroupingElement _ele;
		private Workspace _wa;

		public string TbxNewCode
		{
			get { return _tbxNewCode.Text; }
			set { _tbxNewCode.Text = value; }
		}

		public string TbxNewName
		{
			get { return _tbxNewName.Text; }
			set { _tbxNewName.Text = value; }
		}

		// Initialization
		public RenambrimeRelDocDlg() 
		{
			InitializeComponent();
			_tbxNewName.Focus();
		}

		// Clean up
		public void CleanUp()
		{
			_wa = null;					// workspace object currently holding onto this form object
			_ele = null;				// grouping element we're renaming
			_iHost = null;				// get rid of reference to host
		}

		//Passing this stuff so this form can do the modification 
        public void Initialize(IHost iHost, GroupingElement ele, Workspace wa)
		{
			_iHost = iHost;
			_ele = ele;
			_wa = wa;
		}

		// Event handlers
		private void _btnOk_Click(object sender, RoutedEventArgs e)
		{
			AcceptNameChange();
		}

		private void AcceptNameChange()
		{
			// Both fields must be non-empty before uniqueness is checked; on empty input only a
			// message is shown and the dialog still closes.
			if(_tbxNewName.Text.Length > 0 && _tbxNewCode.Text.Length > 0)
			{
				string newName = _tbxNewName.Text;
				string oldName = _ele.Description;
				string newCode = _tbxNewCode.Text;
				string oldCode = _ele.Code;

				if(DocNameAndCodeUnique(newName, newCode)) 
				{
					//Set code and description to new values
					_ele.Code = newCode;
					_ele.Description = newName;

					// When no physical room exists, the rename goes through the host; otherwise
					// only the changed flag is set so the room is written out with the new name.
					if(_iHost.DoesGroupingRoomExist(_ele) == Status.NameDoesntExist)
					{
						//if there's no physical room for the sketch document, we still need to update this name in the leveltool platform db
						if (_iHost.RenameGroupingElement(ref _ele) == Status.OK)
						{
							// turn on the changed flag so user can save
							_iHost.SetChanged();

							// These are set again after a successful host rename because
							// RenameGroupingElement takes the element by ref; the stored code is
							// upper-cased.
							_ele.Description = newName;  
							_ele.Code = newCode.ToUpper();
						}
						else
						{
							MessageBox.Show(_iHost.LastError);

							// Restore
							_ele.Description = oldName;  
							_ele.Code = oldCode;						
						}
					}
					else
					{
						// turn on changed flag so the room with new name will be written out
						_iHost.SetChanged();
					}
				}
				else
				{
					// A non-unique result with an unchanged name is not treated as an error; only
					// the changed flag is set.
					if(newName != oldName)
					{
						MessageBox.Show(RC.GetStr("SKETCH_NAME_CODE_MUST_BE_UNIQUE"));
					}
					else
					{
						// turn on changed flag because of auto coding
						_iHost.SetChanged();
					}
				}
			}
			else
			{
				// Name and code must not be null
				MessageBox.Show(RC.GetStr("NAME_AND_CODE_REQUIRED"));
			}

			// Closes on every path, including the error paths, so a failed rename never leaves the
			// dialog open for a retry.
			Close();
		}

		private void CancelRename()
		{
			// Clearing both boxes lets a caller reading TbxNewName or TbxNewCode after close see
			// empty strings for a cancel.
			_tbxNewName.Text =	string.Empty;
			_tbxNewCode.Text =  string.Empty;

			Close();
		}

		private void _tbxNewName_TextChanged(object sender, TextChangedEventArgs e)
		{
			if(Convert.ToBoolean(_cbxAutoCode.IsChecked))
			{
				string nm = _tbxNewName.Text;

				// An emptied name also clears the code, and no code lookup is made for an empty
				// name.
				if(nm.Length == 0)
				{
					_tbxNewName.Text = string.Empty;
					_tbxNewCode.Text = string.Empty;
					return;
				}

				string code = _iHost.GetValidGroupingCodeFromName(_ele, nm);

				// A null result from the host leaves the current code text unchanged.
				if (code != null)
				{
					_tbxNewCode.Text = code;
				}
			}
		}

		private void _cbxAutoCode_Click(object sender, RoutedEventArgs e)
		{
			if(_cbxAutoCode.IsChecked.HasValue && _cbxAutoCode.IsChecked == true)
				_tbxNewCode.IsReadOnly = true;
			else
			{
				_tbxNewCode.IsReadOnly = false;
				_tbxNewCode.IsEnabled = true;
			}
		}

		private void _btnCancel_Click(object sender, RoutedEventArgs e)
		{
			CancelRename();
		}

		//return true if unique, false if it's dup or empty
		private bool DocNameAndCodeUnique(string newName, string newCode)
		{
			return _wa.AreNameAndCodeUnique(newName, newCode);		
		}

		private void RenambrimeRelDocDlgWin_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Key == Key.Escape)
				CancelRename();

			if(e.Key == Key.Return)
				AcceptNameChange();
		}
	}
}
