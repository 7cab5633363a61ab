/*
 * Hosts an item or header record behind a row of tabs: Main plus one tab per activity code "+",
 * "-" and "R", and the chosen tab decides which child screen fills the _ws panel. Init opens the
 * data context for the current path. SetScr turns the selected tab into an activity code, opens
 * that activity, and then reuses or creates an Item, AddActivity or ItemActivity child, showing
 * only the kind that matches. Children get a copy of the delegates whose Navigate and ChgCurrPath
 * point back here, so a navigation inside the same record switches tabs instead of leaving the
 * screen. In add mode the tabs stay disabled until ItemAdded opens the newly saved record.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

using Ixrerio.Busi.PLData;
using OldData = Ixrerio.Data.PLDoc;
using Ixrerio.Data;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.PLControls
{
	public class SuperItem : PLScreen
	{
		private System.Windows.Forms.Panel _buttons;
		private System.Windows.Forms.Panel _ws;

		/// <summary>
		/// True for Header and HeaderActivity paths; every open call chooses its header or item
		/// variant from this flag.
		/// </summary>
		private bool _isHeading;
		/// <summary>
		/// Header chain taken from the tree path by SetCtxtData; SetScr uses it to open header
		/// activities.
		/// </summary>
		private string[] _longHdr;
		/// <summary>
		/// Designer left position of _placeHolder, kept as the lower bound for CheckScroll.
		/// </summary>
		private int _phLeft;
		/// <summary>
		/// Tab currently wanted; GetAct maps it to an activity code.
		/// </summary>
		private ItmScr _selScr;
		private bool _addMode;
		/// <summary>
		/// Set while SetScr selects a tab itself, so the SelectionChanged handler does not call
		/// SetScr again.
		/// </summary>
		private bool _updateSel;
		/// <summary>
		/// Whether the opened record's Cat equals "DMO"; passed on to AddActivity.
		/// </summary>
		private bool _dmo;

		/// <summary>
		/// Copy of the outer delegates handed to children, with navigation rerouted to this screen.
		/// </summary>
		private PLDelegates _itmDelegates;
		Item.ItmAddedDelegate ItmAddedDel;

		private System.ComponentModel.IContainer components;
		private Crownwood.Magic.Controls.TabControl _actTabs;
		private Crownwood.Magic.Controls.TabPage _itemTab;
		private Crownwood.Magic.Controls.TabPage _replaceTab;
		private Crownwood.Magic.Controls.TabPage _removeTab;
		private Crownwood.Magic.Controls.TabPage _resetTab;

		ItemActivity.ActTypeChgDelegate ActTypeChgDel;

		/// <summary>
		/// Category and selection of the current item, compared in ItmNav to detect navigation
		/// within the same item.
		/// </summary>
		private string _cat = "";
		private string _sel = "";

		public SuperItem()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			Core.UI.LanguageReplacer.Replace(this);
		}

		public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, Ixrerio.Interface.ITables.IXm8State xm8State, bool add)
		{
			// Base setup runs first because the tab titles below need Xm8State.
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			_itemTab.Title = Ixrerio.Data.Res.RS.MAIN;
			// Each title is built from the translated description and code of its activity, with
			// the hotkey marker removed.
			_replaceTab.Title = PLCommon.DeHotKey(Ixrerio.Data.Res.RS.PLC_ACT_TAB(Xm8State.Translator.ActDescToDisplay("+", Core.Data.Act.GetActivityDescription("+")), Xm8State.Translator.ActCodeToDisplay("+")));
			_removeTab.Title = PLCommon.DeHotKey(Ixrerio.Data.Res.RS.PLC_ACT_TAB(Xm8State.Translator.ActDescToDisplay("-", Core.Data.Act.GetActivityDescription("-")), Xm8State.Translator.ActCodeToDisplay("-")));
			_resetTab.Title = PLCommon.DeHotKey(Ixrerio.Data.Res.RS.PLC_ACT_TAB(Xm8State.Translator.ActDescToDisplay("R", Core.Data.Act.GetActivityDescription("R")), Xm8State.Translator.ActCodeToDisplay("R")));

			_addMode = add;

			// Tags must exist before anything reads _actTabs tags.
			TagEm();

			// Read after InitializeComponent, so CheckScroll never moves the placeholder left of
			// its designer position.
			_phLeft = _placeHolder.Left;

			_itmDelegates = _plDelegates.GetCopy();
			_itmDelegates.Navigate = new PLDelegates.NavDelegate(this.ItmNav);
			_itmDelegates.ChgCurrPath = new PLDelegates.ChgCurrPathDelegate(this.ChgCurrPath);

			ItmAddedDel = new Item.ItmAddedDelegate(ItemAdded);

			ActTypeChgDel = new ItemActivity.ActTypeChgDelegate(this.ActTypeChg);

			// Init comes last because SetScr hands _itmDelegates and the callbacks to the children
			// it creates.
			Init();
		}

		public override void GetFreshData()
		{
			// Every child is refreshed, hidden ones included; each is cast to PLScreen.
			for (int i = 0; i < _ws.Controls.Count; i++)
				((PLScreen)_ws.Controls[i]).GetFreshData();
          
		}

		
		public override bool WillClose()
		{
			// Each child is told about the close, and any child that refuses keeps this screen
			// open.
			bool close = true;
			for (int i = 0; i < _ws.Controls.Count; i++)
				if (!((PLScreen)_ws.Controls[i]).WillClose())
					close = false;

			// base.WillClose is asked only after every child has been asked.
			return base.WillClose() && close;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override void CheckRestoreScreenState()
		{
			// _restoreState is set by SwitchItm when the path carries state; restoring before
			// SetScr lets a saved tab choose the child, and clearing it makes later calls only
			// redisplay.
			if (_restoreState)
			{
				SetScreenState();
				_restoreState = false;
			}

			SetScr();
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SuperItem));
			this._buttons = new System.Windows.Forms.Panel();
			this._actTabs = new Crownwood.Magic.Controls.TabControl();
			this._itemTab = new Crownwood.Magic.Controls.TabPage();
			this._replaceTab = new Crownwood.Magic.Controls.TabPage();
			this._removeTab = new Crownwood.Magic.Controls.TabPage();
			this._resetTab = new Crownwood.Magic.Controls.TabPage();
			this._ws = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			this._buttons.SuspendLayout();
			this.SuspendLayout();
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			// 
			// _textROEdit
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.ReadOnly = true;
			// 
			// _checkEdit
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Right;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(400, 48);
			this._placeHolder.Name = "_placeHolder";
			// 
			// _buttons
			// 
			this._buttons.ContextMenu = this._emptyMenu;
			this._buttons.Controls.Add(this._actTabs);
			this._buttons.Dock = System.Windows.Forms.DockStyle.Top;
			this._buttons.Location = new System.Drawing.Point(1, 1);
			this._buttons.Name = "_buttons";
			this._buttons.Size = new System.Drawing.Size(601, 30);
			this._buttons.TabIndex = 0;

			this._actTabs.Appearance = Crownwood.Magic.Controls.VisualAppearance.MultiBox;
			this._actTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this._actTabs.DimUnselected = false;
			this._actTabs.Location = new System.Drawing.Point(0, 0);
			this._actTabs.Name = "_actTabs";
			this._actTabs.PositionTop = true;
			this._actTabs.SelectedIndex = 0;
			this._actTabs.SelectedTab = this._itemTab;
			this._actTabs.Size = new System.Drawing.Size(601, 30);
			this._actTabs.TabIndex = 1;
			this._actTabs.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] {
																					   this._itemTab,
																					   this._replaceTab,
																					   this._removeTab,
																					   this._resetTab});
			this._actTabs.WhiteSpace = 5;
			this._actTabs.SelectionChanged += new System.EventHandler(this._actTabs_SelectionChanged);
			// 
			// _itemTab
			// 
			this._itemTab.Location = new System.Drawing.Point(0, 0);
			this._itemTab.Name = "_itemTab";
			this._itemTab.Size = new System.Drawing.Size(601, 0);
			this._itemTab.TabIndex = 0;
			this._itemTab.Title = "Main";
			// 
			// _replaceTab
			// 
			this._replaceTab.Location = new System.Drawing.Point(0, 0);
			this._replaceTab.Name = "_replaceTab";
			this._replaceTab.Selected = false;
			this._replaceTab.Size = new System.Drawing.Size(601, 0);
			this._replaceTab.TabIndex = 1;
			this._replaceTab.Title = "Replace (+)";
			// 
			// _removeTab
			// 
			this._removeTab.Location = new System.Drawing.Point(0, 0);
			this._removeTab.Name = "_removeTab";
			this._removeTab.Selected = false;
			this._removeTab.Size = new System.Drawing.Size(601, 0);
			this._removeTab.TabIndex = 2;
			this._removeTab.Title = "Remove (-)";
			// 
			// _resetTab
			// 
			this._resetTab.Location = new System.Drawing.Point(0, 0);
			this._resetTab.Name = "_resetTab";
			this._resetTab.Selected = false;
			this._resetTab.Size = new System.Drawing.Size(601, 0);
			this._resetTab.Tag = "";
			this._resetTab.TabIndex = 3;
			this._resetTab.Title = "Detach && Reset (R)";
			// 
			// _ws
			// 
			this._ws.ContextMenu = this._emptyMenu;
			this._ws.Dock = System.Windows.Forms.DockStyle.Fill;
			this._ws.Location = new System.Drawing.Point(1, 31);
			this._ws.Name = "_ws";
			this._ws.Size = new System.Drawing.Size(601, 408);
			this._ws.TabIndex = 2;
			// 
			// SuperItem
			// 
			this.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.ContextMenu = this._emptyMenu;
			this.Controls.Add(this._ws);
			this.Controls.Add(this._buttons);
			this.DockPadding.All = 1;
			this.Name = "SuperItem";
			this.Size = new System.Drawing.Size(603, 440);
			this.Controls.SetChildIndex(this._buttons, 0);
			this.Controls.SetChildIndex(this._ws, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			this._buttons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void SwitchItm(PLPath newPath)
		{
			SwitchItm(newPath, false);
		}

		public void SwitchItm(PLPath newPath, bool add)
		{
			// Existing children are kept; SetScr later reuses them through their own SwitchItm.
			_plPath = newPath;
			_addMode = add;
			_restoreState = (_plPath.ScreenState != null);
			Init();
		}

		private void Init()
		{
			ScreenType scrType = _plPath.ScrType;
			_isHeading = scrType == ScreenType.Header || scrType == ScreenType.HeaderActivity;
			
			// The previous context is closed before a new one is opened for the new path.
			_ctxt.CloseCurrent();

			if (_addMode)
			{
				// Nothing is opened in add mode, and the shared tab choice is forced back to Main.
				PLCommon.ItemScr = ItmScr.Main;
			}
			else
			{
                if (_isHeading)
                {
                    // A HeaderActivity path opens its header by ShortHdrChain and Hdr; a Header
                    // path opens it by HdrChain and Key.
                    if (scrType == ScreenType.HeaderActivity)
                        _lastRes = _plDataMod.OpenHdr(out _ctxt._current, null, _plPath.ShortHdrChain, _plPath.Hdr);
                    else
                        _lastRes = _plDataMod.OpenHdr(out _ctxt._current, null, _plPath.HdrChain, _plPath.Key);
                    
                    // _dmo is updated only when CurrCtxt() reports an open context, otherwise it
                    // keeps its previous value.
                    if (CurrCtxt())
						_dmo = _plDataMod.GetHdr(_ctxt._current).Cat == "DMO";
				}
				else
				{
					_plPath.GetCatSel(out _cat, out _sel);
					_lastRes = _plDataMod.OpenItm(out _ctxt._current, _cat, _sel);
					if (CurrCtxt())
						_dmo = _plDataMod.GetItm(_ctxt._current).Cat == "DMO";
				}
                
				SetCtxtData();
			}

			// Starting from the shared PLCommon.ItemScr carries the last chosen tab over to the
			// next record, unless restored state replaces it.
			_selScr = PLCommon.ItemScr;

			CheckRestoreScreenState();
		}

		/// <summary>
		/// Navigation requests from children: the same item, any Header, or a HeaderActivity only
		/// switches tabs here. For example, an ItemActivity path with key "-" and matching cat and
		/// sel selects the tab from GetItmScrFromAct("-"). Anything else goes to the outer
		/// Navigate.
		/// </summary>
		private void ItmNav(PLPath path)
		{
			if (_addMode)
				return;

			if (!CurrCtxt())
				return;

			// Refreshes _cat and _sel from the open context before they are compared.
			SetCtxtData();

			switch (path.ScrType)
			{
				case ScreenType.Item:
					string cat2, sel2;
					path.GetCatSel(out cat2, out sel2);
					if (cat2 == _cat && sel2 == _sel)
						_selScr = ItmScr.Main;
					else
						goto default;
					break;
				case ScreenType.Header:
					_selScr = ItmScr.Main;
					break;
				case ScreenType.ItemActivity:
					path.GetCatSel(out cat2, out sel2);
					if (cat2 == _cat && sel2 == _sel)
					{
						string act = path.Key; 
						_selScr = PLCommon.GetItmScrFromAct(act);
					}
					else
						goto default;
					break;
				case ScreenType.HeaderActivity:
					string act2 = path.Key; 
					_selScr = PLCommon.GetItmScrFromAct(act2);
					break;
				default:
					_plDelegates.Navigate(path);
					// Returns without SetScr, because the outer navigation replaces this screen.
					return;
			}

			SetScr();
		}

		private void ChgCurrPath(PLPath path)
		{
			// The path is rebuilt from the data path and screen type only, then forwarded outward.
			_plPath = new PLPath(_plDataMod, path.DataPath, path.ScrType);
			_plDelegates.ChgCurrPath(path);
			SetCtxtData();
		}

		private void SetCtxtData()
		{
			if (_addMode)
				return;

			if (CurrCtxt())
			{
				if (_isHeading)
					_longHdr = PLPath.GetHdrChain(_plPath.TreePath);
				else
				{
					_cat = _plDataMod.GetItm(_ctxt._current).Cat;
					_sel = _plDataMod.GetItm(_ctxt._current).Sel;
				}
			}
		}

		private void TagEm()
		{
			_itemTab.Tag = ItmScr.Main;
			_replaceTab.Tag = ItmScr.Replace;
			_removeTab.Tag = ItmScr.Remove;
			_resetTab.Tag = ItmScr.Reset;
		}

		private void _actTabs_SelectionChanged(object sender, System.EventArgs e)
		{
			if (_addMode)
				return;

			if (!CurrCtxt())
				return;

			OldData.ItemDoc item;
			_plDataMod.PL.GetItem(_cat, _sel, out item);
			item.StripEmptyElements();

			_selScr = (ItmScr)_actTabs.SelectedTab.Tag;

			_selScr = (ItmScr)_actTabs.SelectedTab.Tag;

			// When _updateSel is set, the change came from SelectBtn inside SetScr, which is
			// already rebuilding.
			if (!_updateSel)
				SetScr();

			// Stored globally, so the next record opens on the same tab.
			PLCommon.ItemScr = _selScr;
		}

		/// <summary>
		/// Example: with _selScr at Remove, act is "-". If OpenItmAct reports NotFound, an
		/// AddActivity is shown for the item's own path with ScreenType.Item. If the activity
		/// exists, an ItemActivity is shown for it. An empty act shows the Item child instead.
		/// </summary>
		private void SetScr()
		{
			_updateSel = true;
			SelectBtn();
			_updateSel = false;

			UIScr uiScr = UIScr.Assembly;
			string act = GetAct();
			PL_DataPath dataPath = null;
			PLPath currPath = null;
			int scrIdx;

			if (act.Length == 0)
			{
				uiScr = UIScr.Item;
				scrIdx = GetScrIdx(uiScr);
				if (scrIdx == -1)
				{
					Item itemScr = new Item();
					itemScr.Initialize(_plDataMod, _plPath, _itmDelegates, Xm8State, _addMode, ItmAddedDel);
					_ws.Controls.Add(itemScr);
				}
				else
				{
					((Item)_ws.Controls[scrIdx]).SwitchItm(_plPath, _addMode);
				}
			}
			else
			{
				ScreenType currType = ScreenType.None;
				if (_isHeading)
				{
					_lastRes = _plDataMod.OpenHdrAct(out _ctxt._temp, null, _longHdr, act);
					// Only NotFound switches to the add screen; any other result goes on to read
					// the activity context.
					if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.NotFound)
					{
						uiScr = UIScr.Add;
					}
					else
					{
						HdrAct_Context hdr = _plDataMod.GetHdrAct(_ctxt._temp);
						dataPath = hdr.GetDataPath();
						currType = ScreenType.HeaderActivity;
					}
				}
				else
				{
					_lastRes = _plDataMod.OpenItmAct(out _ctxt._temp, null, _cat, _sel, act);
					if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.NotFound)
					{
						uiScr = UIScr.Add;
					}
					else
					{
						ItmAct_Context item = _plDataMod.GetItmAct(_ctxt._temp);
						dataPath = item.GetDataPath();
						currType = ScreenType.ItemActivity;
					}
				}

				if (uiScr == UIScr.Add)
				{
					if (_isHeading)
					{
						Hdr_Context hdr = _plDataMod.GetHdr(_ctxt._current);
						dataPath = hdr.GetDataPath();
						currPath = new PLPath(_plDataMod, dataPath, ScreenType.Header);
					}
					else
					{
						Itm_Context item = _plDataMod.GetItm(_ctxt._current);
						dataPath = item.GetDataPath();
						currPath = new PLPath(_plDataMod, dataPath, ScreenType.Item);
					}

					scrIdx = GetScrIdx(uiScr);
					if (scrIdx == -1)
					{
						AddActivity addScr = new AddActivity();
						addScr.Initialize(_plDataMod, currPath, _itmDelegates, Xm8State, act, _dmo);
						_ws.Controls.Add(addScr);
					}
					else
					{
						((AddActivity)_ws.Controls[scrIdx]).SwitchItm(currPath, act);
					}
				}
				else
				{
					currPath = new PLPath(_plDataMod, dataPath, currType);
					// The saved screen state travels into the activity path so the child can
					// restore it.
					currPath.ScreenState = _plPath.ScreenState;

					uiScr = UIScr.Assembly;
					scrIdx = GetScrIdx(uiScr);
					if (scrIdx == -1)
					{
						ItemActivity actScr = new ItemActivity();
						actScr.Initialize(_plDataMod, currPath, _itmDelegates, Xm8State, this.ActTypeChgDel);
						_ws.Controls.Add(actScr);
					}
					else
					{
						((ItemActivity)_ws.Controls[scrIdx]).SwitchItm(currPath);
					}
				}
			}

			// The Item branch leaves currPath null, so the outer current path is not changed
			// there.
			if (currPath!=null)
				_plDelegates.ChgCurrPath(currPath);

			// The temporary activity context is closed once its data path has been taken.
			_ctxt.CloseTemp();

			SetScrIdx(uiScr);

			CheckScroll();
		}

		private void SelectBtn()
		{
			if (_addMode)
			{
				_actTabs.Enabled = false;
				return;
			}
			else
				_actTabs.Enabled = true;

			int count = _actTabs.TabPages.Count;

			for (int i = 0; i < count; i++)
			{
				// If no tab's tag matches _selScr, the selection is left as it was.
				if ((ItmScr)_actTabs.TabPages[i].Tag == _selScr)
					_actTabs.SelectedTab = _actTabs.TabPages[i];
			}
		}

		private void CheckScroll()
		{
			if (_ws.Controls.Count == 0)
				return;

			// Only the first child's placeholder is measured. For example, a Right of 500 gives
			// 526, which beats a _phLeft of 400, so the placeholder moves to 526.
			int temp = ((PLScreen)_ws.Controls[0])._placeHolder.Right + 26;

			_placeHolder.Left = temp > _phLeft ? temp : _phLeft;
		}

		private string GetAct()
		{
			switch (_selScr)
			{
				case ItmScr.Replace:
					return "+";
				case ItmScr.Remove:
					return "-";
				case ItmScr.Reset:
					return "R";
				default:
					// Main, and any other value, maps to "", which SetScr reads as the item
					// screen.
					return "";
			}
		}

		/// <summary>
		/// Callback from the Item child after a record named name is saved. It acts only in add
		/// mode while no context is open. A header is opened by chain and name; an item name is
		/// split into cat and sel first. On success it leaves add mode, rebuilds the path and
		/// re-enables the tabs on Main.
		/// </summary>
		private void ItemAdded(string name)
		{
			if (!_addMode)
				return;

			if (CurrCtxt())
				return;

			PL_DataPath dataPath = null;
            

			string[] longHdr = PLPath.GetHdrChain(_plPath.TreePath);

			if (_isHeading)
			{
				_lastRes = _plDataMod.OpenHdr(out _ctxt._current, null, longHdr, name);
				if (CurrCtxt())
				{
					dataPath = _plDataMod.GetHdr(_ctxt._current).GetDataPath();
				}
			}
			else
			{
				Core.Data.Item.ExtractCodePieces(name, out _cat, out _sel);
				_lastRes = _plDataMod.OpenItm(out _ctxt._current, _cat, _sel);
				if (CurrCtxt())
				{
					dataPath = _plDataMod.GetItm(_ctxt._current).GetDataPath();
				}
			}

			if (_lastRes==null && CurrCtxt())
			{
				_addMode = false;

				// dataPath is disposed once the new PLPath has been built from it.
				using (dataPath)
				{
					_plPath = new PLPath(_plDataMod, dataPath, _plPath.ScrType);
					_selScr = ItmScr.Main;
					SelectBtn();
					SetCtxtData();
				}
			}
		}

		/// <summary>
		/// Called back by ItemActivity; the current screen is rebuilt only while a context is open.
		/// </summary>
		private void ActTypeChg(bool isRef)
		{
			if (!CurrCtxt())
				return;

			SetScr();
		}

		private void SetScrTypes(UIScr uiScr, out ScreenType hScr, out ScreenType iScr)
		{
			switch (uiScr)
			{
				case UIScr.Item:
					hScr = ScreenType.Header;
					iScr = ScreenType.Item;
					break;
				case UIScr.Assembly:
					hScr = ScreenType.HeaderActivity;
					iScr = ScreenType.ItemActivity;
					break;
				default:
					// Any kind besides Item and Assembly maps both types to AddActivity.
					hScr = ScreenType.AddActivity;
					iScr = ScreenType.AddActivity;
					break;
			}
		}

		/// <summary>
		/// Returns the first child whose Tag, read as a ScreenType, matches either the header or
		/// the item type, or -1 so SetScr creates one.
		/// </summary>
		private int GetScrIdx(UIScr uiScr)
		{
			ScreenType hScr, iScr;
			SetScrTypes(uiScr, out hScr, out iScr);

			for (int i = 0; i < _ws.Controls.Count; i++)
			{
				if ((ScreenType)(_ws.Controls[i].Tag) == hScr || (ScreenType)(_ws.Controls[i].Tag) == iScr)
					return i;
			}

			return -1;
		}
		
		private void SetScrIdx(UIScr uiScr)
		{
			ScreenType hScr, iScr;
			SetScrTypes(uiScr, out hScr, out iScr);

			for (int i = 0; i < _ws.Controls.Count; i++)
			{
				// Only children of the requested kind stay visible; all others are hidden.
				if ((ScreenType)(_ws.Controls[i].Tag) == hScr || (ScreenType)(_ws.Controls[i].Tag) == iScr)
					_ws.Controls[i].Visible = true;
				else
					_ws.Controls[i].Visible = false;
			}
		}

		public override void SetScreenState()
		{
			if (_plPath.ScreenState != null)
			{
				// An ItmScrState restores the tab; any other state type goes to the base class,
				// and a null state leaves _selScr unchanged.
				if (_plPath.ScreenState is ItmScrState)
					_selScr = ((ItmScrState)_plPath.ScreenState).ItemScreen;
				else
					base.SetScreenState();
			}
		}
	}
}
