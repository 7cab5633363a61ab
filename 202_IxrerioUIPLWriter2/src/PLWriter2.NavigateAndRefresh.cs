/*
 * Moves the price-list editor between screens and keeps its tree, breadcrumb links, back/forward
 * history and saved data in step. MainNav handles every screen change: it asks each open screen
 * whether it may close, records the outgoing path on the back list, and then either reuses the
 * last workspace control or retires it and adds a new screen for the target ScreenType.
 * RefreshNodes rebuilds parts of the tree. SetCurrNodeName and ChgPLName only raise flags, and
 * EndNameChanges applies those renames later. SaveData checks sales taxes, settles a free list
 * name and then writes. ClosePL takes apart screens, links and tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.MP;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;
using Ixrerio.UI.PLControls;
using CoreResourceManager = Core.Data.Res.RS;

#pragma warning disable 169

namespace Ixrerio.UI.PLWriter2
{
  public partial class PLWriter2 : Xm8Form
  {
    /// <summary>
    /// Central navigation routine that the other navigation entry points go through. A null path
    /// does nothing at all. If any open screen's WillClose returns false, navigation stops before
    /// history, tree selection or _currPath change. By then the search form is already hidden and
    /// pending renames are applied, and earlier screens have already had GetScreenState called.
    /// </summary>
    private void MainNav(PLPath plPath, NavType navType)
    {
      if (plPath == null) return;
      if (_searchForm != null)
      {
        _searchForm.Hide();
        _searchForm.Reset();
      }

      // Tree-driven navigation skips applying deferred renames. Every other navigation type
      // flushes them before the current screen is left.
      if (navType != NavType.Tree)
        EndNameChanges();

      foreach (PLScreen c in _plWS.Controls)
      {
        if (!c.WillClose()) return;
        c.GetScreenState();
      }

      SetNavLinks(plPath);

      bool addToBackList = true;
      // Undo does not push the current path when it targets the same screen type and either that
      // type sorts before Header in the enum or both paths share the same DestNode. So undoing
      // within one item's screen adds no history entry, but moving to a different node does.
      if (navType == NavType.Undo)
        addToBackList = !(_currPath != null && _currPath.ScrType == plPath.ScrType &&
                          ((int) plPath.ScrType < (int) ScreenType.Header || _currPath.DestNode == plPath.DestNode));

      // Any push empties the forward list, as a browser's history does. Hold and Forward never
      // push, and None or EmptyParent current paths are never recorded, so the back button cannot
      // land on them.
      if (addToBackList && navType != NavType.Hold && navType != NavType.Forward && _currPath != null &&
          _currPath.ScrType != ScreenType.None && _currPath.ScrType != ScreenType.EmptyParent)
      {
        _plForwardList.Clear();
        _plBackList.PushPath(_currPath);
      }

      // Only the last control in the workspace is treated as the live screen. Its Tag holds the
      // ScreenType it was built for.
      int lastCtlInx = _plWS.Controls.Count - 1;
      bool goodScreen = false;

      // if type of screen for this path is the same as one already in existence,
      // then just initialize it with the new path
      if (_plWS.Controls.Count > 0)
      {
        ScreenType currScreenType = (ScreenType) _plWS.Controls[lastCtlInx].Tag;

        // The screen is reused when the type matches exactly, or when both types lie in the enum
        // range Header..HeaderActivity and no header or item is being added. This relies on those
        // types keeping contiguous enum values.
        if (currScreenType == plPath.ScrType || ((int) plPath.ScrType >= (int) ScreenType.Header &&
                                                 (int) plPath.ScrType <= (int) ScreenType.HeaderActivity &&
                                                 (int) currScreenType >= (int) ScreenType.Header &&
                                                 (int) currScreenType <= (int) ScreenType.HeaderActivity && !_addingHdr &&
                                                 !_addingItm))
        {
          goodScreen = true;
        }
        else
        {
          ((PLScreen) _plWS.Controls[lastCtlInx]).Die();
          // The retired screen is hidden but left in Controls. The screen added below is appended,
          // so it becomes the new last control.
          _plWS.Controls[lastCtlInx].Hide();
        }
      }

      if (!goodScreen)
      {
        // The workspace stays hidden while a new screen is built and is shown again once the
        // switch completes.
        _plWS.Visible = false;
      }

      if (navType != NavType.Tree)
      {
        // _updating is raised around the programmatic selection so that code checking the flag can
        // tell this change from a user click.
        _updating = true;
        _plTree.SelectedNode = plPath.DestNode;
        _updating = false;
      }

      // Each case either hands the path to the reused screen or builds the matching screen with
      // the data module, path, delegates and state. A type with no case adds nothing, but still
      // becomes the current path.
      switch (plPath.ScrType)
      {
        case ScreenType.None:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            // The None screen gets the shorter Initialize, with no data module or path.
            Empty emptyScr = new Empty();
            emptyScr.Initialize(ScreenType.None, Xm8State);
            _plWS.Controls.Add(emptyScr);
          }

          break;
        case ScreenType.EmptyParent:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            EmptyParent emptyPScr = new EmptyParent();
            emptyPScr.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(emptyPScr);
          }

          break;
        case ScreenType.PLInfo:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            PLInfo plInfo = new PLInfo();
            plInfo.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(plInfo);
          }

          break;
        case ScreenType.Cat:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            Category cat = new Category();
            cat.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(cat);
          }

          break;
        case ScreenType.AllItems:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            AllItems allItms = new AllItems();
            allItms.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(allItms);
          }

          break;
        case ScreenType.TopItem:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            TopItem itm = new TopItem();
            itm.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(itm);
          }

          break;
        case ScreenType.Find:
          // Find is always built fresh, without checking goodScreen.
          Find find = new Find();
          find.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
          _plWS.Controls.Add(find);
          break;
        case ScreenType.Item:
          if (goodScreen)
            ((SuperItem) _plWS.Controls[lastCtlInx]).SwitchItm(plPath, _addingItm);
          else
          {
            SuperItem supItm1 = new SuperItem();
            supItm1.Initialize(_plDataMod, plPath, _plDelegates, Xm8State, _addingItm);
            _plWS.Controls.Add(supItm1);
          }

          break;
        case ScreenType.Header:
          if (goodScreen)
            ((SuperItem) _plWS.Controls[lastCtlInx]).SwitchItm(plPath, _addingHdr);
          else
          {
            SuperItem supItm2 = new SuperItem();
            supItm2.Initialize(_plDataMod, plPath, _plDelegates, Xm8State, _addingHdr);
            _plWS.Controls.Add(supItm2);
          }

          break;
        case ScreenType.ItemActivity:
        case ScreenType.HeaderActivity:
          // Activity screens first set PLCommon.ItemScr from the path key. The SuperItem is then
          // reused or created with the adding flag forced to false.
          PLCommon.ItemScr = PLCommon.GetItmScrFromAct(plPath.Key);
          if (goodScreen)
            ((SuperItem) _plWS.Controls[lastCtlInx]).SwitchItm(plPath);
          else
          {
            SuperItem subItemX = new SuperItem();
            subItemX.Initialize(_plDataMod, plPath, _plDelegates, Xm8State, false);
            _plWS.Controls.Add(subItemX);
          }

          break;
        case ScreenType.BTax:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            LaborBurden labBur = new LaborBurden();
            labBur.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(labBur);
          }

          break;
        case ScreenType.SptMat:
        // Material and equipment support events share one screen class, as the CmpMat/CmpEqu pair
        // below does.
        case ScreenType.SptEqu:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            SupEventMat supEvtM = new SupEventMat();
            supEvtM.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(supEvtM);
          }

          break;
        case ScreenType.SptLab:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            SupEventLab supEvtL = new SupEventLab();
            supEvtL.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(supEvtL);
          }

          break;
        case ScreenType.CmpMat:
        case ScreenType.CmpEqu:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            CompMat cmat = new CompMat();
            cmat.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(cmat);
          }

          break;
        case ScreenType.CmpLab:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            CompLab clab = new CompLab();
            clab.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(clab);
          }

          break;
        case ScreenType.STax:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            SalesTaxes salesTaxes = new SalesTaxes();
            salesTaxes.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(salesTaxes);
          }

          break;
        case ScreenType.STaxList:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            TaxLists taxLists = new TaxLists();
            taxLists.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(taxLists);
          }

          break;
        case ScreenType.ExceptionsList:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            ExceptionsLists excpLists = new ExceptionsLists();
            excpLists.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(excpLists);
          }

          break;
        case ScreenType.ExceptionItemsList:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            ExceptionItemList excpItm = new ExceptionItemList();
            excpItm.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(excpItm);
          }

          break;
        case ScreenType.LaborMinimums:
          if (goodScreen)
            ((PLScreen) _plWS.Controls[lastCtlInx]).SwitchScreen(plPath);
          else
          {
            LaborMinimumGroups labGrps = new LaborMinimumGroups();
            labGrps.Initialize(_plDataMod, plPath, _plDelegates, Xm8State);
            _plWS.Controls.Add(labGrps);
          }

          break;
      }

      if (!_plWS.Visible)
        _plWS.Visible = true;
      // _currPath changes only after the screen is in place. SetButtons then reads the lists,
      // including any push made above.
      _currPath = plPath;
      SetButtons();
      if (_focusPLScreen) FocusPLScreen();
    }

    /// <summary>
    /// Link-click navigation, which always counts as a history-recording move.
    /// </summary>
    private void Navigate(PLPath plPath)
    {
      MainNav(plPath, NavType.Link);
    }

    /// <summary>
    /// Reloads only the last workspace control. The WillClose result is ignored, so the screen is
    /// refreshed even if it reports it cannot close.
    /// </summary>
    private void RefreshScreen()
    {
      int lastCtlInx = _plWS.Controls.Count - 1;
      if (lastCtlInx >= 0)
      {
        PLScreen plScreen = _plWS.Controls[lastCtlInx] as PLScreen;
        if (plScreen != null)
        {
          plScreen.WillClose();
          plScreen.GetFreshData();
        }
      }
    }

    private void StatusMsg(string msg)
    {
      _statMsg.Text = msg;
    }

    private void StatusLaborEfficiencyText(string txt)
    {
      // The "LE: " prefix is added here, so callers pass only the value.
      _statLaborEff.Text = "LE: " + txt;
    }

    private void RefreshNodes(RefNodes refresh)
    {
      // Refreshes without sorting.
      RefreshNodes(refresh, false);
    }

    /// <summary>
    /// All and AllItems refill the tree directly. The Current and Parent variants pick a node to
    /// rebuild, and the Sub variants behave the same as their plain forms here. Parent needs a
    /// selected node, because SelectedNode.Parent is read without a check.
    /// </summary>
    private void RefreshNodes(RefNodes refresh, bool sort)
    {
      TreeNode treePar = null;

      switch (refresh)
      {
        case RefNodes.All:
          _updating = true;
          FillTree();
          _updating = false;
          break;
        case RefNodes.AllItems:
          _updating = true;
          FillItems();
          _updating = false;
          break;
        case RefNodes.Current:
        case RefNodes.CurrentSub:
          treePar = _plTree.SelectedNode;
          break;
        case RefNodes.Parent:
        case RefNodes.ParentSub:
          treePar = _plTree.SelectedNode.Parent;
          break;
      }

      if (treePar != null)
      {
        // A header node has its children cleared and rebuilt from its items document, sorting only
        // that document when asked. BeginUpdate/EndUpdate keep the tree from repainting on each
        // added node.
        if ((ScreenType) treePar.Tag == ScreenType.Header)
        {
          _updating = true;
          treePar.Nodes.Clear();
          _plTree.BeginUpdate();
          ItemsDoc doc = GetItemsFromNode(treePar);
          if (sort)
            _plDataMod.PL.SortItems(doc, true);

          FillItmNodeDoc(doc, treePar);
          _plTree.EndUpdate();
          _updating = false;
        }
        else if ((ScreenType) treePar.Tag == ScreenType.TopItem)
        {
          // A top item node sorts the whole list and then refills all items. Any other node type
          // is left unchanged.
          if (sort)
            _plDataMod.PL.SortItems();

          _updating = true;
          FillItems();
          _updating = false;
        }
      }
    }

    /// <summary>
    /// Only records the new name and text. EndNameChanges applies them on the next non-tree
    /// navigation. Adding flags are cleared once the selected node of that kind receives its name.
    /// </summary>
    private void SetCurrNodeName(string name, string text)
    {
      if (_plTree != null && _plTree.SelectedNode != null)
      {
        ScreenType nodeType = (ScreenType) _plTree.SelectedNode.Tag;
        if (_addingHdr && nodeType == ScreenType.Header)
          _addingHdr = false;
        if (_addingItm && nodeType == ScreenType.Item)
          _addingItm = false;

        if (nodeType == ScreenType.Header || nodeType == ScreenType.Item)
        {
          _needToChangeNode = true;
          _newNodeName = name;
          _newNodeText = text;
        }
      }
    }

    private void ChgCurrPath(PLPath path)
    {
      _currPath = path;
    }

    private void ChgPLName(string name)
    {
      // The new name and the list's current name are both passed to PLPath. The tree title is
      // updated later by EndNameChanges.
      PLPath.ChangePLName(name, _plDataMod.GetPL().Name);
      _needToChangeName = true;
    }

    /// <summary>
    /// Applies renames recorded by ChgPLName and SetCurrNodeName, then clears each flag so each
    /// rename is applied once.
    /// </summary>
    private void EndNameChanges()
    {
      if (_needToChangeName)
      {
        SetTitle();

        // The root node is relabelled with the list's name, then breadcrumb links are rebuilt for
        // the current path.
        _plTree.Nodes[0].Text = RS.PLWRITER_PL(" - ", _plDataMod.GetPL().Name);

        _needToChangeName = false;
        SetNavLinks(_currPath);
      }

      if (_needToChangeNode)
      {
        ((PLTreeNode) _plTree.SelectedNode).Name = _newNodeName;
        _plTree.SelectedNode.Text = _newNodeText;
        _plTree.SelectedNode.Parent.Checked = true;

        _needToChangeNode = false;

        var path = _currPath;
        // The current path is rebuilt from the same data path and screen type, and its screen
        // state is carried over. The last breadcrumb then shows the new text.
        _currPath = new PLPath(_plDataMod, _currPath.DataPath, path.ScrType);
        _currPath.ScreenState = path.ScreenState;
        SetLastLinkText(_newNodeText);
      }
    }

    /// <summary>
    /// Walks down from the items node, taking at each level the first child whose Name equals the
    /// next hdrChain entry. It then looks for an Item-tagged child named name. For example, chain
    /// {"A","B"} and name "X" goes items → A → B → X. An empty chain searches the items node
    /// itself. It returns false and removes nothing if any step fails.
    /// </summary>
    private bool DelItmNode(string[] hdrChain, string name)
    {
      int i;
      TreeNode node = GetItmNode();
      for (i = 0; i < hdrChain.Length; i++)
      {
        bool foundIt = false;
        for (int j = 0; j < node.Nodes.Count; j++)
          if (((PLTreeNode) node.Nodes[j]).Name == hdrChain[i])
          {
            node = node.Nodes[j];
            foundIt = true;
            break;
          }

        if (!foundIt)
          return false;
      }

      bool delIt = false;
      for (i = 0; i < node.Nodes.Count; i++)
        if ((ScreenType) node.Nodes[i].Tag == ScreenType.Item && ((PLTreeNode) node.Nodes[i]).Name == name)
        {
          node = node.Nodes[i];
          delIt = true;
          break;
        }

      if (!delIt)
        return false;

      // TreeNodeCollection.Remove detaches the node from whatever parent it has, so calling it on
      // the root collection also works for a nested node.
      _plTree.Nodes.Remove(node);
      return true;
    }

    private void SetBackText(string text)
    {
      // Empty text clears the tooltip instead of showing a bare "back to" phrase.
      _tbBack.ToolTipText = text.Length == 0 ? "" : RS.PLWRITER_BACK_TO(text);
    }

    private void SetForwardText(string text)
    {
      _tbForward.ToolTipText = text.Length == 0 ? "" : RS.PLWRITER_FORWARD_TO(text);
    }

    /// <summary>
    /// Each button is enabled only when its list has entries, and its tooltip names the screen that
    /// Peek returns.
    /// </summary>
    private void SetButtons()
    {
      if (_plBackList.Count == 0)
      {
        SetBackText("");
        _tbBack.Enabled = false;
      }
      else
      {
        SetBackText(_plBackList.Peek().ScreenName);
        _tbBack.Enabled = true;
      }

      if (_plForwardList.Count == 0)
      {
        SetForwardText("");
        _tbForward.Enabled = false;
      }
      else
      {
        SetForwardText(_plForwardList.Peek().ScreenName);
        _tbForward.Enabled = true;
      }
    }

    /// <summary>
    /// name is overwritten only when the dialog returns OK, and the result is true only in that
    /// case. Cancelling leaves name unchanged.
    /// </summary>
    private bool GetPLName(ref string name)
    {
      bool retVal = false;

      using (NewNameFrm frm = new NewNameFrm())
      {
        frm.Initialize(name);
        if (frm.ShowDialog(this) == DialogResult.OK)
        {
          name = frm.PLName;
          retVal = true;
        }
      }

      return retVal;
    }

    /// <summary>
    /// Checks every jurisdiction's sales taxes with its own calculator. Failure messages are
    /// appended to one header message, and juris receives the first failing jurisdiction's name.
    /// With no jurisdictions the loop never runs and the result is true. A warning appears on
    /// failure, and the all-good note only when reportAllGood is set.
    /// </summary>
    private bool ValidateTaxes(bool reportAllGood, out string juris)
    {
      juris = "";
      bool retVal = true;
      string msg = RS.PLWRITER2_SALES_TAX_ERROR;
      JurisdictionDoc jurDoc;
      JurisdictionsDoc juriss = _plDataMod.PL.PLDoc.Jurisdictions;
      string msgT = null;
      bool labMatOpen = false;
      if (juriss.GetFirst(out jurDoc))
        do
        {
          ExtendedPriceCalculator epc = new ExtendedPriceCalculator(true, true, true, true, 2, true);
          epc.SetSalesTaxes(jurDoc.SalesTaxes);
          if (!epc.ValidateSalesTaxes(out msgT, out labMatOpen))
          {
            msg += RS.PLWRITER2_JURIS_ERROR(jurDoc.Name, msgT);
            if (juris.Length == 0)
              juris = jurDoc.Name;
            retVal = false;
          }
        } while (juriss.GetNext(ref jurDoc));

      if (!retVal)
      {
        MessageBoxOld.Warning(this, msg);
      }
      else if (reportAllGood)
      {
        MessageBoxOld.Info(this, RS.PLWRITER2_SALES_TAX_CHECK);
      }

      return retVal;
    }

    private bool SaveData()
    {
      // Lists marked for FendanexPricing, or no loaded data, report success without saving
      // anything.
      if (_plDataMod == null || _plDataMod.PL.PLDoc.PLInfo.FendanexPricing) return true;

      string juris;
      // On a tax failure the save is refused. Unless the sales-tax screen is already showing, a
      // link navigation to it is queued, preset to the first failing jurisdiction.
      if (!ValidateTaxes(false, out juris))
      {
        if (_currPath.ScrType != ScreenType.STax)
        {
          var path = PLPath.GetTreePath(_plDataMod, ScreenType.STax);
          _navPath = new PLPath(_plDataMod, path, ScreenType.STax);
          _navPath.ScreenState = SalesTaxes.CreateScreenState(juris, "");

          // need to queue the nav commands so that the current screen being saved gets saved
          // it really only matters when in the BOM screen, because saving that screen
          // will cause a refresh to the item list screen, causing the bom screen load data to be
          // lost.
          _cmdQueue.Enqueue(QCmds.LinkNav);
        }

        return false;
      }

      // Every screen is asked to close, with results ignored, before the name is read.
      for (int i = 0; i < _plWS.Controls.Count; i++)
        ((PLScreen) _plWS.Controls[i]).WillClose();

      string plName = _plDataMod.GetPL().Name;
      // Computed before the prompt loop, so it reflects the name the list had on entry.
      bool changedName = plName != _plDataMod.OriginalName;

      // Keeps prompting while the name is empty, or differs from the original and already exists
      // in the price-list table. For example, original "Base" renamed to "Shop" when "Shop" exists
      // prompts again. Cancelling returns false before anything is written.
      while (plName.Length == 0 || (plName != _plDataMod.OriginalName && _plDataMod.Xm8State.Xm8Tables.PriceList.Exists(null, plName)))
      {
        if (GetPLName(ref plName))
        {
          _plDataMod.GetPL().SetName(plName);

          // After a new name is accepted, the backup file is deleted and the target file name
          // becomes the name plus ".xml".
          if (File.Exists(BackupFile))
            File.Delete(BackupFile);

          // Note: probably won't ever save an xm7 file, so this is always .xml
          _priceListFile = _plDataMod.GetPL().Name + ".xml";
        }
        else
          return false;
      }

      string reason = "";
      XWDateTime now = new XWDateTime(true);

      var plCtxt = _plDataMod.GetPL();
      // The sales-tax timestamp is moved to now only when it is later than the list's Modified
      // time. Modified is then set with the current user code.
      if (plCtxt.SalesTaxesModified > plCtxt.Modified)
        plCtxt.SetSalesTaxesModified(now);
      plCtxt.SetModified(now, Xm8State.UserCode);

      // Writing to a file happens only when SaveToDisk is set and _sa or _debug is true. Otherwise
      // the data module's own Save is used.
      if (_optData.SaveToDisk && (_sa || _debug)) // Backwards compatibility issues
      {
        bool saveOk;
        // The extension check ignores case, and only the last argument to SaveToFile differs
        // between the two calls.
        if (String.Compare(Path.GetExtension(_priceListFile), ".xml", true) == 0)
          saveOk = _plDataMod.SaveToFile(_priceListFile, false, ref reason, false);
        else
          saveOk = _plDataMod.SaveToFile(_priceListFile, false, ref reason, true);

        if (saveOk)
        {
          // The file's write time is set to the same instant stamped into the list.
          File.SetLastWriteTime(_priceListFile, now.DateTime);

          if (File.Exists(BackupFile))
            File.Delete(BackupFile);
        }
        else
        {
          MessageBoxOld.Warning(this, RS.PLWRITER_CANT_SAVE_PL(_priceListFile, reason));
          return false;
        }
      }
      else if (_plDataMod.Save(ref reason))
      {
        if (File.Exists(BackupFile))
          File.Delete(BackupFile);
      }
      else
      {
        // When Save fails, the document is dumped to the list name plus ".PLX". A null dump name
        // selects the message saying no dump could be made.
        string dumpName = BaseXact.EmergencySave(_plDataMod.PL.PLDoc, _plDataMod.GetPL().Name + ".PLX", true);
        MessageBoxOld.SeriousError(this,
          RS.PLWRITER_ERR_SAVE_PL(_plDataMod.GetPL().Name, reason, dumpName == null ? RS.PLWRITER_CANT_DUMP_PL : RS.PLWRITER_DUMP_PL(dumpName)));
        return false;
      }

      // Events and usage counts run only after a successful write.
      if (changedName)
        OnPLNameChanged();

      UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PLSave);
      OnPLSaved();

      // after a save, get a new copy of the item information screen, so that parameters
      //  like effective date etc. are correct
      for (int i = 0; i < _plWS.Controls.Count; i++)
      {
        PLInfo plInfo = _plWS.Controls[i] as PLInfo;
        if (plInfo != null)
        {
          // Each PLInfo screen saves its state, reloads and restores it, so the view stays put
          // while showing data refreshed after the save.
          plInfo.GetScreenState();
          plInfo.GetFreshData();
          plInfo.SetScreenState();
        }
      }

      UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.PriceListWriter);

      return true;
    }

    private void OpenError(string plname, string reason)
    {
      string msg = RS.PLWRITER_CANT_OPEN_PL(plname, reason);
      MessageBoxOld.Warning(this, msg);
    }

    /// <summary>
    /// Screens are closed from the last index down, because disposing a control removes it from its
    /// parent and would otherwise shift the indexes still to be visited.
    /// </summary>
    private bool ClosePL(ref string reason)
    {
      reason = "";
      int i;
      for (i = _plWS.Controls.Count - 1; i >= 0; i--)
      {
        PLScreen plScreen = _plWS.Controls[i] as PLScreen;
        if (plScreen != null)
        {
          plScreen.WillClose();
          plScreen.Die();
          plScreen.Dispose();
        }
      }

      for (i = _navLinks.Controls.Count - 1; i >= 0; i--)
      {
        Control ctl = _navLinks.Controls[i];
        LinkLabel ll = ctl as LinkLabel;
        if (ll != null)
        {
          ll.Links.Clear();
          // Each link label is unhooked from LnkClicked before being removed and disposed.
          ll.LinkClicked -= LnkClicked;
        }

        _navLinks.Controls.Remove(ctl);
        ctl.Dispose();
      }

      _navLinks.Controls.Clear();

      PLPath.RemoveRootNode(PLName);

      if (_plTree != null && _plTree.Nodes.Count > 0)
      {
        // Every node's Tag is cleared through PLCommon.GetNextNode before the tree is emptied.
        for (TreeNode node = _plTree.Nodes[0]; node != null; node = PLCommon.GetNextNode(node))
          node.Tag = null;

        _plTree.Nodes.Clear();
      }

      _currPath = null;

      // The backup file is deleted even if the data module later fails to close.
      if (File.Exists(BackupFile))
        File.Delete(BackupFile);

      // Reports success when there is no data module or no loaded list. Otherwise it returns the
      // module's ClosePL result, with reason filled by that call.
      return _plDataMod == null || _plDataMod.PL == null || _plDataMod.ClosePL(ref reason);
    }
  }
}
