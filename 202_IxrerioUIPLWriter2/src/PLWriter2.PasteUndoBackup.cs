/*
 * Pastes clipboard content into the PL tree, stores per-user options, runs timed backups, replays
 * undo and redo, and sets up find, print and the tree context menu. A paste reads a transfer
 * document into the header or top item chosen in the tree. Duplicates met along the way are
 * answered by PasteDuplicateResolution, which can record the code of the node to select in
 * _pasteNodeCode and queue tree nodes for removal in _pasteRemoveNodes. Undo and redo run the data
 * module's undo list, patch or rebuild tree nodes for the returned actions, then navigate with the
 * path stored on the last action. Options live as XML-serialized OptData in the user's data
 * record, and its BackupInterval also turns timed backups on or off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using Ixrerio.UI.Low;
using Core.UI;
using Ixrerio.UI.PLControls;
using Ixrerio.Busi.PLData;
using Ixrerio.Data.PLDoc;
using Core.Interface.ITables;
using Ixrerio.Data.Res;
using Ixrerio.UI.Print;
using Core.Data;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data;
using Core.MP;
using Core.Sys;

namespace Ixrerio.UI.PLWriter2
{
	public partial class PLWriter2: Xm8Form
	{
		#region Paste

		private void PasteItm(bool insert)
		{
			StatusMsg(RS.PLWRITER_PASTING);
			Control c = GetActiveControl();
			// Cleared before each paste so only nodes queued by clone answers during this paste
			// are removed afterwards.
			_pasteRemoveNodes.Clear();
			if (c == _plTree)
			{
				PLTreeNode tn = (PLTreeNode)_plTree.SelectedNode;
				string code = "";
				string display = "";
				ScreenType type = ScreenType.Item;
				// With insert, the paste goes into the parent of the selected node, so having no
				// selection or a root selection ends it; otherwise the selected node itself is the
				// target.
				if (insert)
				{
					if ((tn == null) || (tn.Parent == null)) { return; }
					tn = (PLTreeNode)tn.Parent;
				}
				if ((tn != null) && (tn.Tag != null) && (tn.Name.Length > 0))
				{
					bool added = false;
					int hdr = -1;
					ScreenType st = (ScreenType)tn.Tag;
					TransferContainerDoc doc = new TransferContainerDoc();
					// The paste stops if the clipboard holds no transfer document or if its
					// currency is rejected against this PL's currency.
					if (!XactClipboard.LoadXactDocFromClipboard(doc, true)) { return; }
					if (!ClipBoardUtils.IsCurrencyValidForPaste(this, Xm8State.CurrencyInfo.Currencies, doc.Currency, _plDataMod.PL.PLDoc.PLInfo.Currency)) { return; }
					PLPath path = new PLPath(_plDataMod, tn.FullPath, st);
					// ProcessUndo later casts the last action's ExtraData to PLPath and navigates
					// to it.
					_plDataMod.SetUndoListExtraData(path);

					// _pasteOnlyOne is passed to the Duplicate dialog and is turned off for header
					// pastes; resetting _pasteAll drops any "all" answer left from an earlier
					// paste.
					_pasteOnlyOne = true;
					_pasteAll = false;
					ContextResult cr = null;
					if (st == ScreenType.Header)
					{
						// A header target must open with a valid handle and no ContextResult
						// before anything is pasted; a TopItem target skips the open and pastes
						// with hdr still -1.
						string[] hdrs = PLPath.GetShortHdrChain(tn.FullRealPath);
						cr = _plDataMod.OpenHdr(out hdr, null, hdrs, tn.Text);
					}
					if ((st == ScreenType.TopItem) || ((hdr != -1) && (cr == null)))
					{
						TransferItemDoc tri;
						// Only the first entry decides the paste kind: a non-empty HeaderName
						// pastes a header, otherwise an item.
						if (doc.Items.GetFirstEntry(out tri))
						{
							if (!string.IsNullOrEmpty(tri.HeaderName))
							{
								_pasteType = DuplicateException.DuplicateType.Header;
								_pasteOnlyOne = false;
								// Cleared so a Replace answer in PasteDuplicateResolution can
								// store the duplicate's alternative code; if nothing is stored,
								// the node code falls back to the entry's HeaderName.
								_pasteNodeCode = null;
								added = _plDataMod.PasteHdr(doc, hdr, _pasteDuplicateResolution);
								if (_pasteNodeCode == null) { _pasteNodeCode = tri.HeaderName; }
								code = _pasteNodeCode;
								display = Xm8State.Translator.CatCodeToDisplay(code);
								type = ScreenType.Header;
							}
							else
							{
								_pasteType = DuplicateException.DuplicateType.Item;
								_pasteNodeCode = null;
								added = _plDataMod.PasteItm(doc, hdr, _pasteDuplicateResolution);
								// Same fallback for items: the code is built from the entry's Cat
								// and Sel.
								if (_pasteNodeCode == null) { _pasteNodeCode = Core.Data.Item.BuildCode(tri.Cat, tri.Sel); }
								code = _pasteNodeCode;
								display = Xm8State.Translator.ItemCodeToDisplay(code);
							}
						}
					}
					// The header handle is closed whether or not the paste added anything.
					if (hdr != -1) { _plDataMod.Close(ref hdr); }
					_pasteOnlyOne = false;

					if (added)
					{
						// Nodes queued by AddItemToPasteRemoveList during clone answers are
						// dropped before the pasted node is placed.
						foreach (PLTreeNode tmp in _pasteRemoveNodes)
						{
							tmp.Remove();
						}

						StatusMsg(RS.PLWRITER_REFRESHING);
						PLTreeNode parentnode = tn;
						bool found = false;
						// Children hold headers ahead of items, and each group is ordered by
						// case-insensitive name. The scan stops at the first item node or at the
						// first header sorting after the code, and x is then the insert position.
						// Example: headers "A" and "C", pasting "B" stops at x = 1 and inserts
						// between them; pasting "c" matches "C" and only updates its text.
						if (type == ScreenType.Header)
						{
							int iCount = tn.Nodes.Count;
							int x;
							for (x = 0; x < iCount; x++)
							{
								PLTreeNode ni = (PLTreeNode)tn.Nodes[x];
								ScreenType sti = (ScreenType)ni.Tag;
								if (sti == ScreenType.Item) { break; }
								if (sti == ScreenType.Header)
								{
									int i = string.Compare(code, ni.Name, true);
									if (i < 0) { break; }
									if (i == 0)
									{
										found = true;
										ni.Text = display;
										parentnode = ni;
										break;
									}
								}
							}
							if (!found)
							{
								parentnode = new PLTreeNode(display, code);
								tn.Nodes.Insert(x, parentnode);
							}
						}
						else
						{
							// Header children are skipped; the scan stops at the first item whose
							// name sorts after the code, so a new item lands in order among items
							// or at the end.
							int iCount = tn.Nodes.Count;
							int x;
							for (x = 0; x < iCount; x++)
							{
								PLTreeNode ni = (PLTreeNode)tn.Nodes[x];
								if ((ScreenType)ni.Tag == ScreenType.Item)
								{
									int i = string.Compare(code, ni.Name, true);
									if (i < 0) { break; }
									if (i == 0)
									{
										found = true;
										parentnode = ni;
										break;
									}
								}
							}
							if (!found)
							{
								parentnode = new PLTreeNode(display, code);
								tn.Nodes.Insert(x, parentnode);
							}
						}

						// The Tag is set on new and reused nodes alike; type stays Item unless a
						// header was pasted.
						parentnode.Tag = type;
						_plTree.SelectedNode = parentnode;

						// Only a header paste refreshes the current nodes, since this method does
						// not build the pasted header's children.
						if (type == ScreenType.Header)
						{
							RefreshNodes(RefNodes.Current, true);
						}
					}
				}
			}
			StatusMsg("");
		}

		/// <summary>
		/// Opens the item named by the duplicate's NewCode and queues its tree node for removal
		/// after the paste. The item handle is closed whenever one was obtained, even if the open
		/// also returned a ContextResult.
		/// </summary>
		private void AddItemToPasteRemoveList(DuplicateException de)
		{
			string cat;
			string sel;
			Core.Data.Item.ExtractCodePieces(de.NewCode, out cat, out sel);
			int item = -1;
			ContextResult cr = _plDataMod.OpenItm(out item, cat, sel);
			if ((cr == null) && (item != -1))
			{
				PLPath path = new PLPath(_plDataMod, _plDataMod.GetItm(item).GetDataPath(), ScreenType.Item);
				if (path.RealItmNode != null)
				{
					_pasteRemoveNodes.Add(path.RealItmNode);
				}
			}
			if (item != -1) { _plDataMod.Close(ref item); }
		}

		/// <summary>
		/// The Duplicates option decides the answer: Replace and Clone apply directly, Skip keeps
		/// the original, and any other setting reuses a remembered "all" answer or asks through the
		/// Duplicate dialog. A Replace answer for the pasted type stores the first alternative code
		/// as the node to select. A Clone answer for an item queues the existing node for removal.
		/// </summary>
		private DuplicateResolutionAnswer PasteDuplicateResolution(DuplicateException de)
		{
			switch (_optData.Duplicates)
			{
				case PasteDuplicates.Replace:
					if ((de.Type == _pasteType) && (_pasteNodeCode == null)) { _pasteNodeCode = de.AlternativeCode; }
					return DuplicateResolutionAnswer.Replace;

				case PasteDuplicates.Clone:
					if (de.Type == DuplicateException.DuplicateType.Item)
					{
						AddItemToPasteRemoveList(de);
					}
					return DuplicateResolutionAnswer.Clone;

				case PasteDuplicates.Skip:
					return DuplicateResolutionAnswer.UseOriginal;

				default:
					if (_pasteAll)
					{
						if ((_allDupRes == DuplicateResolutionAnswer.Replace) && (de.Type == _pasteType) && (_pasteNodeCode == null)) { _pasteNodeCode = de.AlternativeCode; }
						if ((_allDupRes == DuplicateResolutionAnswer.Clone) && (de.Type == DuplicateException.DuplicateType.Item))
						{
							AddItemToPasteRemoveList(de);
						}
						return _allDupRes;
					}
					if (_dupFrm == null)
					{
						// The dialog is created once and reused for later duplicates,
						// re-initialised with each exception.
						_dupFrm = new Duplicate();
					}
					_dupFrm.Init(_plDelegates, de, Xm8State, _pasteOnlyOne);
					DialogResult dr = _dupFrm.ShowDialog(this);
					DuplicateResolutionAnswer dupres = GetDupResFromDlgRes(dr);
					// Ticking All makes this answer apply to later duplicates without asking;
					// PasteItm resets _pasteAll at the start of each paste.
					if (_dupFrm.All)
					{
						_pasteAll = true;
						_allDupRes = dupres;
					}
					if ((dupres == DuplicateResolutionAnswer.Replace) && (de.Type == _pasteType) && (_pasteNodeCode == null)) { _pasteNodeCode = de.AlternativeCode; }
					if ((dupres == DuplicateResolutionAnswer.Clone) && (de.Type == DuplicateException.DuplicateType.Item))
					{
						AddItemToPasteRemoveList(de);
					}
					return dupres;
			}
		}

		/// <summary>
		/// No maps to Replace, Yes to Clone, Abort to AbortProcess, and any other result, such as
		/// Cancel, keeps the original.
		/// </summary>
		private static DuplicateResolutionAnswer GetDupResFromDlgRes(DialogResult res)
		{
			switch (res)
			{
				case DialogResult.No: return DuplicateResolutionAnswer.Replace;
				case DialogResult.Yes: return DuplicateResolutionAnswer.Clone;
				case DialogResult.Abort: return DuplicateResolutionAnswer.AbortProcess;
				default: return DuplicateResolutionAnswer.UseOriginal;
			}
		}
		
		#endregion Paste

		#region Options

		/// <summary>
		/// When the user has no record, defaults are built, serialized to XML and stored, so
		/// SaveOptions can later update that record. If a stored record saves to null data,
		/// _optData is left unchanged.
		/// </summary>
		private void GetOptions()
		{
			IUserData iUsr = _plDataMod.Xm8State.CoreTables.UserData;
			string user = Xm8State.UserCode;
			XmlSerializer xs = new XmlSerializer(typeof(OptData));
			XactDoc xact;
			bool b = iUsr.Get(user, UserDataType.PriceListOptions, out xact);
			if(!b || xact == null)
			{
				_optData = new OptData();
				_optData.Initialize(Xm8State);

				MemoryStream ms = new MemoryStream();
				xs.Serialize(ms, _optData);
				xact = new XactDoc();
				xact.Load(ms.ToArray(), false);
				ms.Close();

				iUsr.Add(user, UserDataType.PriceListOptions, xact);
			}
			else
			{
				byte[] data;
				xact.Save(out data, false);
				if (data != null)
				{
					MemoryStream ms = new MemoryStream(data);
					_optData = (OptData)xs.Deserialize(ms);
					ms.Close();
				}
			}
		}

		/// <summary>
		/// Without an existing record nothing is written and _needToSaveOptions is set; the flag is
		/// also set when Update reports failure.
		/// </summary>
		private void SaveOptions()
		{
			IUserData iUsr = _plDataMod.Xm8State.CoreTables.UserData;
			string user = Xm8State.UserCode;
			XmlSerializer xs = new XmlSerializer(typeof(OptData));
			if (!iUsr.Exists(user, UserDataType.PriceListOptions))
			{
				_needToSaveOptions = true;
			}
			else
			{
				MemoryStream ms = new MemoryStream();
				xs.Serialize(ms, _optData);
				XactDoc xact = new XactDoc();
				xact.Load(ms.ToArray(), false);
				ms.Close();
				_needToSaveOptions = !iUsr.Update(user, UserDataType.PriceListOptions, xact);
			}
		}
		#endregion Options

		#region Backup

		/// <summary>
		/// A backup is due only with a positive interval, a writable module and unsaved changes.
		/// </summary>
		private bool ShouldBackup()
		{
			return ((_optData.BackupInterval > 0) && !_plDataMod.IsReadOnly && _plDataMod.Changed);
		}

		private void DoBackup()
		{
			// A PL with an empty name is never backed up.
			if (ShouldBackup() && !string.IsNullOrEmpty(_plDataMod.GetPL().Name))
			{
				string savaloc = "";
				if (!_plDataMod.SaveToFile(BackupFile, true, ref savaloc, PLBackup.COMPRESSED))
				{
					// After a failed save the user is asked; answering No sets the interval to 0,
					// which makes ShouldBackup false so timed backups stop.
					DialogResult res = MessageBoxOld.YesNoQuestion(this, @RS.PLWRITER_TIMED_BACKUP(savaloc));
					if (res == DialogResult.No)
					{
						_optData.BackupInterval = 0;
					}
				}
				ApplicationData.Collect = true;
			}
		}
		#endregion Backup

		#region Undo/Redo

		/// <summary>
		/// Reports whether ProcessUndo is running and in which direction; only ProcessUndo sets
		/// these flags.
		/// </summary>
		private bool IsUndoing(out bool redo)
		{
			redo = _redo;
			return _undoing;
		}

		/// <summary>
		/// Each menu item is enabled only when its list has a non-null first action and the form is
		/// not read-only.
		/// </summary>
		private void UndoChanged()
		{
			UndoAction[] undo;
			UndoAction[] redo;
			_plDataMod.GetUndoRedoActions(out undo, out redo);
			if ((undo != null) && (undo.Length > 0) && (undo[0] != null))
			{
				_miUndo.Enabled = !_readOnly;
			}
			else
			{
				_miUndo.Enabled = false;
			}
			if ((redo != null) && (redo.Length > 0) && (redo[0] != null))
			{
				_miRedo.Enabled = !_readOnly;
			}
			else
			{
				_miRedo.Enabled = false;
			}
		}

		private void ProcessUndo(bool redo)
		{
			// Re-entry is refused while a replay runs, and the finally block clears _undoing even
			// if the replay throws.
			if (_readOnly || _undoing) { return; }
			try
			{
				EndNameChanges();
				int[] hdrsClosed;
				// The name is captured first so a rename made by the undo can be passed to
				// ChgPLName.
				string curName = _plDataMod.GetPL().Name;
				_undoing = true;
				_redo = redo;
				UndoAction[] actions = redo ? _plDataMod.Redo(out hdrsClosed) : _plDataMod.Undo(out hdrsClosed);
				if (curName != _plDataMod.GetPL().Name)
				{
					ChgPLName(curName);
				}

				if ((actions != null) && (actions.Length > 0) && (actions[0] != null))
				{
					UndoAction action;
					bool pl, hdr, itm, cat, del, add, mod;
					string selectNode = "";
					int num = actions.Length;
					for (int i = 0; i < num; i++)
					{
						action = actions[i];
						GetActionFlags(action, out pl, out hdr, out itm, out cat, out del, out add, out mod);
						if (hdr || itm)
						{
							// Adding or deleting a header or item re-sorts and rebuilds the whole
							// tree, so the loop stops here and later actions get no per-node
							// handling.
							if (add || del)
							{
								_plDataMod.PL.SortItems();
								RefreshNodes(RefNodes.All);
								// After redoing an add, the node to select is the parent's tree
								// path plus the after view's key.
								if (redo && add)
								{
									HdrDocView hdrView;
									PLPath curPath1;
									if (hdr)
									{
										hdrView = (HdrDocView)action.AfterView;
										curPath1 = new PLPath(_plDataMod, action.DataPath, ScreenType.Header);
										selectNode = curPath1.TreePath + _plTree.PathSeparator + hdrView.Key();
									}
									else
									{
										ItmDocView itmView = (ItmDocView)action.AfterView;
										PLPath curPath2 = new PLPath(_plDataMod, action.DataPath, ScreenType.Header);
										selectNode = curPath2.TreePath + _plTree.PathSeparator + itmView.Key();
									}
								}
								break;
							}
							else if (mod)
							{
								if (hdr)
								{
									// The views are swapped on redo, so beforeView is the state
									// being restored and afterView the key the tree shows now.
									// Undo renames a node from the AfterView key to the BeforeView
									// key; redo does the reverse.
									HdrDocView beforeView = redo ? (HdrDocView)action.AfterView : (HdrDocView)action.BeforeView;
									HdrDocView afterView = redo ? (HdrDocView)action.BeforeView : (HdrDocView)action.AfterView;
									if (beforeView.Key() != afterView.Key())
									{
										PL_DataPath path = action.DataPath.Clone();
										path.Pop();
										// The popped path names the parent; with one entry or
										// fewer, the parent is the top item node.
										PLPath curPath1 = path.Count > 1 ? new PLPath(_plDataMod, path, ScreenType.Header) : new PLPath(_plDataMod, GetItmNode().FullPath, ScreenType.TopItem);
										PLTreeNode curPathParent = curPath1.TreeNodes[curPath1.TreeNodes.Count - 1];
										foreach (PLTreeNode node in curPathParent.Nodes)
										{
											if (node.Name == afterView.Key())
											{
												node.Name = beforeView.Key();
												node.Text = Xm8State.Translator.CatCodeToDisplay(beforeView.Key());
												selectNode = node.FullRealPath;
												break;
											}
										}
										curPathParent.Checked = true;
									}
									// A changed Cat field alters the items below this header, so
									// its child nodes are cleared and refilled in sorted order.
									if (action._changedFields.Contains("Cat"))
									{
										PL_DataPath path = action.DataPath.Clone();
										PLPath curPath1 = new PLPath(_plDataMod, path, ScreenType.Header);
										PLTreeNode curPathNode = curPath1.TreeNodes[curPath1.TreeNodes.Count - 1];
										curPathNode.Nodes.Clear();
										ItemsDoc items = GetItemsFromNode(curPathNode);
										_plDataMod.PL.SortItems(items, true);
										_plTree.BeginUpdate();
										FillItmNodeDoc(items, curPathNode);
										_plTree.EndUpdate();
										selectNode = curPathNode.FullRealPath;
									}
								}
								else
								{
									ItmDocView beforeView = redo ? (ItmDocView)action.AfterView : (ItmDocView)action.BeforeView;
									ItmDocView afterView = redo ? (ItmDocView)action.BeforeView : (ItmDocView)action.AfterView;
									string beforeKey = beforeView.Key();
									string afterKey = afterView.Key();
									if (beforeKey != afterKey)
									{
										bool fillItems = false;
										PL_DataPath path = action.DataPath.Clone();
										path.Pop();
										PLPath curPath1 = new PLPath(_plDataMod, path, ScreenType.Header);
										PLTreeNode curPathParent = curPath1.TreeNodes[curPath1.TreeNodes.Count - 1];
										// Keys beginning with three spaces have that pad replaced
										// by the header's Cat padded to three characters, so they
										// can match tree node names. Example: "   X" under Cat
										// "AB" becomes "AB X".
										string newPad = new string(' ', 3);
										bool indexBefore = beforeKey.IndexOf(newPad) == 0;
										bool indexAfter = afterKey.IndexOf(newPad) == 0;
										if (indexBefore || indexAfter)
										{
											int hdr1;
											_plDataMod.OpenHdr(out hdr1, null, curPath1.HdrChain, curPath1.Hdr);
											if (hdr1 != -1)
											{
												Hdr_Context hdrCtx = _plDataMod.GetHdr(hdr1);
												if (indexBefore) { beforeKey = beforeKey.Replace(newPad, hdrCtx.Cat.PadRight(3, ' ')); }
												if (indexAfter) { afterKey = afterKey.Replace(newPad, hdrCtx.Cat.PadRight(3, ' ')); }
												_plDataMod.Close(ref hdr1);
											}
											else
											{
												// Without an open header the keys cannot be
												// completed, so the parent's item nodes are rebuilt
												// instead of renamed.
												fillItems = true;
											}
										}

										if (fillItems)
										{
											curPathParent.Nodes.Clear();
											ItemsDoc items = GetItemsFromNode(curPathParent);
											_plDataMod.PL.SortItems(items, true);
											_plTree.BeginUpdate();
											FillItmNodeDoc(items, curPathParent);
											_plTree.EndUpdate();
											selectNode = curPathParent.FullRealPath;
										}
										else
										{
											foreach (PLTreeNode node in curPathParent.Nodes)
											{
												if (node.Name == afterKey)
												{
													node.Name = beforeKey;
													node.Text = Xm8State.Translator.ItemCodeToDisplay(beforeKey);
													selectNode = node.FullRealPath;
													break;
												}
											}
											curPathParent.Checked = true;
										}
									}
								}
							}
						}
						else
						{
							// A PL action whose before or after view has items rebuilds the tree
							// and ends the loop; a Cat action that modified the Cat field rebuilds
							// it with updates suspended.
							if (pl && (((PlDocView)action.AfterView).HasItems() || ((PlDocView)action.BeforeView).HasItems()))
							{
								RefreshNodes(RefNodes.All);
								break;
							}
							if (cat && mod && action._changedFields.Contains("Cat"))
							{
								_plTree.BeginUpdate();
								_plTree.SuspendLayout();
								RefreshNodes(RefNodes.All);
								_plTree.ResumeLayout();
								_plTree.EndUpdate();
							}
						}
					}
					// The flags are recomputed from the last action; its ExtraData gives the
					// screen and state to return to.
					action = actions[actions.Length - 1];
					GetActionFlags(action, out pl, out hdr, out itm, out cat, out del, out add, out mod);
					PLPath curPath = (PLPath)action.ExtraData;
					// With no stored path, nothing is navigated and only the topmost screen
					// reloads its data.
					if (curPath != null)
					{
						PLPath nodePath;
						if (curPath.ScrType != ScreenType.PLInfo)
						{
							// A node chosen during the replay takes precedence over the stored
							// tree path; a PLInfo screen always goes to the root node.
							if (selectNode.Length > 0)
							{
								nodePath = new PLPath(_plDataMod, selectNode, curPath.ScrType);
							}
							else
							{
								nodePath = new PLPath(_plDataMod, curPath.TreePath, curPath.ScrType);
							}
						}
						else
						{
							nodePath = new PLPath(_plDataMod, _plTree.Nodes[0].FullPath, ScreenType.PLInfo);
						}
						nodePath.ScreenState = curPath.ScreenState;
						if (mod)
						{
							// On redo of a modification below PL level, the screen state receives
							// the after view's key, and STaxDocView after views also clear
							// RedoPrimary.
							if (redo && !pl)
							{
								((PLScrState)nodePath.ScreenState).RedoKey = action.AfterView.Key();
								if (action.AfterView is STaxDocView)
								{
									((PLScrState)nodePath.ScreenState).RedoPrimary = false;
								}
							}
						}
						// After a tree reset, the stored path may name a node of another type. On
						// redo the path is always rebuilt from the destination node and its Tag;
						// on undo only when that Tag differs.
						bool resetTree = ((hdr || itm) && ((add || del)));
						if (redo && resetTree)
						{
							nodePath = new PLPath(_plDataMod, nodePath.DestNode.FullRealPath, (ScreenType)nodePath.DestNode.Tag);
						}
						else if (resetTree && ((ScreenType)nodePath.DestNode.Tag != nodePath.ScrType))
						{
							nodePath = new PLPath(_plDataMod, nodePath.TreePath, (ScreenType)nodePath.DestNode.Tag);
						}
						// The topmost screen gets InitState before MainNav runs.
						if (_plWS.Controls.Count > 0) { ((PLScreen)_plWS.Controls[_plWS.Controls.Count - 1]).InitState = true; }
						MainNav(nodePath, NavType.Undo);
						if (resetTree && (_plTree.SelectedNode != null))
						{
							_plTree.SelectedNode.Expand();
						}
					}
					else if (_plWS.Controls.Count > 0)
					{
						((PLScreen)_plWS.Controls[_plWS.Controls.Count - 1]).GetFreshData();
					}
				}
			}
			finally
			{
				_undoing = false;
			}
		}

		/// <summary>
		/// At most one of pl, hdr, itm and cat is true, and at most one of del, add and mod; any
		/// other type or action leaves its flags false.
		/// </summary>
		private static void GetActionFlags(UndoAction action, out bool pl, out bool hdr, out bool itm, out bool cat, out bool del, out bool add, out bool mod)
		{
			pl = (action.DataType == PLDataType.PL);
			hdr = (action.DataType == PLDataType.Hdr);
			itm = (action.DataType == PLDataType.Itm);
			cat = (action.DataType == PLDataType.Cat);
			del = (action.Action == UndoAction.Actions.Delete);
			add = (action.Action == UndoAction.Actions.Add);
			mod = (action.Action == UndoAction.Actions.Modify);
		}
		
		#endregion Undo/Redo

		private void DoFind()
		{
			// The find screen is reached through link navigation at the tree path built for
			// ScreenType.Find.
			PLPath curPath = new PLPath(_plDataMod, PLPath.GetTreePath(_plDataMod, ScreenType.Find), ScreenType.Find);
			MainNav(curPath, NavType.Link);
		}

		#region Print
		private void Print()
		{
			// The report template profile must match the PL's profile code before the form is
			// initialised; the using block disposes the form after the dialog closes.
			_plDataMod.Xm8State.CoreTables.ReportTemplate.Profile = _plDataMod.PL.PLDoc.PLInfo.ProfileCode;
			using (PLPrintForm form = new PLPrintForm())
			{
				form.Initialize(_plDataMod.PL, true, "PL_BOOK_REPORT_W_DIV_BD", Xm8State);
				form.ShowDialog(this);
			}
		}
		#endregion

		private void AddMenuItemsToTreeMenu()
		{
			// Clearing first keeps repeated calls from duplicating entries; the array order is the
			// display order.
			_treeMenu.Items.Clear();
			_treeMenu.Items.AddRange( new ToolStripItem[]{
																										_mitExpand,
																										_mitExpandAll,
																										_mitCollapse,
																										_mitCollapseAll,
																										_sepExpCol,
																										_mitDuplicate,
																										_mitCut,
																										_mitCopy,
																										_mitPasteIns,
																										_mitPasteAtt,
																										_mitDelete,
																										_mitSep1,
																										_mitInsHdr,
																										_mitAttHdr,
																										_mitInsItm,
																										_mitAttItm});
		}
	}
}
