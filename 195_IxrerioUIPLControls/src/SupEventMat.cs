/*
 * Lists one division's supporting events in the upper grid and, for the focused event, the items
 * that use it in the lower grid; Initialize picks material or equipment from the screen type.
 * Button clicks, Enter and double-clicks do not act directly: they set _allStop and enqueue a
 * QCmds value, and DoCmds later takes one command, drops the rest and runs add, delete, item edit
 * or a list rebuild. The focused event row owns the primary context, opened in
 * _sptView_FocusedRowChanged and closed through CloseSptCtxt, which commits or reverts pending
 * rate changes and may show the keep-prices dialog. Cell edits write straight to the data module
 * through that context, and every code crosses Xm8State.Translator between display and stored
 * form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;

using System.Collections;
using System.Collections.Generic;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.PL;

using Ixrerio.Busi.Transfer;
using Ixrerio.Busi;

using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.UI;
using Ixrerio.UI.Global;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.PLControls
{
	public partial class SupEventMat : PLScreen
	{
		/// <summary>
		/// True when the screen type is SptMat; selects the material calls and division "M",
		/// otherwise the equipment calls and "E".
		/// </summary>
		private bool _isMatType;
		/// <summary>
		/// Rows bound to _sptTable; BuildSptList, AddSpt and DuplicateSpts append to this list and
		/// then rebind or refresh the grid.
		/// </summary>
		private List<SupEv> _sptList;
		private List<SmItem> _itemList;
		/// <summary>
		/// Pending QCmds values; DoCmds runs only the oldest and clears the rest, so bursts of
		/// requests collapse into one action.
		/// </summary>
		private Queue _cmdQueue;

		/// <summary>
		/// Set while this class itself rewrites the code editor text, so _code_ValueChanged ignores
		/// the change it caused.
		/// </summary>
		private bool _updateCode;
		/// <summary>
		/// Starts as Keys.KeyCode, which never equals Keys.Back, so the Backspace branch in
		/// _code_ValueChanged stays off until a real key is recorded.
		/// </summary>
		private Keys _lastCodeKey;
		/// <summary>
		/// Last accepted display code and the length of its selected tail; used to restore invalid
		/// text and to trim proposed codes when Backspace is pressed.
		/// </summary>
		private string _lastCode;
		private int _lastSelLength;

		/// <summary>
		/// Row handle whose SupEv receives the reverted Percent when CloseSptCtxt undoes rate
		/// changes.
		/// </summary>
		private int _editRow;

		/// <summary>
		/// Keep-prices dialog shown by CloseSptCtxt; disposed in Dispose.
		/// </summary>
		private ModifyCmpSpt	_modSpt;
		private bool _keepPrices;
		private readonly List<string> _spts = new List<string>();
		/// <summary>
		/// Set only inside CloseSptCtxt so ModProgress can reach the context being closed; both are
		/// null outside that method.
		/// </summary>
		private SptMat_Context _modSptMatCtxt;
		private SptEqu_Context _modSptEquCtxt;
		/// <summary>
		/// Division letter, "M" or "E", passed to every translator call.
		/// </summary>
		private string _div;

		/// <summary>
		/// True after Initialize, so the first rebuild through GetFreshData focuses and selects the
		/// search box once.
		/// </summary>
		private bool _focusSearch;

		public SupEventMat()
		{
			// Controls must exist before LanguageReplacer.Replace receives this control.
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Wires shared base-class handlers; Grid_ProcessGridKey gets either a grid control or a
		/// view as sender, which is why the override tests both _itemTable and _itemView.
		/// </summary>
		protected override void SetInheritedEvents()
		{
			_sptView.EndSorting += GridView_EndSorting;
			_sptView.BeforeSort += GridView_BeforeSort;

			_sptTable.ProcessGridKey += Grid_ProcessGridKey;
			_sptTable.MouseDown += Grid_MouseDown;
			_sptTable.MouseMove += Grid_MouseMove;
			_sptTable.MouseUp += Grid_MouseUp;

			_itemView.KeyDown += Grid_ProcessGridKey;
			_itemView.EndSorting += GridView_EndSorting;
			_itemView.BeforeSort += GridView_BeforeSort;
		}

		/// <summary>
		/// Base initialization runs first because _plDataMod, Xm8State and _readOnly used below
		/// come from it. The lists are not built here; RefreshAll is queued at the end so
		/// GetFreshData runs on the first DoCmds.
		/// </summary>
		public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
		{
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			SetColumnHeadings();

			// Adds column headers to copied text on top of the behavior flags the designer set.
			_sptView.BehaviorOptions = _sptView.BehaviorOptions | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.CopyToClipboardWithColumnHeaders;

			_sptList = new List<SupEv>();
			_itemList = new List<SmItem>();
			_cmdQueue = new Queue();

			_modSpt = new ModifyCmpSpt();
			_modSpt.Initialize(_plDataMod, Xm8State);

			_lastCodeKey = Keys.KeyCode;
			_lastCode = "";
			_lastSelLength = 0;

			_isMatType = plPath.ScrType == ScreenType.SptMat;
			_div = _isMatType ? "M" : "E";
			_sptTable.Text = _isMatType ? RS.PL_CONTROLS_MAT_SUP_EVS : RS.PL_CONTROLS_EQUIP_SUP_EVS;

			SetMaxes();
			SetReadOnly();

			_focusSearch = true;

			_cmdQueue.Enqueue(QCmds.RefreshAll);
		}

		private void SetColumnHeadings()
		{
			_sptCode.Caption = RS.PLC_CH_CODE;
			_sptDesc.Caption = RS.PLC_CH_DESC;
			_sptPercent.Caption = RS.PLC_CH_PERCENT;

			_itemCode.Caption = RS.PLC_CH_CODE;
			_itemAct.Caption = RS.PLC_CH_ACT;
			_itemDesc.Caption = RS.PLC_CH_DESC;
			_itemPrice.Caption = RS.PLC_CH_UNIT_PRICE;
		}

		/// <summary>
		/// Recomputes button states for the current _readOnly, then removes ImmediateEditor when
		/// read-only so clicking a cell no longer opens an editor, and restores it otherwise.
		/// </summary>
		public override void SetReadOnly()
		{
			base.SetReadOnly();
			EnableEdits(true);
			if (_readOnly)
			{
				_sptView.BehaviorOptions = _sptView.BehaviorOptions & (~DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ImmediateEditor);
			}
			else
			{
				_sptView.BehaviorOptions = _sptView.BehaviorOptions | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.ImmediateEditor;
			}
		}

		#region Clipboard operations
		/// <summary>
		/// The supporting-event view always allows copy, cut, paste, delete and duplicate; every
		/// other view falls back to the base rules.
		/// </summary>
		protected override bool GridCanCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				return true;
			}
			else
			{
				return base.GridCanCopy(view);
			}
		}
		protected override bool GridCanCut(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				return true;
			}
			else
			{
				return base.GridCanCut(view);
			}
		}
		protected override bool GridCanPaste(DevExpress.XtraGrid.Views.Grid.GridView view, Core.Sys.XactDoc pasteDoc)
		{
			if (view == _sptView)
			{
				return true;
			}
			else
			{
				return base.GridCanPaste(view, pasteDoc);
			}
		}
		protected override bool GridCanDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				return true;
			}
			else
			{
				return base.GridCanDelete(view);
			}
		}
		protected override bool GridCanDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				return true;
			}
			else
			{
				return base.GridCanDuplicate(view);
			}
		}

		/// <summary>
		/// The status message is set before the copy so it shows while CopySpts builds the transfer
		/// document.
		/// </summary>
		protected override TransferContainerDoc GridCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_COPYING_SUP_EVS);
				return CopySpts(false);
			}
			else
			{
				return base.GridCopy(view);
			}
		}
		protected override TransferContainerDoc GridCut(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_CUTTING_SUP_EVS);
				return CopySpts(true);
			}
			else
			{
				return base.GridCut(view);
			}
		}
		protected override bool GridDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_DELETING_SUP_EVS);
				DelSpt();
				return true;
			}
			else
			{
				return base.GridDelete(view);
			}
		}
		protected override bool GridDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
		{
			if (view == _sptView)
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_DUPING_SUP_EVS);
				return DuplicateSpts();
			}
			else
			{
				return base.GridDuplicate(view);
			}
		}

		/// <summary>
		/// Rebuilds the list first so pasted events exist as rows, then selects every pasted code
		/// in display form and focuses the first one; a paste with no events of this division
		/// changes no selection.
		/// </summary>
		protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
		{
			GetFreshData();

			if (_isMatType && pasteDoc.SupportingEvents.MaterialSupportingEvents.Count > 0)
			{
				TransferSupportingEventListDoc sptList = pasteDoc.SupportingEvents.MaterialSupportingEvents;
				int cnt = sptList.Count;

				string col = _sptCode.FieldName;
				// Sized to the list count; the do-while loop fills one slot per item returned by
				// GetFirst and GetNext.
				string[] spts = new string[cnt];
				string foc = "";

				// One buffer object is reused; each GetFirst or GetNext call refills it with the
				// next event.
				TransferSupportingEventDoc item = new TransferSupportingEventDoc();
				int n = 0;
				if (sptList.GetFirst(item))
				{
					foc = Xm8State.Translator.SptCodeToDisplay(_div, item.Code);
					do
					{
						spts[n++] = Xm8State.Translator.SptCodeToDisplay(_div, item.Code);
					} while (sptList.GetNext(item));
				}
				PLCommon.SetSelNFocus(_sptView, col, spts, foc);
			}
			else if (!_isMatType && pasteDoc.SupportingEvents.EquipmentSupportingEvents.Count > 0)
			{
				TransferSupportingEventListDoc sptList = pasteDoc.SupportingEvents.EquipmentSupportingEvents;
				int cnt = sptList.Count;

				string col = _sptCode.FieldName;
				string[] spts = new string[cnt];
				string foc = "";

				TransferSupportingEventDoc item = new TransferSupportingEventDoc();
				int n = 0;
				if (sptList.GetFirst(item))
				{
					foc = Xm8State.Translator.SptCodeToDisplay(_div, item.Code);
					do
					{
						spts[n++] = Xm8State.Translator.SptCodeToDisplay(_div, item.Code);
					} while (sptList.GetNext(item));
				}
				PLCommon.SetSelNFocus(_sptView, col, spts, foc);
			}
		}
		#endregion

		/// <summary>
		/// Idle is unhooked before disposal so CmpSpt_Idle cannot run on a control being torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			Idle -= CmpSpt_Idle;

			if (_modSpt != null)
			{
				_modSpt.Dispose();
				_modSpt = null;
			}

			base.Dispose(disposing);
		}

#region Event handling
		#region Button Events
		/// <summary>
		/// Clicks only queue work; DoCmds performs it later, and _allStop marks that a command is
		/// pending.
		/// </summary>
		private void _addSpt_Click(object sender, System.EventArgs e)
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.AddPrimary);
		}

		private void _deleteSpt_Click(object sender, System.EventArgs e)
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.DelPrimary);
		}

		private void _editItem_Click(object sender, System.EventArgs e)
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.CmdIEdit);
		}
		#endregion

		#region Event Overrides
		/// <summary>
		/// Enter on the item grid queues an item edit and is marked handled; any other key, or
		/// Enter on the event grid, goes to the base handler.
		/// </summary>
		protected override void Grid_ProcessGridKey(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				if (sender == _itemTable || sender == _itemView)
				{
					_allStop = true;
					_cmdQueue.Enqueue(QCmds.CmdIEdit);
					//Next line prevents "Ding!" sound on Enter key press
					e.Handled = true;
					return;
				}
			}
			base.Grid_ProcessGridKey(sender, e);
		}
		#endregion

		#region Grid Events
		/// <summary>
		/// Only double-clicks that land on a data row queue the item edit; clicks on headers or
		/// empty space are ignored.
		/// </summary>
		private void _itemView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Clicks > 1)
			{
				DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = _itemView.CalcHitInfo(new Point(e.X, e.Y));
				if (info.InRow)
				{
					_allStop = true;
					_cmdQueue.Enqueue(QCmds.CmdIEdit);
				}
			}
		}
		#endregion
#endregion

		#region Private Methods
		#region Transfer
		/// <summary>
		/// Selected row handles are sorted descending, so the transfer lists receive events in
		/// descending row order. Each display code is turned back into its stored form before being
		/// added. A cut deletes the selection afterwards, and only when the screen is not
		/// read-only.
		/// </summary>
		private TransferContainerDoc CopySpts(bool cut)
		{
			int[] sel = _sptView.GetSelectedRows();
			Array.Sort(sel);
			Array.Reverse(sel);
			int cnt = sel.Length;

			PriceList pl = _plDataMod.PL;
			TransferContainerDoc doc = new TransferContainerDoc();
			doc.Currency = pl.PLDoc.PLInfo.Currency;

			TransferSupportingEventListDoc matSpts = doc.SupportingEvents.MaterialSupportingEvents;
			TransferSupportingEventListDoc equSpts = doc.SupportingEvents.EquipmentSupportingEvents;
			for (int n = 0; n < cnt; n++)
			{
				SupEv spt = (SupEv)_sptView.GetRow(sel[n]);

				if (_isMatType)
				{
					matSpts.AddMaterial(pl, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode));
				}
				else
				{
					equSpts.AddEquipment(pl, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode));
				}
			}
			if (cut && _readOnly == false)
			{
				DelSpt();
			}
			return doc;
		}
		#endregion

		/// <summary>
		/// Duplicates each selected event inside one undo group; cnt &gt;= 20 is passed as the
		/// group's flag. A failed duplicate shows a warning for that code and the loop continues,
		/// so the result is true when at least one copy succeeded.
		/// </summary>
		private bool DuplicateSpts()
		{
			bool dup = false;
			string newSpt = "";

			int[] sel = _sptView.GetSelectedRows();
			int cnt = sel.Length;
			List<string> sp = new List<string>();
			
			PrepareUndo();
			_plDataMod.UndoGroupBegin(cnt >= 20);
			_sptView.ClearSelection();
			// The primary context is closed directly here, without CloseSptCtxt and its
			// rate-change handling.
			_ctxt.ClosePrimary();

			for (int n = 0; n < cnt; n++)
			{
				SupEv spt = _sptView.GetRow(sel[n]) as SupEv;
				if (spt != null)
				{
					string ok = Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode);
					if (_isMatType)
					{
						_lastRes = _plDataMod.DuplicateMatSpt(ok, out newSpt);
					}
					else
					{
						_lastRes = _plDataMod.DuplicateEquSpt(ok, out newSpt);
					}

					if (_lastRes == null)
					{
						sp.Add(newSpt);
						// The new row copies description and percent from the source row, with the
						// new code converted to display form.
						_sptList.Add(new SupEv(Xm8State.Translator.SptCodeToDisplay(_div, newSpt), spt.Description, spt.Percent));
						dup = true;
					}
					else
					{
						MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_DUP_SUP_EV(spt.SptCode));
					}
				}
			}
			_plDataMod.UndoGroupEnd();

			if (dup)
			{
				_sptTable.RefreshDataSource();
				_sptView.LayoutChanged();
				// The new codes are selected and the last duplicate created is focused.
				PLCommon.SetSelNFocus(_sptView, _sptCode.FieldName, sp.ToArray(), newSpt);
			}
			return dup;
		}

		/// <summary>
		/// Codes are limited to 10 characters and descriptions to 1024.
		/// </summary>
		private void SetMaxes()
		{
			_code.Properties.MaxLength = 10;
			_desc.Properties.MaxLength = 1024;
		}

		/// <summary>
		/// With _allStop set, the lists are rebuilt at once: pending rate changes are closed, the
		/// secondary context released, the event list rebuilt and saved screen state restored.
		/// Without it, the flag is set and RefreshAll is queued, so the rebuild happens on the next
		/// DoCmds instead.
		/// </summary>
		public override void GetFreshData()
		{
			if (_allStop)
			{
				CloseSptCtxt(false);
				_ctxt.CloseSecondary();

				BuildSptList();

				if (_focusSearch)
				{
					_sptGSearch.Focus();
					_sptGSearch.SelectAll();
					_focusSearch = false;
				}

				CheckRestoreScreenState();
			}
			else
			{
				_allStop = true;
				_cmdQueue.Enqueue(QCmds.RefreshAll);
			}
		}

		/// <summary>
		/// Closing the editor first lets a pending cell edit reach _sptView_CellValueChanged before
		/// the context is closed.
		/// </summary>
		public override bool WillClose()
		{
			_sptView.CloseEditor();
			CloseSptCtxt(false);
			return base.WillClose();
		}

		/// <summary>
		/// Does nothing unless a primary context is open. If the event's rate changed, a cancel
		/// request or an undo in progress reverts it and writes the stored rate back into row
		/// _editRow. Otherwise the change is committed: at once when no items use the event, else
		/// according to the keep-prices setting, asking through _modSpt when it is NotSet. The
		/// primary context is always closed at the end.
		/// </summary>
		protected override void CloseSptCtxt(bool cancelChanges)
		{
			if (PrimCtxt() == false)
			{
				return;
			}

			_modSptMatCtxt = null;
			_modSptEquCtxt = null;

			DivTypeEnum divType;
			string sptCode;
			if (_isMatType)
			{
				_modSptMatCtxt = _plDataMod.GetSptMat(_ctxt._primary);
				divType = DivTypeEnum.Material;
				sptCode = _modSptMatCtxt.Spt;
			}
			else
			{
				_modSptEquCtxt = _plDataMod.GetSptEqu(_ctxt._primary);
				divType = DivTypeEnum.Equipment;
				sptCode = _modSptEquCtxt.Spt;
			}

			//Check to see if there have been rate changes	
			if ((_modSptMatCtxt != null && _modSptMatCtxt.HasRateChanges()) ||
				(_modSptEquCtxt != null && _modSptEquCtxt.HasRateChanges()))
			{
				bool isUndoing;
				if (cancelChanges || _plDelegates.IsUndoing(out isUndoing))
				{
					//User requested cancel - revert changes
					SupEv spt = (SupEv)_sptView.GetRow(_editRow);
					if (_isMatType)
					{
						_modSptMatCtxt.HandleRateChanges(false, EmptySptProg, false);
						spt.Percent = _modSptMatCtxt.Rate;
					}
					else
					{
						_modSptEquCtxt.HandleRateChanges(false, EmptySptProg, false);
						spt.Percent = _modSptEquCtxt.Rate;
					}
					
					_sptView.LayoutChanged();
				}
				else
				{
					// No items are listed for this event, so the rate is committed without asking
					// about unit prices.
					if (_itemList.Count == 0)
					{
						if (_isMatType)
						{
							_lastRes = _modSptMatCtxt.HandleRateChanges(true, EmptySptProg, false);
						}
						else
						{
							_lastRes = _modSptEquCtxt.HandleRateChanges(true, EmptySptProg, false);
						}
					}
					else
					{
						// NotSet asks the user; KeepPrices keeps unit prices; any other setting
						// commits with keepPrices false.
						switch (_plDelegates.GetKeepPrices())
						{
							case KeepUnitPrices.NotSet:
								ClearDragIndices();
								SupEv spt = (SupEv)_sptView.GetRow(_editRow);
								_modSpt.SetCmpSpt(sptCode, divType, ModCmpSptType.ModSpt, Xm8State, spt.Percent);
								DialogResult res = _modSpt.ShowDialog(ParentForm);
								if (res == DialogResult.OK)
								{
									// On OK the dialog's choice is remembered and the change runs
									// under progress with the chosen keep-prices flag.
									RemChoice();
									_keepPrices = _modSpt.KeepPrices;
									PrepProgress(false, _div, sptCode, _keepPrices, false);
									DoneProgress(_prog);
								}
								else
								{
									// Cancelling the dialog reverts the rate and puts the stored
									// value back into the grid row.
									if (_isMatType)
									{
										_modSptMatCtxt.HandleRateChanges(false, EmptySptProg, false);
										spt.Percent = _modSptMatCtxt.Rate;
									}
									else
									{
										_modSptEquCtxt.HandleRateChanges(false, EmptySptProg, false);
										spt.Percent = _modSptEquCtxt.Rate;
									}
									_sptView.LayoutChanged();
								}
								break;
							case KeepUnitPrices.KeepPrices:
								_keepPrices = true;
								PrepProgress(false, _div, sptCode, _keepPrices, false);
								DoneProgress(_prog);
								break;
							default:
								_keepPrices = false;
								PrepProgress(false, _div, sptCode, _keepPrices, false);
								DoneProgress(_prog);
								break;
						}
					}
				}
			}
			// Cleared only after progress has run, because ModProgress reads these contexts to
			// commit the rate.
			_modSptMatCtxt = null;
			_modSptEquCtxt = null;

			_lastRes = _ctxt.ClosePrimary();
		}

		private void RemChoice()
		{
			if (_modSpt == null)
			{
				return;
			}
			base.RemChoice(_modSpt.RememberChoice, _modSpt.KeepPrices);
		}

		/// <summary>
		/// Commits the pending rate change of whichever context CloseSptCtxt set, reporting through
		/// _prog.SptProg; cmp, div and codes are ignored and the result is always true.
		/// </summary>
		protected override bool ModProgress(bool cmp, string div, List<string> codes, bool keepPrices)
		{
			if (_isMatType)
			{
				if (_modSptMatCtxt != null)
				{
					_modSptMatCtxt.HandleRateChanges(true, _prog.SptProg, keepPrices);
				}
			}
			else
			{
				if (_modSptEquCtxt != null)
				{
					_modSptEquCtxt.HandleRateChanges(true, _prog.SptProg, keepPrices);
				}
			}
			return true;
		}

		/// <summary>
		/// Walks every event of the division with a temporary context, OpenSpt then OpenNext, until
		/// a call fails or the context is no longer open, adding each in display form. A non-empty
		/// list is bound and row 0 is treated as focused; an empty one clears the item grid and
		/// disables editing.
		/// </summary>
		private void BuildSptList()
		{
			using (new Core.Sys.WaitIndicator())
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_SUP_EV);

				PLCommon.ClearGridNData(_sptView);
				// Closes the primary context so any pending rate change is settled before the
				// events are read again.
				CloseSptCtxt(false);

				if (_isMatType)
				{
					_lastRes = _plDataMod.OpenSptMat(out _ctxt._temp, null, null);
					while (_lastRes == null && TmpCtxt())
					{
						SptMat_Context spt = _plDataMod.GetSptMat(_ctxt._temp);

						_sptList.Add(new SupEv(Xm8State.Translator.SptCodeToDisplay(_div, spt.Spt), Xm8State.Translator.SptDescToDisplay(_div, spt.Spt, spt.Desc), spt.Rate));
						_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
					}
				}
				else
				{
					_lastRes = _plDataMod.OpenSptEqu(out _ctxt._temp, null, null);
					while (_lastRes == null && TmpCtxt())
					{
						SptEqu_Context spt = _plDataMod.GetSptEqu(_ctxt._temp);

						_sptList.Add(new SupEv(Xm8State.Translator.SptCodeToDisplay(_div, spt.Spt), Xm8State.Translator.SptDescToDisplay(_div, spt.Spt, spt.Desc), spt.Rate));
						_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
					}
				}
				_ctxt.CloseTemp();

				if (_sptList.Count > 0)
				{
					_sptTable.DataSource = _sptList;
					_sptTable.RefreshDataSource();
					_sptView.LayoutChanged();

					EnableEdits(true);

					// The handler is called directly with handles 0 and 0 so the primary context
					// is opened and the item refresh queued even when grid focus did not actually
					// move.
					_sptView_FocusedRowChanged(_sptView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
				}
				else
				{
					ClearFields();
					EnableEdits(false);
				}

				_plDelegates.StatusMsg("");
			}
		}

		/// <summary>
		/// Rebuilds the item list for the focused event; FillItemTable runs with _allStop cleared,
		/// and the flag is set again once it returns.
		/// </summary>
		private void BuildItemList()
		{
			using (new Core.Sys.WaitIndicator())
			{
				_plDelegates.StatusMsg(RS.PL_CONTROLS_BUILDING_ITEM_LIST);

				_ctxt.CloseSecondary();
				_allStop = false;
				FillItemTable();
				_allStop = true;
				_plDelegates.StatusMsg("");
			}
		}

		/// <summary>
		/// Clears the item grid, then stops when there are no events. A focused row without a code
		/// also disables Edit. Otherwise the item-activity filter is opened for the stored code and
		/// the base fill method populates the grid.
		/// </summary>
		private void FillItemTable()
		{
			PLCommon.ClearGridNData(_itemView);

			if (_sptView.RowCount == 0)
			{
				return;
			}
			
			SupEv spt = (SupEv)_sptView.GetRow(_sptView.FocusedRowHandle);
			if (spt == null || string.IsNullOrEmpty(spt.SptCode))
			{
				_editItem.Enabled = false;
				return;
			}
			
			ItmAct_Filter filter;
			_lastRes = _plDataMod.OpenSptItmAct(out _ctxt._temp, null, null, out filter, _div, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode));

			FillCmpSptItemTable(_itemView, _itemTable, _editItem, _itemList, _div, filter);
		}

		/// <summary>
		/// The queue is null until Initialize runs, and after Die every pending command is dropped.
		/// Only the oldest command runs and the rest are discarded: a queue holding RefreshAll then
		/// AddPrimary runs only RefreshAll. Secondary and tertiary add, delete and refresh commands
		/// are accepted and ignored.
		/// </summary>
		protected override void DoCmds()
		{
			if (_cmdQueue == null)
			{
				return;
			}
			if (_die)
			{
				_cmdQueue.Clear();
				return;
			}

			if (_cmdQueue.Count > 0)
			{
				QCmds nextcmd = (QCmds)_cmdQueue.Dequeue();
				_cmdQueue.Clear();

				switch (nextcmd)
				{
					case QCmds.AddSecondary:
					case QCmds.DelSecondary:
					case QCmds.AddTertiary:
					case QCmds.DelTertiary:
					case QCmds.RefreshTertiary:
						break;

					case QCmds.AddPrimary:
						AddSpt();
						break;
					case QCmds.DelPrimary:
						DelSpt();
						break;
					case QCmds.CmdIEdit:
						EditItem();
						break;
					case QCmds.RefreshPrimary:
						BuildSptList();
						break;
					case QCmds.RefreshSecondary:
						BuildItemList();
						break;
					case QCmds.RefreshEditPad:
						SetItemListText();
						BuildItemList();
						break;
					case QCmds.RefreshAll:
						GetFreshData();
						break;
				}
			}
		}

		/// <summary>
		/// Adds a new event under PLCommon.NEW_SPT_STR. A Duplicate error retries with the code the
		/// exception proposes, at most ten times; any other error leaves _lastRes unchanged, so the
		/// loop runs out its ten passes and the warning is shown. On success the event gets an
		/// empty description and rate 0.0, and a matching row is added.
		/// </summary>
		private void AddSpt()
		{
			PrepareUndo();
			string sptCode = PLCommon.NEW_SPT_STR;

			_sptView.ClearSelection();
			CloseSptCtxt(false);

			if (_isMatType)
			{
				_lastRes = _plDataMod.AddSptMat(out _ctxt._primary, sptCode);
				for (int n = 0; _lastRes != null && n < 10; n++)
				{	
					if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
					{
						sptCode = ((DuplicateException)_lastRes._exception).AlternativeCode;
						_lastRes = _plDataMod.AddSptMat(out _ctxt._primary, sptCode);
					}
				}

				if (_lastRes == null)
				{
					_lastRes = _plDataMod.GetSptMat(_ctxt._primary).SetDesc("");
					_lastRes = _plDataMod.GetSptMat(_ctxt._primary).SetRate(0.0);
					_sptList.Add(new SupEv(sptCode, "", 0.0));
				}
				else
				{
					MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_SUP_EV);
					return;
				}
			}
			else
			{
				_lastRes = _plDataMod.AddSptEqu(out _ctxt._primary, sptCode);
				for (int n = 0; _lastRes != null && n < 10; n++)
				{	
					if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
					{
						sptCode = ((DuplicateException)_lastRes._exception).AlternativeCode;
						_lastRes = _plDataMod.AddSptEqu(out _ctxt._primary, sptCode);
					}
				}

				if (_lastRes == null)
				{
					_lastRes = _plDataMod.GetSptEqu(_ctxt._primary).SetDesc("");
					_lastRes = _plDataMod.GetSptEqu(_ctxt._primary).SetRate(0.0);
					_sptList.Add(new SupEv(sptCode, "", 0.0));
				}
				else
				{
					MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_SUP_EV);
					return;
				}
			}

			if (_sptList.Count > 0)
			{
				_sptTable.DataSource = _sptList;
				_sptTable.RefreshDataSource();
				PLCommon.SetSelNFocus(_sptView, _sptCode.FieldName, new []{sptCode}, sptCode);

				EnableEdits(true);
			}

			// _lastSelLength counts the characters the data layer appended to the base text: an
			// alternative one character longer than NEW_SPT_STR gives 1.
			_lastCode = sptCode;
			_lastSelLength = sptCode.Length - PLCommon.NEW_SPT_STR.Length;

			// Opens the editor on the new row so the user can type its real code at once.
			_sptView.ShowEditor();
		}

		/// <summary>
		/// After a successful base delete that leaves the grid empty, the item grid is cleared,
		/// editing disabled and the item label blanked.
		/// </summary>
		private void DelSpt()
		{	
			if (DelSpt(_sptView, _div, _spts, ref _keepPrices))
			{
				if (_sptView.RowCount == 0)
				{
					ClearFields();
					EnableEdits(false);
					SetItemListText();
				}
			}
		}

		/// <summary>
		/// Needs the secondary context opened by _itemView_FocusedRowChanged. Die stops further
		/// queued work before navigating to the item screen, and the data path is disposed after
		/// Navigate returns.
		/// </summary>
		private void EditItem()
		{
			if (SecCtxt() == false)
			{
				return;
			}

			using (PL_DataPath dataPath = _plDataMod.GetItm(_ctxt._secondary).GetDataPath())
			{
				Die();

				_plDelegates.Navigate(new PLPath(_plDataMod, dataPath, ScreenType.Item));
			}
		}

		private void ClearFields()
		{
			_itemGSearch.Text = "";
			_itemList.Clear();
			_itemTable.RefreshDataSource();
		}

		/// <summary>
		/// Delete follows enable unless read-only; Add depends only on read-only, so an event can
		/// be added even when the list is empty.
		/// </summary>
		private void EnableEdits(bool enable)
		{
			_itemGSearch.Enabled = enable;
			_editItem.Enabled = enable;
			_deleteSpt.Enabled = _readOnly ? false : enable;
			_addSpt.Enabled = !_readOnly;
		}

		/// <summary>
		/// Rows without a SupEv leave the current context open. Otherwise _editRow briefly holds
		/// the previous handle so a reverted rate lands on the row being left, then the new row's
		/// primary context is opened and an item refresh is queued.
		/// </summary>
		private void _sptView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			RestartWait();
			_allStop = true;

			SupEv spt = (SupEv)_sptView.GetRow(e.FocusedRowHandle);
			if (spt == null)
			{
				return;
			}

			_editRow = e.PrevFocusedRowHandle;
			CloseSptCtxt(false);
			_editRow = e.FocusedRowHandle;

			_lastRes =(_isMatType) ? _plDataMod.OpenSptMat(out _ctxt._primary, null, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode)) : _plDataMod.OpenSptEqu(out _ctxt._primary, null, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode));

			// Only a successful open makes this row's code the baseline for code editing, with
			// nothing selected.
			if (_lastRes == null)
			{
				_lastCode = spt.SptCode;
				_lastSelLength = 0;
			}

			_cmdQueue.Enqueue(QCmds.RefreshEditPad);
		}

		private void SetItemListText(string sptCode)
		{
			_itemLbl.Text = RS.PL_CONTROLS_ITEMS_USING_SUP_EV(sptCode);
			_itemTable.Text = _itemLbl.Text;
		}

		/// <summary>
		/// Uses the focused row's code; with no rows, or an empty code, the label and grid caption
		/// become empty.
		/// </summary>
		private void SetItemListText()
		{
			SupEv spt = null;
			if (_sptView.RowCount > 0)
			{
				spt = (SupEv)_sptView.GetRow(_sptView.FocusedRowHandle);
			}
			var sptCode = spt == null ? "" : spt.SptCode;

			_itemLbl.Text = sptCode.Length == 0 ? string.Empty : (RS.PL_CONTROLS_ITEMS_USING_SUP_EV(sptCode));
			_itemTable.Text = _itemLbl.Text;
		}
#endregion

		#region Grid Events
		private void _sptView_KeyDown(object sender, KeyEventArgs e)
		{
			RestartWait();
			Grid_ProcessGridKey(sender, e);
		}

		/// <summary>
		/// Writes the edited cell through the primary context. Descriptions pass through the
		/// translator with the stored code. Percent takes a double as is, otherwise parses the
		/// text; a parse failure shows a warning and leaves the stored rate unchanged. A code cell
		/// left empty is refilled with _lastCode, since renaming already happened in
		/// _code_ValueChanged.
		/// </summary>
		private void _sptView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			if (PrimCtxt() == false)
			{
				return;
			}

			PrepareUndo();

			string sptCode = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).Spt : _plDataMod.GetSptEqu(_ctxt._primary).Spt;

			if (e.Column == _sptDesc)
			{
				_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetDesc(Xm8State.Translator.SptDescFromDisplay(_div, sptCode, e.Value.ToString())) : _plDataMod.GetSptEqu(_ctxt._primary).SetDesc(Xm8State.Translator.SptDescFromDisplay(_div, sptCode, e.Value.ToString()));
			}
			else if (e.Column == _sptPercent)
			{
				if (e.Value is double)
				{
					_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetRate((double)e.Value) : _plDataMod.GetSptEqu(_ctxt._primary).SetRate((double)e.Value);
				}
				else
				{
					try
					{
						double db = Convert.ToDouble(e.Value.ToString());
						_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetRate(db) : _plDataMod.GetSptEqu(_ctxt._primary).SetRate(db);
					}
					catch
					{
						MessageBoxOld.WarningNoParent(RS.PL_CONTROLS_BAD_FORMAT_NUM);
					}
				}
			}
			else
			{
				SupEv spt = (SupEv)_sptView.GetRow(_sptView.FocusedRowHandle);
				if (spt.SptCode.Length == 0)
				{
					spt.SptCode = _lastCode;
					_sptView.LayoutChanged();
				}
			}
		}

		private void _code_KeyDown(object sender, KeyEventArgs e)
		{
			_lastCodeKey = e.KeyCode;
		}

		/// <summary>
		/// Renames the event on each keystroke. Text that fails IsValidPLCode is replaced by
		/// _lastCode. When the new code already exists, the proposed alternative is used instead,
		/// and the editor text from the first character that differs is selected so further typing
		/// replaces it.
		/// </summary>
		private void _code_ValueChanged(object sender, EventArgs e)
		{
			if (_updateCode || PrimCtxt()==false)
			{
				return;
			}

			SupEv spt = (SupEv)_sptView.GetRow(_sptView.FocusedRowHandle);
			DevExpress.XtraEditors.TextEdit ed = (DevExpress.XtraEditors.TextEdit)_sptView.ActiveEditor;

			if (spt == null || ed == null || ed.Text.Length == 0)
			{
				return;
			}

			if (ValidData.IsValidPLCode(ed.Text) == false)
			{
				_updateCode = true;
				ed.Text = _lastCode;
				_updateCode = false;
				return;
			}

			string newSpt = ed.Text;
			PrepareUndo();

			_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, newSpt)) : _plDataMod.GetSptEqu(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, newSpt));
			if (_lastRes != null)
			{
				if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					//eat/backspace pressed
					string alt = Xm8State.Translator.SptCodeToDisplay(_div, ((DuplicateException)_lastRes._exception).AlternativeCode);
					string old = Xm8State.Translator.SptCodeToDisplay(_div, ((DuplicateException)_lastRes._exception).OldCode);
					newSpt = alt;

					// When Backspace produced a proposal tied to the previous code, the selected
					// tail plus one more character is cut from its end: a 6-character alternative
					// with _lastSelLength 1 drops 2 characters and keeps 4.
					if (alt == _lastCode || old == _lastCode)
					{
						if (_lastCodeKey == Keys.Back)
						{
							newSpt = newSpt.Remove(newSpt.Length - (_lastSelLength + 1), _lastSelLength + 1);
						}
					}

					// A non-empty trimmed code is tried again, and a second Duplicate takes the
					// new alternative, converted back to display form; an empty result falls back
					// to the first alternative.
					if (newSpt.Length > 0)
					{
						_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, newSpt)) : _plDataMod.GetSptEqu(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, newSpt));
						if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
						{
							newSpt = ((DuplicateException)_lastRes._exception).AlternativeCode;
							_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetSpt(newSpt) : _plDataMod.GetSptEqu(_ctxt._primary).SetSpt(newSpt);
							newSpt = Xm8State.Translator.SptCodeToDisplay(_div, newSpt);
						}
					}
					else
					{
						_lastRes = _isMatType ? _plDataMod.GetSptMat(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, alt)) : _plDataMod.GetSptEqu(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, alt));
						newSpt = alt;
					}

					// selStart is the length of the common prefix of the editor text and the
					// accepted code: typed "AB" and accepted "ABX1" give 2.
					int selStart;
					for (selStart = 0; selStart < newSpt.Length; selStart++)
					{
						if (selStart >= ed.Text.Length || ed.Text[selStart] != newSpt[selStart])
						{
							break;
						}
					}

					_updateCode = true;

					spt.SptCode = newSpt;
					_sptView.LayoutChanged();

					_sptView.ShowEditor();
					ed.SelectionStart = selStart;
					ed.SelectionLength = ed.Text.Length - selStart;

					_updateCode = false;
				}
			}

			// Label and baseline follow the accepted code so the next keystroke compares against
			// it.
			SetItemListText(newSpt);

			_lastCode = newSpt;
			_lastSelLength = ed.SelectionLength;
		}

		/// <summary>
		/// Splits the focused item code into category and selection pieces, converts the category
		/// first because the selection conversion needs it, and opens the item as the secondary
		/// context used by EditItem. Rows without a code keep the previous secondary context open.
		/// </summary>
		private void _itemView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			string itmCode = (string)_itemView.GetRowCellValue(e.FocusedRowHandle, _itemCode);
			if (string.IsNullOrEmpty(itmCode))
			{
				return;
			}
			string catStr;
			string selStr;
			Core.Data.Item.ExtractCodePieces(itmCode, out catStr, out selStr);
			_ctxt.CloseSecondary();
			var catCode = Xm8State.Translator.CatCodeFromDisplay(catStr);
			_lastRes = _plDataMod.OpenItm(out _ctxt._secondary, catCode, Xm8State.Translator.SelCodeFromDisplay(catCode, selStr));
		}
#endregion

#region ScreenState
		/// <summary>
		/// While the code cell is being edited the grid may not hold the committed value yet, so
		/// _lastCode stands in for both selection and focus. The focused column defaults to the
		/// code column.
		/// </summary>
		public override void GetScreenState()
		{
            SptMatScrState state = new SptMatScrState();

			state.FocusCtl = PLCommon.GetActiveControl(this).Name;

			//grid selected items - traverse grid
			if (_sptView.IsEditing && _sptView.ActiveEditor != null && _sptView.FocusedColumn == _sptCode)
			{
				state.SelSpts = new[] { _lastCode };
				state.FocusSpt = _lastCode;
			}
			else
			{
				PLCommon.GetSelNFocus(_sptView, "SptCode", out state.SelSpts, out state.FocusSpt);
			}
			state.SptCol = _sptView.FocusedColumn != null ? _sptView.FocusedColumn.Name : _sptCode.Name;

			PLCommon.GetSelNFocus(_itemView, "ItemCode", out state.SelItms, out state.FocusItm);

			_plPath.ScreenState = state;
		}

		/// <summary>
		/// Does nothing without saved state and hands other state types to the base class. A
		/// RedoKey replaces the focused code in the selection and the focus, and is consumed once.
		/// The item list is rebuilt immediately so its saved selection can be restored.
		/// </summary>
		public override void SetScreenState()
		{
			if (_plPath.ScreenState == null)
			{
				return;
			}
			if ((_plPath.ScreenState is SptMatScrState) == false)
			{
				base.SetScreenState();
				return;
			}

			SptMatScrState state = (SptMatScrState)_plPath.ScreenState;

			//focus, vs grid row selected items
			string focus = state.FocusSpt;

			//grid selected items
			string[] selSpts = state.SelSpts;

			//RedoKey
			if (state.RedoKey != null)
			{
				int cnt = selSpts.Length;
				for (int n = 0; n < cnt; n++)
				{
					if (selSpts[n] == focus)
					{
						selSpts[n] = state.RedoKey;
					}
				}
				focus = state.RedoKey;

				state.RedoKey = null;
			}

			//set grid focus and selected items
			PLCommon.SetSelNFocus(_sptView, _sptCode.FieldName, selSpts, focus);
			if (state.SptCol != null)
			{
				_sptView.FocusedColumn = _sptView.Columns.ColumnByName(state.SptCol);
			}

			SetItemListText();
			BuildItemList();
			PLCommon.SetSelNFocus(_itemView, "ItemCode", state.SelItms, state.FocusItm);

			//set control focus
			SetFocusControl(state.FocusCtl);

			// Drops commands queued while restoring, such as RefreshEditPad from the focus change,
			// so they do not rebuild the item list after its selection was restored.
			_cmdQueue.Clear();
		}
#endregion

		#region Extra Event Handlers
		/// <summary>
		/// Rejects keys that cannot appear in a code before they reach the editor;
		/// _code_ValueChanged still checks the whole text.
		/// </summary>
		private void _code_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (ValidData.IsValidCharForPLCode(e.KeyChar) == false)
			{
				e.Handled = true;
			}
		}
		#endregion
	}
}
