/*
 * Builds and maintains the price-list navigation tree and carries out tree-driven edits on the
 * price list held in _plDataMod. FillTree rebuilds the whole tree: a root node, a fixed set of
 * screen nodes from GetNodeInfoArr, and then the header and item hierarchy under the TopItem node.
 * Every node's Tag is a ScreenType, and GetItmNode, DeleteItm, CopyItm and ChangeCat all branch on
 * it. Add, delete, duplicate, cut and copy change the data model first, or record undo data, and
 * then patch the affected tree nodes in place rather than rebuilding. The option setters persist
 * through SaveOptions, except for search results, which are kept only in a field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Core.Data;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;
using Ixrerio.UI.PLControls;

namespace Ixrerio.UI.PLWriter2 {
	public partial class PLWriter2 : Xm8Form {

	#region Initialise Tree
	private void FillTree() {

		_plTree.BeginUpdate();
		_plTree.Nodes.Clear();

		// Leaves the tree cleared when there is no price list or it
		// has no name.
		if (_plDataMod == null || _plDataMod.PL == null || string.IsNullOrEmpty(_plDataMod.PL.PLDoc.PLInfo.Name)) {
			_plTree.EndUpdate();
			return;
		}

		// Each entry's _level gives its depth below the root. In the loop, level 1 attaches to the
		// root, and level 2 attaches to the root's last child. So every level-2 entry must follow
		// its level-1 parent in the array.
		NodeInfo[] nodeInfos = this.GetNodeInfoArr();

		PLTreeNode node = new PLTreeNode(RS.PLWRITER_PL(" - ", _plDataMod.GetPL().Name));
		_plTree.Nodes.Add(node);
		_plTree.Nodes[0].Tag = ScreenType.PLInfo;

		for (int i = 0; i < nodeInfos.Length; i++) {
			TreeNode parent = _plTree.Nodes[0];
			for (int j = 1; j < nodeInfos[i]._level; j++)
				parent = parent.LastNode;
			node = new PLTreeNode(nodeInfos[i]._label);
			node.Tag = nodeInfos[i]._scr;
			parent.Nodes.Add(node);
		}

		_plTree.ExpandAll();
		_plTree.EndUpdate();

		// The root's children must exist before this call, because FillItems looks up the TopItem
		// node among them.
		FillItems();

	}

	[NotNull]
	private NodeInfo[] GetNodeInfoArr() {

		bool taxableDefaultVersion = _plDataMod.PL.PLDoc.IsTaxableDefaultVersion();
		bool contractor = _plDataMod.PL.PLDoc.PLInfo.LcmUsed == PLInfoDoc.LCMType.BSCOnly;

		// 16 slots hold the fixed entries, including the single tax-list slot. Taxable default
		// versions use two exception entries instead of that one, and non-contractor lists add the
		// labor minimum groups. For example, a taxable, non-contractor list gets 16 + 1 + 1 = 18
		// slots, and a contractor, non-taxable list gets 16.
		int len =
			4 + // all items, cats, find, items
			12 + // comp, sup/ev, taxes
			(taxableDefaultVersion ? 1 : 0) +
			(contractor ? 0 : 1); // PR-471

		int i = 0;
		NodeInfo[] nodeInfos = new NodeInfo[len];

		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_ALL_ITEMS, 1, ScreenType.AllItems);

		if (!contractor)
			nodeInfos[i++] = new NodeInfo(RS.PLWRITER_LABOR_MINIMUM_GROUPS, 1, ScreenType.LaborMinimums);

		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_COMP, 1, ScreenType.EmptyParent);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_MAT, 2, ScreenType.CmpMat);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_LABOR, 2, ScreenType.CmpLab);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_EQUIP, 2, ScreenType.CmpEqu);

		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_SUP_EV, 1, ScreenType.EmptyParent);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_MAT, 2, ScreenType.SptMat);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_LABOR, 2, ScreenType.SptLab);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_EQUIP, 2, ScreenType.SptEqu);

		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_TAXES, 1, ScreenType.EmptyParent);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_BURD_TAXES, 2, ScreenType.BTax);
		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_SALES_TAXES, 2, ScreenType.STax);

		if (taxableDefaultVersion) {
			nodeInfos[i++] = new NodeInfo(RS.PLWRITER_EXCEPTIONS, 2, ScreenType.ExceptionsList);
			nodeInfos[i++] = new NodeInfo(RS.PLWRITER_EXCEPTION_ITEMS, 2, ScreenType.ExceptionItemsList);
		} else
			nodeInfos[i++] = new NodeInfo(RS.PLWRITER_TAX_LISTS, 2, ScreenType.STaxList);

		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_CATS, 1, ScreenType.Cat);

		nodeInfos[i++] = new NodeInfo(RS.PLWRITER_FIND, 1, ScreenType.Find);

		// The final entry uses i without incrementing it, so it fills the last slot.
		nodeInfos[i] = new NodeInfo(PLCommon.TopItemLabel, 1, ScreenType.TopItem);

		return nodeInfos;

	}

	/// <summary>
	/// Follows the header chain of the node's real path down the item tree. It stops at the first
	/// selector that has no matching header and returns the items reached so far, or the top-level
	/// items if the first selector fails.
	/// </summary>
	private ItemsDoc GetItemsFromNode(TreeNode currNode) {

		ItemsDoc items = _plDataMod.PL.PLDoc.ItemTree.Items;

		string fullRealPath = ((PLTreeNode)currNode).FullRealPath;
		string[] path = PLPath.GetHdrChain(fullRealPath);

		HeaderDoc header = null;
		foreach (string selector in path) {
			if (!items.Get(selector, out header))
				break;
			items = header.Items;
		}

		return items;

	}

	private void FillItems() {

		_plTree.BeginUpdate();

		TreeNode node = GetItmNode();
		node.Nodes.Clear();

		PriceList pl = _plDataMod.PL;
		FillItmNodeDoc(pl.PLDoc.ItemTree.Items, node);

		_plTree.EndUpdate();

	}

	/// <summary>
	/// Adds all headers before any items at each level, and recurses into each header.
	/// EndAddHeaderItem relies on this ordering. Node text is the translated display code, and Name
	/// keeps the stored code that lookups use.
	/// </summary>
	private void FillItmNodeDoc(ItemsDoc items, TreeNode node) {

		HeaderDoc header;
		if (items.GetFirst(out header))
			do {
				PLTreeNode next = new PLTreeNode(Xm8State.Translator.CatCodeToDisplay(header.Name), header.Name);
				next.Tag = ScreenType.Header;
				node.Nodes.Add(next);
				FillItmNodeDoc(header.Items, next);
			} while (items.GetNext(ref header));

		ItemDoc item;
		if (items.GetFirst(out item))
			do {
				string itemDB = Core.Data.Item.BuildCode(item.Category, item.Selector);
				PLTreeNode next = new PLTreeNode(Xm8State.Translator.ItemCodeToDisplay(itemDB), itemDB);
				next.Tag = ScreenType.Item;
				node.Nodes.Add(next);
			} while (items.GetNext(ref item));

	}

	/// <summary>
	/// Returns null when no child of the root is tagged TopItem. FillItems and ChangeCat would then
	/// fail on the null node.
	/// </summary>
	private TreeNode GetItmNode() {

		TreeNode node = _plTree.Nodes[0].FirstNode;
		for (; node != null; node = node.NextNode)
			if ((ScreenType)node.Tag == ScreenType.TopItem)
				break;
		return node;

	}

	/// <summary>
	/// Removes each child whose text is empty and recurses into each child that is kept.
	/// </summary>
	private static void RemoveBlanks(TreeNode node) {

		for (int i = 0; i < node.Nodes.Count; i++)
			if (node.Nodes[i].Text.Length == 0)
				node.Nodes.Remove(node.Nodes[i]);
			else
				RemoveBlanks(node.Nodes[i]);

	}
	#endregion
	#region Options
	private void SetKeepPrices(KeepUnitPrices keepPrices) {
		_optData.KeepPrices = keepPrices;
		SaveOptions();
	}
	private KeepUnitPrices GetKeepPrices() {
		return _optData.KeepPrices;
	}

	private void SetSearchCriteria(SearchCriteria searchCriteria) {
		_optData.SearchCriteria = searchCriteria;
		SaveOptions();
	}
	private SearchCriteria GetSearchCriteria() {
		return _optData.SearchCriteria;
	}

	private void SetSearchResults(SearchResults searchResults) {
		_searchResults = searchResults;
	}
	private SearchResults GetSearchResults() {
		return _searchResults;
	}

	private void SetPasteDuplicates(PasteDuplicates pasteDuplicates) {
		_optData.Duplicates = pasteDuplicates;
		SaveOptions();
	}
	private PasteDuplicates GetPasteDuplicates() {
		return _optData.Duplicates;
	}

	/// <summary>
	/// Gets the user's preference for labor efficiencies
	/// </summary>
	private LaborEfficienciesType GetLaborEfficiencies() {
      return _optData.LaborEfficiencies;
	}

	/// <summary>
	/// The option keeps the user's choice as given. The document receives RSRWithFactor instead of
	/// RSRWithBreakout when the list uses minimums-only LCM.
	/// </summary>
	private void SetLaborEfficiencies(LaborEfficienciesType type) {

      _optData.LaborEfficiencies = type;

      if (type == LaborEfficienciesType.RSRWithBreakout && _plDataMod.PL.PLDoc.PLInfo.LcmUsed == PLInfoDoc.LCMType.MinimumsOnly)
         type = LaborEfficienciesType.RSRWithFactor; // PR-471

		_plDataMod.PL.PLDoc.LaborEfficienciesType = type;

		SaveOptions();

	}

	private void SetFocusPLScreen() {
		_focusPLScreen = true;
		FocusPLScreen();
	}

	/// <summary>
	/// Creates a single search form owned by this window and reuses it. The form is reset on every
	/// request.
	/// </summary>
	private GridSearch GetGridSearchForm() {
		if (_searchForm == null) {
			_searchForm = new GridSearch();
			_searchForm.Owner = this;
		}
		_searchForm.Reset();
		return _searchForm;
	}
   #endregion
	#region Change Category
	/// <summary>
	/// Under US English the nodes are renamed in place. Other cultures rebuild all item nodes
	/// through RefreshNodes.
	/// </summary>
	private void ChangeCat(string oldCat, string newCat, string realOldCat, string realNewCat) {

		_plTree.BeginUpdate();
		_plTree.SuspendLayout();

		if (Cultures.IsEnglishUS)
			ChangeCat(GetItmNode(), oldCat, newCat, realOldCat, realNewCat);
		else
			RefreshNodes(RefNodes.AllItems);

		_plTree.ResumeLayout();
		_plTree.EndUpdate();

	}

	/// <summary>
	/// Recurses through header nodes. For each item whose Name starts with realOldCat, the prefixes
	/// of the stored name and the display text are swapped separately. For example, with realOldCat
	/// "OLD" and realNewCat "NEW", Name "OLDX" becomes "NEWX". The text loses oldCat.Length
	/// characters and gains newCat, without checking that the text starts with oldCat.
	/// </summary>
	private static void ChangeCat(TreeNode node, string oldCat, string newCat, string realOldCat, string realNewCat) {
		string txtOldCat, txtNewCat;
		foreach (PLTreeNode n in node.Nodes)
			if ((ScreenType)n.Tag == ScreenType.Header)
				ChangeCat(n, oldCat, newCat, realOldCat, realNewCat);
			else if (n.Name.StartsWith(realOldCat)) {
				txtOldCat = newCat + n.Text.Substring(oldCat.Length);
				txtNewCat = realNewCat + n.Name.Substring(realOldCat.Length);
				n.Text = txtOldCat;
				n.Name = txtNewCat;
			}
	}
	#endregion
	#region Headings / Items
	/// <summary>
	/// Inserts the blank header just before the first item child, or at the end if there are no
	/// items, so headers stay ahead of items. _addingHdr marks the node as not yet saved, which
	/// lets DeleteItm remove it from the tree only.
	/// </summary>
	private void EndAddHeaderItem(TreeNode node) {

		PLTreeNode newNode = new PLTreeNode("");
		newNode.Tag = ScreenType.Header;

		int count = node.Nodes.Count;
		int i = 0;
		for (; i < count; i++)
			if ((ScreenType)node.Nodes[i].Tag == ScreenType.Item)
				break;
		node.Nodes.Insert(i, newNode);

		PLPath path = new PLPath(_plDataMod, newNode.FullRealPath, ScreenType.Header);

		// _updating is true only while the selection changes, so code that checks it can tell this
		// selection came from the program.
		_updating = true;
		_plTree.SelectedNode = newNode;
		_updating = false;

		_addingHdr = true;

		MainNav(path, NavType.Tree);
		_focusPLScreen = true;

	}

	private void EndAddItem(TreeNode newNode, PLPath path) {

		_updating = true;
		_plTree.SelectedNode = newNode;
		_updating = false;

		_addingItm = true;

		MainNav(path, NavType.Tree);
		_focusPLScreen = true;

	}

	/// <summary>
	/// Treats the last control in _plWS as the current screen. It also focuses the field named by
	/// _focusField when that control is found. The pending-focus flag is cleared whether or not
	/// anything was focused.
	/// </summary>
	private void FocusPLScreen() {

		if (_plWS.Controls.Count > 0) {
			PLScreen currScreen = _plWS.Controls[_plWS.Controls.Count - 1] as PLScreen;
			if (currScreen != null) {
				currScreen.Focus();
				if (!string.IsNullOrEmpty(_focusField)) {
					Control c = PLCommon.FindControl(currScreen.Controls, _focusField);
					if (c != null)
						c.Focus();
				}
			}
		}

		_focusPLScreen = false;

	}

	private void DeleteItm() {

		PLTreeNode node = (PLTreeNode)_plTree.SelectedNode;

		if (_readOnly || node == null)
			return;

		ScreenType sType = (ScreenType)node.Tag;

		if (sType != ScreenType.Header && sType != ScreenType.Item)
			return;

		// A node still being added is only removed from the tree, and any exception from that
		// removal is swallowed.
		if (_addingHdr || _addingItm) {
			try {
				node.Parent.Nodes.Remove(node);
			} catch {
			}
			return;
		}

		int idx;
		bool heading = (sType == ScreenType.Header);
		if (heading)
			_plDataMod.OpenHdr(out idx, null, PLPath.GetShortHdrChain(node.FullRealPath), node.Name);
		else {
			string category, selector;
			Core.Data.Item.ExtractCodePieces(node.Name, out category, out selector);
			_plDataMod.OpenItm(out idx, category, selector);
		}

		// The header or item must be opened first to get its index. An index of -1 means it cannot
		// be deleted, so a warning is shown and the tree is left unchanged.
		if (idx == -1) {
			MessageBoxOld.Warning(this, heading ? RS.PLWRITER_CANT_DEL_HEADING : RS.PLWRITER_CANT_DEL_ITEM);
			return;
		}

		PLPath path = new PLPath(_plDataMod, node.FullRealPath, sType);
		// Undo data is recorded before the delete, and the tree node is removed only after the
		// model delete.
		_plDataMod.SetUndoListExtraData(path);
		_plDataMod.DeleteCurrent(ref idx);

		node.Parent.Nodes.Remove(node);

	}
	#endregion
	#region Data Save / Clear
	/// <summary>
	/// Calls WillClose on every screen before reading Changed. Every control in _plWS must be a
	/// PLScreen, or the foreach cast throws.
	/// </summary>
	private bool DataChanged() {
		foreach (PLScreen screen in _plWS.Controls)
			screen.WillClose();
		return _plDataMod.Changed;
	}
	#endregion
	#region Copy / Paste / Dupl
	/// <summary>
	/// Walks down nested container controls through their ActiveControl. It stops when a container
	/// reports no active control or reports itself.
	/// </summary>
	private Control GetActiveControl() {
		Control activeControl = this.ActiveControl;
		Control next;
		for (; activeControl is IContainerControl; activeControl = next) {
			next = ((IContainerControl)activeControl).ActiveControl;
			if (next == null || next.Equals(activeControl))
				break;
		}
		return activeControl;
	}

	/// <summary>
	/// Parses the node's display text and converts the category and selector to stored codes before
	/// duplicating. A non-null result means failure, and the method then returns after the undo
	/// data has already been set. The copy is inserted right after the original and selected, with
	/// focus going to the "_selector" field.
	/// </summary>
	private void DuplicateItem() {

		PLTreeNode node = _plTree.SelectedNode as PLTreeNode;
		if (node == null || (ScreenType)node.Tag != ScreenType.Item)
			return;

		_plDataMod.SetUndoListExtraData(new PLPath(_plDataMod, node.FullRealPath, ScreenType.Item));

		string cat, sel, newCat, newSel;
		Core.Data.Item.ExtractCodePieces(node.Text, out cat, out sel);
		newCat = Xm8State.Translator.CatCodeFromDisplay(cat);
		newSel = Xm8State.Translator.SelCodeFromDisplay(newCat, sel);
		string newSelDb;
		var result = _plDataMod.DuplicateItm(newCat, newSel, out newSelDb);
		if (result != null)
			return;

		sel = Xm8State.Translator.SelCodeToDisplay(newCat, newSelDb);
		string newDisplay = Core.Data.Item.BuildCode(cat, sel);

		newSelDb = Core.Data.Item.BuildCode(newCat, newSelDb);
		PLTreeNode dup = new PLTreeNode(newDisplay, newSelDb);
		dup.Tag = ScreenType.Item;
		node.Parent.Nodes.Insert(node.Index + 1, dup);

		_focusPLScreen = true;
		_focusField = "_selector";
		_plTree.SelectedNode = dup;

	}

	private void CopyItm(bool cut) {

		StatusMsg(cut ? RS.PLWRITER_CUTTING : RS.PLWRITER_COPYING);

		Control currControl = GetActiveControl();

		// With the tree focused, the selected item or header is opened, copied into a transfer
		// document stamped with this list's name, saved to the clipboard, and closed. When
		// cutting, the node is removed from the tree.
		if (currControl == _plTree) {
			PLTreeNode node = (PLTreeNode)_plTree.SelectedNode;
			if (node != null && node.Tag != null && node.Name.Length > 0) {
				ScreenType sType = (ScreenType)node.Tag;
				if (sType == ScreenType.Item) {
					int idx;
					string cat, sel;
					Core.Data.Item.ExtractCodePieces(node.Name, out cat, out sel);
					ContextResult R = _plDataMod.OpenItm(out idx, cat, sel);
					if (idx != -1 && R == null) {
						TransferContainerDoc pasteDoc;
						_plDataMod.CopyItm(idx, out pasteDoc, cut);
						pasteDoc.PLCode = this.PLName;
						XactClipboard.SaveXactDocToClipboard(pasteDoc, true);
						_plDataMod.Close(ref idx);
					}
				} else if (sType == ScreenType.Header) {
					int idx;
					string[] chain = PLPath.GetShortHdrChain(node.FullRealPath);
					ContextResult R = _plDataMod.OpenHdr(out idx, null, chain, node.Name);
					if (idx != -1 && R == null) {
						TransferContainerDoc pasteDoc;
						_plDataMod.CopyHdr(idx, out pasteDoc, cut);
						pasteDoc.PLCode = this.PLName;
						XactClipboard.SaveXactDocToClipboard(pasteDoc, true);
						_plDataMod.Close(ref idx);
					}
				}
				if (cut)
					node.Parent.Nodes.Remove(node);
			}
		} else {
			// Any other control gets its public "Cut" or "Copy" method called through reflection,
			// when such a method exists.
			MethodInfo method = currControl.GetType().GetMethod(cut ? "Cut" : "Copy");
			if (method != null)
				method.Invoke(currControl, null);
		}

		StatusMsg("");

	}
	#endregion

}

}
