/*
 * Event handlers for the PLWriter2 form: keyboard shortcuts, menu and toolbar clicks, tree view
 * events, the idle loop and form closing, most of which delegate to helpers such as SaveData,
 * ClosePL, DeleteItm, PasteItm and ProcessUndo. Navigation is deferred: a tree selection or link
 * click calls RestartWait and EverybodyFreeze and queues a command in _cmdQueue, and
 * PLWriter2_Idle runs DoCmds only after _refTimer has elapsed once without a restart. _plWS holds
 * PLScreen controls, and the last one is the current screen. _readOnly blocks the edit handlers.
 * Opening a PL loads it into a new PL_Data2, swaps it into _plDataMod only after ClosePL succeeds,
 * then tears down the old screens and calls Init.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.PLControls;
using AppData = Core.Data.ApplicationData;
using PLData2 = Ixrerio.Busi.PLData.PL_Data2;
using PLDoc = Ixrerio.Data.PLDoc.PLDoc;
using Urls = Core.Data.Urls;
using CModel = Core.MP.Model;

#pragma warning disable 0219

namespace Ixrerio.UI.PLWriter2
	{
	public partial class PLWriter2 : Ixrerio.UI.Low.Xm8Form
		{
		#region Top Level Event Handling

		/// <summary>
		/// Called on KeyDown in form or controls.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PLWriter2_KeyDown( object sender, KeyEventArgs e )
			{
			Control ctrl, sampCtrl;

			// Keys not handled here leave e.Handled false, so normal key processing continues to
			// the focused control.
			switch( e.KeyCode )
				{
				// Trapped keys

				case Keys.Return:
					// enter key clicks default button
					ctrl = GetActiveControl();
					// The button clicked is whichever active control implements IButtonControl,
					// and e.Handled is set only in that case.
					if( ctrl is IButtonControl )
						{
						((IButtonControl) ctrl).PerformClick();
						e.Handled = true;
						}

					// let the input control handle any return key processing
					break;
				
				// Trapped keystrokes

				case Keys.Left:
					// Only Alt+Left navigates back, so a plain Left still moves the caret or the
					// tree selection.
					if( e.Alt )
						{
						Back();
						e.Handled = true;
						}
					break;

				// Up does nothing at form level; Ctrl+Shift+Up is handled in _plTree_KeyDown.
				case Keys.Up:
					break;

				case Keys.Right:
					if( e.Alt )
						{
						Forward();
						e.Handled = true;
						}
					break;

				// F3 is consumed whatever the modifiers or the read-only state.
				case Keys.F3:
					DoFind();
					e.Handled = true;
					break;

				case Keys.Z:
					// Undo needs Ctrl and a writable PL, so a plain Z still types;
					// ProcessUndo(false) undoes and ProcessUndo(true) redoes, as the Edit menu
					// handlers show.
					if( _readOnly == true || e.Control == false )
						break;
					ProcessUndo( false );
					e.Handled = true;
					break;

				case Keys.Y:
					if( _readOnly == true || e.Control == false )
						break;
					ProcessUndo( true );
					e.Handled = true;
					break;

				// Delete removes a tree item only while the tree is active; in other controls the
				// key passes through untouched.
				case Keys.Delete:
					sampCtrl = GetActiveControl();
					if( sampCtrl != _plTree )
						break;
					DeleteItm();
					e.Handled = true;
					break;

				default:
					break;
				}
			}

		/// <summary>
		/// Handle tree stuff we want.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _plTree_KeyDown( object sender, KeyEventArgs e )
			{
			TreeNode node;

			switch( e.KeyCode )
				{
				// Ctrl+Shift+Up and Ctrl+Shift+Down move the selection to the previous or next
				// sibling, and the key is consumed even when there is no such sibling;
				// SelectedNode is assumed non-null.
				case Keys.Up:		// move up item
					if( e.Control == false || e.Shift == false )
						break;

					// PrevNode and NextNode stay on the same level, so the selection never leaves
					// the current parent.
					node = _plTree.SelectedNode.PrevNode;
					if( node != null )
						_plTree.SelectedNode = node;
					e.Handled = true;
					break;

				case Keys.Down:		// move down item
					if( e.Control == false || e.Shift == false )
						break;

					node = _plTree.SelectedNode.NextNode;
					if( node != null )
						_plTree.SelectedNode = node;
					e.Handled = true;
					break;

				default:
					break;
				}
			}
			#endregion

		#region Top Level Menu Handlers

		/// <summary>
		/// The options menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miOptions_Click( object sender, EventArgs e )
			{
			// The using block disposes the dialog once it closes, whatever the result.
			using( Options opts = new Options() )
				{
				opts.Initialize( _optData );

				if( opts.ShowDialog( this ) == DialogResult.OK )
					{
					// reset and start backup
					SaveOptions();
					// BackupInterval is in minutes, converted to milliseconds; for example 5 gives
					// 5 * 60 * 1000 = 300000. Zero or a negative value stops the backup timer
					// instead.
					if( _optData.BackupInterval > 0 )
						{
						_backupTimer.Interval = _optData.BackupInterval * 60 * 1000;
						_backupTimer.Start();
						}
					else
						_backupTimer.Stop();

					// Open is shown only when saving to disk with _sa or _debug set, the same
					// condition that selects the file dialog branch in _Open_Click.
					if( _optData.SaveToDisk && ( _sa || _debug ) )
						{
						_miOpen.Visible = true;
						_miOpen.Enabled = true;
						}
					else
						{
						_miOpen.Visible = false;
						_miOpen.Enabled = false;
						}
					}
				}
			}

		/// <summary>
		/// The edit - duplicate menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miDuplicate_Click( object sender, EventArgs e )
			{
			DuplicateItem();
			}

		/// <summary>
		/// The edit - cut menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miCut_Click( object sender, EventArgs e )
			{
			CopyItm( true );
			}

		/// <summary>
		/// The edit - copy menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miCopy_Click( object sender, EventArgs e )
			{
			CopyItm( false );
			}

		/// <summary>
		/// The edit - paste attach menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miPasteAttach_Click( object sender, EventArgs e )
			{
			PasteItm( false );
			}

		/// <summary>
		/// The edit - paste insert menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miPasteInsert_Click( object sender, EventArgs e )
			{
			PasteItm( true );
			}

		/// <summary>
		/// The edit - delete menu item was clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miDelete_Click( object sender, EventArgs e )
			{
			Control ctrl;
            PropertyInfo pi;

            // Read-only PLs ignore Delete entirely, including deletes inside text controls.
            if (_readOnly)
            {
                return;
            }
			
            ctrl = GetActiveControl();

        	if( ctrl == null)
				return;

			// With the tree active this deletes the selected item; every other control is handled
			// by reflection below.
			if( ctrl.Equals(_plTree))
			{
                DeleteItm();
				return;
			}

			// Reflection lets any control exposing SelectedText, SelectionStart and Text behave
			// like a text box without type checks; controls lacking SelectedText are left alone.
			pi = ctrl.GetType().GetProperty( "SelectedText" );
        
            if( pi != null )
                {
                // With a selection, clearing SelectedText removes just the selected text; the
                // casts assume these properties are string and int.
                if( ((string)pi.GetValue(ctrl,null)).Length > 0 )
                    pi.SetValue(ctrl, string.Empty, null);
                else
                    {
                    // Without a selection, one character at the caret is removed, like the Delete
                    // key: Text "abc" with SelectionStart 1 becomes "ac", and a caret at the end
                    // (nStart equal to Length) removes nothing.
                    pi = ctrl.GetType().GetProperty( "SelectionStart" );
                    if( pi != null )
                        {
                        int nStart = (int) pi.GetValue(ctrl,null);
                        if( nStart >= 0 )
                            {
                            pi = ctrl.GetType().GetProperty( "Text" );
                            if( pi != null )
                                {
                                string sText = (string) pi.GetValue(ctrl,null);
                                if( string.IsNullOrEmpty( sText ) == false && nStart < sText.Length )
                                    {
                                    sText = sText.Remove( nStart, 1 );
                                    pi.SetValue(ctrl, sText, null);
                                    }
                                }
                            }
                         }
                    }
                }
			}

		/// <summary>
		/// Handle form closing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PLWriter2_Closing( object sender, CancelEventArgs e )
			{
			string				msg = "";
			int					n;
			DialogResult		dr;
			PLScreen			screen;

			// SaveOptions is retried while _needToSaveOptions stays set, stopping after ten
			// attempts so closing cannot loop forever.
			for( n = 0; _needToSaveOptions == true && n < 10; n++ )
				SaveOptions();

			// _noSave is set by the save-and-exit handlers after a successful save, so the form
			// closes without asking again.
			if( _noSave == true )
				{
				ClosePL( ref msg );
				return;
				}

			// Read-only PLs never prompt. No falls through to ClosePL and discards the changes.
			if( DataChanged() == true && _readOnly == false )
				{
				dr = MessageBoxOld.YesNoCancelQuestion(this, RS.PLWRITER_PL_MODIFIED_SAVE);
                if (dr == DialogResult.Cancel)
                    {
                    // Cancel refreshes the current (last) screen from the data and keeps the form
                    // open.
                    screen = _plWS.Controls[_plWS.Controls.Count - 1] as PLScreen;
                    if (screen != null)
                        screen.GetFreshData();
                    e.Cancel = true;
                    }

                else if (dr == DialogResult.Yes)
                    {
                    // A failed save cancels closing so the changes are not lost.
                    if( SaveData() == false )
						e.Cancel = true;
                    }
				}

			if( e.Cancel == false )
				ClosePL( ref msg );
			}
		#endregion Top Level Menu Handlers

		#region Handle Tree Context Menu
        // CONTEXT MENU

		/// <summary>
		/// The tree context menu insert item option.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miInsertItem_Click( object sender, EventArgs e )
			{
			// Node.Tag must hold a ScreenType and the node must be a PLTreeNode with a parent for
			// Insert to work.
			TreeNode node = _plTree.SelectedNode;
			ScreenType type = (ScreenType) node.Tag;

			// Insert is offered only on item nodes; headers can only have items attached (see
			// _miAttachItem_Click).
			if( _readOnly == true || (type != ScreenType.TopItem && type != ScreenType.Item) )
				return;

			PLTreeNode newNode = new PLTreeNode( "");
			newNode.Tag = ScreenType.Item;
			// The new node is appended at the end of the parent's children, not directly after the
			// selected node. Its blank text marks it as a placeholder that RemoveBlanks clears in
			// _plTree_AfterSelect if the selection moves while _addingItm or _addingHdr is set.
			node.Parent.Nodes.Add( newNode );
			// The path comes from the parent's FullRealPath, so the new item becomes a sibling of
			// the selected one.
			PLPath newPath = new PLPath( _plDataMod, ((PLTreeNode) node.Parent).FullRealPath, ScreenType.Item );

			EndAddItem( newNode, newPath );
			}

		/// <summary>
		/// The tree context menu attach item option.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miAttachItem_Click( object sender, EventArgs e )
			{
			TreeNode node = _plTree.SelectedNode;
			ScreenType type = (ScreenType) node.Tag;

			if( _readOnly == true
				|| ( type != ScreenType.TopItem && type != ScreenType.Item && type != ScreenType.Header ) )
				return;

			PLTreeNode newNode = new PLTreeNode( "");
			newNode.Tag = ScreenType.Item;
			// Attach adds the item as a child of the selected node, so its own FullRealPath is the
			// parent path.
			node.Nodes.Add( newNode );
			PLPath newPath = new PLPath( _plDataMod, ((PLTreeNode) node).FullRealPath, ScreenType.Item );

			EndAddItem( newNode, newPath );
			}                                               
		#endregion Handle Tree Context Menu

		#region Handle Treeview Events

		/// <summary>
		/// Tree selection changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _plTree_AfterSelect( object sender, TreeViewEventArgs e )
			{
			// RestartWait and EverybodyFreeze run before the _updating check, so even a selection
			// made by code restarts the refresh wait.
			RestartWait();
			EverybodyFreeze();

			// While _updating is set, tree changes made by code queue no navigation.
			if( _updating == true )
				return;

			if( _addingHdr == true || _addingItm == true )
				{
				RemoveBlanks( GetItmNode() );
				_addingHdr = false;
				_addingItm = false;
				}

            // The screen is not loaded here. TreeNav is run by DoCmds from PLWriter2_Idle once
            // _refTimer has elapsed without another RestartWait.
            _cmdQueue.Enqueue( QCmds.TreeNav );
			}
		#endregion Handle Treeview Events

		#region Handle Navigation Link Events

		/// <summary>
		/// Navigation links area was resized.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _navLinks_Resize( object sender, EventArgs e )
			{
			// While _resizingLinks is set, resize events do not rearrange the links again.
			if( _resizingLinks == false )
				RearrangeNavLinks();
			}
		#endregion Handle Navigation Link Events

		/// <summary>
		/// Mouse action performed in tree goes here for right-click context menu handling.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _plTree_MouseUp( object sender, MouseEventArgs e )
			{
			if( e.Button != MouseButtons.Right )
				return;

			Point pt = new Point( e.X, e.Y );
			TreeNode node = _plTree.GetNodeAt( pt );
			if( node == null )
				return;

			// The node under the pointer is selected first because the context menu handlers act
			// on SelectedNode.
			_plTree.SelectedNode = node;
			Application.DoEvents();			// show tree node updates

			_treeMenu.Show( _plTree, pt );
			}
		#region Menu Handlers

		/// <summary>
		/// The menu Insert - Header choice.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miInsertHeader_Click( object sender, EventArgs e )
			{
			// Insert Header adds under the selected node's parent, while Attach Header adds under
			// the selected node itself.
			TreeNode node = _plTree.SelectedNode;
			ScreenType type = (ScreenType) node.Tag;

			if( _readOnly == true || (type != ScreenType.TopItem && type != ScreenType.Item) )
				return;

			EndAddHeaderItem( node.Parent );
			}

		/// <summary>
		/// The menu Attach - Header choice.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miAttachHeader_Click( object sender, EventArgs e )
			{
			TreeNode node = _plTree.SelectedNode;
			ScreenType type = (ScreenType) node.Tag;

			if( _readOnly == true
				|| ( type != ScreenType.TopItem && type != ScreenType.Item && type != ScreenType.Header ) )
				return;

			EndAddHeaderItem( node );
			}
		#endregion Handle Side Panel Events

		#region Handle Main Menu Events
        // main menu

		/// <summary>
		/// Open a PL.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _Open_Click( object sender, EventArgs e )
			{
			bool					crcErr = false;
			DialogResult			dr;
			PLScreen				screen;

            // Same prompt as closing: Cancel refreshes the current screen and aborts, Yes aborts
            // if the save fails, and No goes on and discards the changes.
            if( DataChanged() == true )
				{
				dr = MessageBoxOld.YesNoCancelQuestion(this, RS.PLWRITER_SAVE_FIRST );
				if( dr == DialogResult.Cancel )
					{
					screen = _plWS.Controls[_plWS.Controls.Count - 1] as PLScreen;
					if( screen != null )
						screen.GetFreshData();
					return;
					}
				else if( dr == DialogResult.Yes )
					{
					if( SaveData() == false )
						return;
					}
				}

			// The old name is taken before the switch so its root node can be removed by
			// PLPath.RemoveRootNode afterward.
			string oldName = _plDataMod.GetPL().Name;

			if( _optData.SaveToDisk && ( _sa || _debug == true ) )
				{
				_openDlg.InitialDirectory = Application.StartupPath;
				_openDlg.FileName = _priceListFile;
				if( _openDlg.ShowDialog( this ) != DialogResult.OK )
					return;

				string msg = "";

				_priceListFile = _openDlg.FileName;
				// The file is loaded into a separate PL_Data2, so any failure below leaves the
				// current PL in place.
				PLData2 pl = new PLData2();
				if (pl.SetXm8State(_plDataMod.Xm8State, ref msg) == false)
					{
					OpenError(_priceListFile, msg);
					return;
					}

				// Each pass clears loop; only a successful CRC repair sets it again, so the load
				// is retried once more after each repair.
				bool loop = true;
				while( loop == true )
					{
					loop = false;
					XactDocErrorType crcErrType = XactDocErrorType.None;
					bool crcError = false;

					// The first load uses the current _compressed setting and the second forces
					// compressed. For example, with _compressed false and a compressed file, the
					// first load fails, the second succeeds and _compressed stays true. If both
					// fail, _compressed is reset to false. The CRC flag comes from the first
					// attempt.
					if (false == pl.LoadFromFile(_priceListFile, _compressed, false, ref crcErrType, ref msg))
						{
						crcError = (crcErrType == XactDocErrorType.CRCError);
						_compressed = true;
						if (false == pl.LoadFromFile(_priceListFile, _compressed, false, ref crcErrType, ref msg))
							{
							_compressed = false;
							OpenError(_priceListFile, msg);
							return;
							}
						}

					// On a CRC error, non-debug sessions get the "modified" message. Debug
					// sessions may confirm a repair that rewrites the file with PLDoc and then
					// repeats the load.
					if( crcError == true )
						{
						bool err = true;
						msg = RS.PLWRITER_PL_MODIFIED(_priceListFile);
						if( _debug == true )
							{
							DialogResult dr2 = MessageBoxOld.YesNoQuestion(this, RS.PLWRITER_CRC_FAILED(_priceListFile));
							if( dr2 != DialogResult.Yes )
								return;

							err = false;
							PLDoc doc = new PLDoc();
							// The file is rewritten if it loads or fails only on its CRC; any
							// other load error leaves loop false and reports that the CRC could
							// not be fixed.
							if (doc.Load( _priceListFile, _compressed) == true)
								loop = doc.Save( _priceListFile, _compressed);
							else if( doc.LastErrorType == XactDocErrorType.CRCError )
								loop = doc.Save( _priceListFile, _compressed);
							if( loop == false )
								{
								msg = RS.PLWRITER_CANT_FIX_CRC(_priceListFile);
								err = true;
								}
							}
						if( err == true )
							{
							OpenError(_priceListFile, msg);
							return;
							}
						}

					else
						{
						// The old PL is closed only once the new one has loaded; if ClosePL fails,
						// the old one stays in _plDataMod.
						if (ClosePL(ref msg) == false)
							{
							MessageBoxOld.Warning(this, msg);
							return;
							}
						_plDataMod = pl;
						InitLaborEfficiency();
						}
					} // while( loop )
				}
			else
				{
				// Outside the disk mode, the PL is picked from a selection dialog listing
				// templates and order documents.
				SelectPLViewModel model = new SelectPLViewModel(this.Xm8State,
					SelectPLFlags.ShowTemplates | SelectPLFlags.ShowOrdersDocuments, null, this.PriceListProfileFilter,
					PLSelectionRestriction.None, null, false);
				SelectPLView view = new SelectPLView();
				view.SetOwner(this);
				view.Initialize(model);
				view.ShowDialog();

				// Closing the dialog without a choice changes nothing, and only the first selected
				// row is used.
				if (model.SelectedRows == null || model.SelectedRows.Count == 0)
					return;

				PriceListRow plRow = model.SelectedRows[0] as PriceListRow;
				string plName = plRow.Name;

				// The file name follows the name + ".xml" convention, for example "Main" gives
				// "Main.xml", the same as database Save As.
				_priceListFile = plName + ".xml";

				string msg = "";

				PLData2 pl = new PLData2();
				if (!pl.SetXm8State(_plDataMod.Xm8State, ref msg))
					{
					OpenError(plName, msg);
					return;
					}

				bool loop = true;
				while (loop == true)
					{
					loop = false;
					// The PL is opened read-only when _canEdit is false, and crcErr reports
					// whether a failure was a CRC mismatch.
					if (false == pl.Open(plName, !_canEdit, ref msg, out crcErr))
						{
						bool err = true;

						if (crcErr == true && _debug == true)
							{
							DialogResult dr2 = MessageBoxOld.YesNoQuestion(this, RS.PLWRITER_CRC_FAILED(plName));
							if (dr2 != DialogResult.Yes)
								return;

							err = false;
							// FixCRC returning true repeats the open; false turns into the
							// can't-fix error.
							loop = pl.Xm8State.Xm8Tables.PriceList.FixCRC(plName);
							if (!loop)
								{
								msg = RS.PLWRITER_CANT_FIX_CRC(plName);
								err = true;
								}
							}

						if (err) { OpenError(plName, msg); return; }
						}

					else
						{
						if (ClosePL(ref msg) == false)
							{
							MessageBoxOld.Warning(this, msg);
							return;
							}
						_plDataMod = pl;
						InitLaborEfficiency();
						}
					} // while( loop )

				} // else

		    // Code reaches this point only after the new PL has replaced _plDataMod, so the old
		    // screens are shut down here.
		    int count = _plWS.Controls.Count;
		    for( int i = 0; i < count; i++ )
			    ((PLScreen)_plWS.Controls[i]).WillClose();

		    // Walking from the last index down keeps removals from shifting controls not yet
		    // visited.
		    for( int i = count - 1; i >= 0; i-- )
		    {
			    PLScreen screen2 = _plWS.Controls[i] as PLScreen;

				try
				{    
                    screen2.WillClose();
				    screen2.Die();
				    _plWS.Controls.Remove(screen2);
				    screen2.Dispose();
				}
				finally
				{
				    if (screen2 != null)
				        screen2.Dispose();
				}
            }

            // After the old root node is removed, Init rebuilds the tree and screens from the new
            // _plDataMod.
            PLPath.RemoveRootNode( oldName );

		    Init();
		    OnPLNameChanged();
        }
        #endregion Handle Main Menu Events

			#region Tool bar events

		/// <summary>
		/// Handle navigation link clicks here.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LnkClicked( object sender, LinkLabelLinkClickedEventArgs e)
			{
			RestartWait();
			EverybodyFreeze();

            // LinkData carries the PLPath attached when the links were built; DoCmds reads it from
            // _navPath when LinkNav runs.
            _navPath = (PLPath)e.Link.LinkData;
			_cmdQueue.Enqueue( QCmds.LinkNav );
			}

		/// <summary>
		/// This is what happens when we're idle.  Nothing to frustrating, just process commands.
		/// Now if the screen has closed but the controls are still there, RESPOND BY ACTUALLY KILLING
		/// WHAT NEEDS TO BE KILLED!
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PLWriter2_Idle( object sender, EventArgs e )
			{
			// Idle can still fire while the form is being disposed, and touching controls then is
			// skipped.
			if( Disposing == true )
				return;

			bool remFlag = false;

			// Init can be requested with _needToInit and is run here on the next idle pass.
			if( _needToInit == true )
				{
				Init();
				_needToInit = false;
				}

			// Only the newest screen (last index) is kept; older screens at index 0 are removed
			// and disposed. Any other control type is reported as a serious error.
			while( _plWS.Controls.Count > 1 )
				{
				PLScreen screen = _plWS.Controls[ 0 ] as PLScreen;
				if( screen != null )
					{
					_plWS.Controls.Remove( screen );
					screen.Dispose();
					remFlag = true;
					continue;
					}

				MessageBoxOld.SeriousError( this, RS.PLWRITER_BAD_CONTROL_TYPE );
				}

			if( remFlag == true )
				AppData.Collect = true;

			// The queue is processed in three idle passes. A running timer means wait; the first
			// idle after a quiet tick runs DoCmds once; otherwise a new wait is started.
			if( _refTimer.Enabled == true )
				return;

			if( _doneWaiting == true )
				{
				DoCmds();
				_doneWaiting = false;
				}

			else
				_refTimer.Start();			// start a new wait
			}

		private void _refTimer_Tick( object sender, EventArgs e )
			{
			// A tick counts as done only if no restart happened during the interval; otherwise the
			// restart flag is cleared, and the next idle pass starts a fresh wait.
			if( _restartedWait == false )
				_doneWaiting = true;		// the time came && the timer wasn't restarted
			else
				_restartedWait = false;

			_refTimer.Stop();
			}
		#endregion Tool bar events

		#region File menu events

		/// <summary>
		/// Exit now. Save options, ask about saving the PL.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miExit_Click( object sender, EventArgs e )
			{
			// Close raises PLWriter2_Closing, which saves options and asks about saving the PL.
			Close();
			}

		/// <summary>
		/// Update the clock in status bar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _Clock_Tick( object sender, EventArgs e )
			{
			// The clock starts at CLOCK_INT. Once a tick lands on second 0 it switches to 60
			// seconds, so later updates fall near minute boundaries.
			if( _clock.Interval == CLOCK_INT )
				{
				if( DateTime.Now.Second == 0 )
					_clock.Interval = 60 * 1000;
				}

			XWDateTime dt = new XWDateTime( DateTime.Now, SaveFormat.Date );
			_statTime.Text = dt.ToLongDateWithoutDOWString();
			}

		/// <summary>
		/// Toggle clock display.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miClock_Click( object sender, EventArgs e )
			{
			_miClock.Checked = !_miClock.Checked;
			if( _miClock.Checked == true )
				{
				// Turning the clock back on resets to CLOCK_INT so the minute alignment starts
				// again.
				_clock.Interval = CLOCK_INT;
				_clock.Enabled = true;
				}
			else
				{
				_clock.Enabled = false;
				_statTime.Text = "";
				}
			}

		/// <summary>
		/// Back navigation.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tbBack_Click( object sender, EventArgs e )
			{
			Back();
			}

		/// <summary>
		/// Forward navigation.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tbForward_Click( object sender, EventArgs e )
			{
			Forward();
			}

		/// <summary>
		/// Save and close from the toolbar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tbSaveExit_Click( object sender, EventArgs e )
			{
			if( SaveData() == false )
				return;

			// Set only after a successful save, so PLWriter2_Closing skips its prompt; a failed
			// save keeps the form open.
			_noSave = true;
			Close();
			}

		/// <summary>
		/// Do printing from the toolbar.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _tbPrint_Click( object sender, EventArgs e )
			{
			Print();
			}

		/// <summary>
		/// Save and close from the menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miSaveExit_Click( object sender, EventArgs e )
			{
			if( SaveData() == false )
				return;

			_noSave = true;
			Close();
			}

		/// <summary>
		/// Manual save from the menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miSave_Click( object sender, EventArgs e )
			{
			SaveData();
			}

		/// <summary>
		/// Save data as...
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miSaveAs_Click( object sender, EventArgs e )
			{
			// The file dialog is used only with SaveToDisk and _sa or _debug. All other cases,
			// including SaveToDisk alone, use the SaveAsFrm path.
			if( _optData.SaveToDisk )
				{
				if( _sa || _debug)
					{
	                _saveDlg.Title = RS.PLWRITER_SAVE_PL;
	                _saveDlg.FileName = _priceListFile;
                	if( _saveDlg.ShowDialog( this ) != DialogResult.OK )
            			return;

            		// The backup file is deleted before the PL takes its new name.
            		if( File.Exists( BackupFile ) == true )
                		File.Delete( BackupFile );

					_priceListFile = _saveDlg.FileName;
					string oldName = _plDataMod.GetPL().Name;

					// The PL name is the chosen file name without its extension, for example
					// "New.xml" gives "New". ChgPLName receives the old name so existing
					// references can be renamed.
					string newName = Path.GetFileNameWithoutExtension( _priceListFile );
					_plDataMod.GetPL().SetName( newName );
					ChgPLName( oldName );
					((PLScreen) _plWS.Controls[_plWS.Controls.Count - 1 ]).GetFreshData();
            		SaveData();
						
					EndNameChanges();
					SetNavLinks( _currPath );
					return;
					}
				}

			// A PL marked ProtectDuplicate cannot be saved under another name through SaveAsFrm.
			if( _plDataMod.PL.PLDoc.PLInfo.ProtectDuplicate == true )
				{
				MessageBoxOld.Warning( this, RS.PL_UI_EXT_BLOCK_DUPLICATE );
				return;
				}

			string oldName2 = _plDataMod.GetPL().Name;
			using( SaveAsFrm form = new SaveAsFrm() )
				{
				form.Initialize( _plDataMod );
				DialogResult dr = form.ShowDialog( this );
				if( dr == DialogResult.OK )
					{
					if( File.Exists( BackupFile ) == true )
						File.Delete( BackupFile );

					// The new name is read back from the PL after the dialog, and the file name
					// follows the name + ".xml" rule.
					_priceListFile = _plDataMod.GetPL().Name + ".xml";
					ChgPLName( oldName2 );
					OnPLNameChanged();
					((PLScreen) _plWS.Controls[_plWS.Controls.Count - 1 ]).GetFreshData();
					EndNameChanges();
					SetNavLinks( _currPath );
					}
				}
			}

		/// <summary>
		/// Handle backup timer events.  Not too frustrating.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _backupTimer_Tick( object sender, EventArgs e )
			{
			DoBackup();
			}

		#endregion File menu events

		#region Edit menu events

		private void _miUndo_Click( object sender, EventArgs e )
			{
			ProcessUndo( false );
			}

		private void _miRedo_Click( object sender, EventArgs e )
			{
			ProcessUndo( true );
			}
		#endregion Edit menu events

		#region View menu events

		/// <summary>
		/// Clearing the selection before restoring it makes the restore a real change, so the
		/// TreeView raises its select events and a TreeNav is queued again.
		/// </summary>
		private void _mitExpand_Click( object sender, EventArgs e )
			{
			if( _plTree.SelectedNode != null )
				{
				_plTree.SelectedNode.Expand();
				TreeNode wasSelNode = _plTree.SelectedNode;
				_plTree.SelectedNode = null;
				_plTree.SelectedNode = wasSelNode;
				}
			}

		private void _mitExpandAll_Click( object sender, EventArgs e )
			{
			if( _plTree.SelectedNode != null )
				{
				_plTree.SelectedNode.ExpandAll();
				TreeNode wasSelNode = _plTree.SelectedNode;
				_plTree.SelectedNode = null;
				_plTree.SelectedNode = wasSelNode;
				}
			}

		/// <summary>
		/// Toggle is used here, so this item expands a node that is already collapsed.
		/// </summary>
		private void _mitCollapse_Click( object sender, EventArgs e )
			{
			if( _plTree.SelectedNode != null )
				_plTree.SelectedNode.Toggle();
			}

		private void _mitCollapseAll_Click( object sender, EventArgs e )
			{
			if( _plTree.SelectedNode != null )
				_plTree.SelectedNode.Collapse();
			}

		#endregion Edit Menu

		#region Tools menu events

		private void _miFind_Click( object sender, EventArgs e )
			{
			DoFind();
			}
		#endregion Favorites menu events

		#region Help menu events

		private void _mi247_Click( object sender, EventArgs e )
			{
			string err;
			// Each help link builds an HTTP URL for the current product and passes it to
			// App.LaunchAppForFile; the returned err text is not shown.
			App.LaunchAppForFile(Urls.GetURL(UrlEnum.Support, UrlPrefixEnum.HTTP, Xm8State.InstanceProduct), out err);
			}

		private void _miFendanex_Click( object sender, EventArgs e )
			{
			string err;
			App.LaunchAppForFile(Urls.GetURL(UrlEnum.Fendanex, UrlPrefixEnum.HTTP, Xm8State.InstanceProduct), out err);
			}

		private void _miXactNet_Click( object sender, EventArgs e )
			{
			string err;
			App.LaunchAppForFile(Urls.GetURL(UrlEnum.LordeVex, UrlPrefixEnum.HTTP, Xm8State.InstanceProduct), out err);
			}

		/// <summary>
		/// Let same code show about boxes.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miAbout_Click( object sender, EventArgs e )
			{
			// The About dialog gets the address text from GetXactNetAddress.
			var model = new AboutModel(Xm8State, GetXactNetAddress());
            var presenter = new AboutPresenter(model);
            var dialog = new AboutDialog();
            dialog.Initialize(presenter);
            dialog.SetOwner(this);
			dialog.ShowDialog();
			}

		#endregion Help menu events

		#region Context Menu Events

		/// <summary>
		/// User wants to print.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _miPrint_Click( object sender, EventArgs e )
			{
			Print();
			}

        [NotNull]
        private string GetXactNetAddress()
        {
            bool isTemp;
            var full = IniFileRecord.GetXactNetAddress(Xm8State.CoreTables, out isTemp);
            if (!String.IsNullOrEmpty(full))
            {
                // A single & in menu or label text marks a mnemonic, so it is doubled to show
                // literally: "a&b" becomes "a&&b". A temporary address gets the TEMPORARY suffix,
                // and an empty address gives String.Empty, never null.
                var text = full.Replace("&", "&&");
                if (isTemp)
                    text += string.Format(" ({0})", Core.Data.Res.RS.TEMPORARY);

                return text;
            }
            return String.Empty;
        }


			#endregion Context Menu Events

		#region Edit Menu Events

		/// <summary>
		/// Cascade the top menu to a tree menu.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _treeMenu_Opened( object sender, EventArgs e )
			{
			// The tree context menu items are refreshed each time it opens.
			ShowTreeMenuItems();
			}

		private void _mhEdit_DropDownClosed( object sender, EventArgs e )
			{
			// A ToolStripItem belongs to one collection at a time, so opening Edit moved these
			// items away. They are moved back into _editMenu, and _curCtrl decides where the
			// borrowed items return.
			_editMenu.Items.Clear();
			_editMenu.Items.AddRange( new ToolStripItem[] { _miUndo, _miRedo, _msEdit1, _msEdit3, _miFind, _miOptions } );

			if( _curCtrl == _plTree )
				{
				AddMenuItemsToTreeMenu();
				}
			
			else if( _curCtrl != null )
				{
				// By now _mhEdit holds only the items borrowed from this control's context menu,
				// so they go straight back to it.
				_curCtrl.ContextMenuStrip.Items.Clear();
				TSItmUtil.AddRangeToToolStripItemCollection( _curCtrl.ContextMenuStrip.Items, _mhEdit.DropDownItems );
				}

			// _mhEdit is left holding _miDummy instead of being empty until it is opened again.
			_mhEdit.DropDownItems.Add( _miDummy );
			}

		/// <summary>
		/// Cascade the correct edit menu to the Edit dropdown.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _mhEdit_Opened( object sender, EventArgs e )
			{
			// The Edit dropdown is rebuilt on each opening: undo, redo, a separator, the active
			// control's menu items, then a separator, Find and Options.
			_mhEdit.DropDownItems.Clear();
			_msEdit3.Visible = true;
			_mhEdit.DropDownItems.AddRange( new ToolStripItem[] { _miUndo, _miRedo, _msEdit1 } );

			_curCtrl = GetActiveControl();

			if( _curCtrl == _plTree )
				{
				ShowTreeMenuItems();
				TSItmUtil.AddRangeToToolStripItemCollection( _mhEdit.DropDownItems, _treeMenu.Items );
				}

			else if( _curCtrl != null && _curCtrl.ContextMenuStrip != null )
				{
				if( _curCtrl.ContextMenuStrip.Items.Count > 0 )
					TSItmUtil.AddRangeToToolStripItemCollection( _mhEdit.DropDownItems, _curCtrl.ContextMenuStrip.Items );
				else
					{
					// With no usable context menu, the second separator is hidden and _curCtrl is
					// cleared, so the closing handler returns nothing to a control.
					_curCtrl = null;
					_msEdit3.Visible = false;
					}
				}

			else
				{
				_curCtrl = null;
				_msEdit3.Visible = false;
				}

			_mhEdit.DropDownItems.AddRange( new ToolStripItem[] { _msEdit3, _miFind, _miOptions } );
			UndoChanged();
			}
		#endregion Edit Menu Events

		#region Menu Validation

		/// <summary>
		/// Refills the children of a folder node when it is collapsed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _plTree_AfterCollapse( object sender, TreeViewEventArgs e )
			{
			// A checked node is used as a mark that its children must be refilled, and only such
			// nodes are rebuilt on collapse.
			if( e.Node.Checked == false )
				return;

			ScreenType type = (ScreenType) e.Node.Tag;
			if( type == ScreenType.TopItem || type == ScreenType.Header )
				{
				// TopItem and Header children are rebuilt from sorted data inside
				// BeginUpdate/EndUpdate, and the mark is then cleared.
				e.Node.Nodes.Clear();
				ItemsDoc items = GetItemsFromNode( e.Node );
				_plDataMod.PL.SortItems( items, false );

				_plTree.BeginUpdate();
				FillItmNodeDoc( items, e.Node );
				_plTree.EndUpdate();
				e.Node.Checked = false;
				}
			}
		#endregion Menu Validation

		#region Handle Treeview Events

		private void _plTree_BeforeSelect( object sender, TreeViewCancelEventArgs e )
			{
			// Pending name edits are ended before the selection moves, ahead of the navigation
			// queued in AfterSelect.
			EndNameChanges();
			}

		#endregion Handle Treeview Events
        }
    }	
