/*
 * Drives a flooring cuts dialog. It takes the carpet and tile-sheet material groups from a
 * document's flooring estimator and shows them in a material/page tree and a material grid. It
 * draws the selected material page on a canvas and lists that material's cuts. ShowCarpetWindow
 * has to run first: it fills _matGroups, binds the grids through Initialize, and stores the
 * document in the static _pDoc that drawing and tree building read. Tree and grid selections
 * mirror each other, and _ignoreSelChange stops the echo. Manual placement mode hides the tree and
 * shows an embedded sketch workspace built on a separate internal document; saving exports the
 * edited group back into the parent document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Docking;

using Jalterel.Core.Calculations;

using Sketch.Busi;
using Sketch.Busi.Render2D;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Sys;

using Core.Busi;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.UI;

namespace Sketch.UI
{
  internal class FlooringCutsImpl
  {
    #region Instance Data
    /// <summary>
    /// One entry per material, rebuilt by UpdateMaterialTree; its position matches both the tree's
    /// top-level nodes and the index into _matGroups.
    /// </summary>
    private List<MaterialDisplay> _materials = new List<MaterialDisplay>();
    /// <summary>
    /// Items source of the material grid, so Add and Clear update the grid with no rebinding.
    /// </summary>
    private ObservableCollection<FloorMaterial> _floorMaterials = new ObservableCollection<FloorMaterial>();
    /// <summary>
    /// Holds every cut of every displayed group; _floorCutsItems keeps only the subset for the
    /// selected material.
    /// </summary>
    public List<FlooringCut> _floorCuts;
    private ObservableCollection<FlooringCut> _floorCutsItems = new ObservableCollection<FlooringCut>();
    private FlooringCuts _dlg;
    private IHost _iHost;

    #endregion

    #region Attributes
    public List<Sketch.UI.MaterialDisplay> Materials
    {
      get
      {
        return _materials;
      }
    }

    #endregion

    #region Contructors
    public FlooringCutsImpl(Sketch.UI.FlooringCuts dlg)
    {
      _dlg = dlg;
    }
    #endregion
    #region Members
    public void Initialize(Sketch.Interface.IHost iHost)
    {



      // With DataContext set to this instance, the dialog can bind to Materials.
      _dlg.DataContext = this;
      _iHost = iHost;

      _floorCuts = new List<FlooringCut>();

      // In metric mode the third header becomes square meters, then the grid is rebuilt without
      // column index 1, so the renamed column ends up at index 1.
      if (_iHost.HasFeature(ClientFeature.Metric))
      {
        _dlg._matInfoRgv.Columns[2].Header = RC.GetStr("SQUARE_METERS");
        Telerik.Windows.Controls.GridViewColumnCollection newColums = new Telerik.Windows.Controls.GridViewColumnCollection();

        for (int i = 0; i < _dlg._matInfoRgv.Columns.Count; ++i)
        {
          if (i == 1) //skip the LF column
            continue;
          newColums.Add(_dlg._matInfoRgv.Columns[i]);
        }
        _dlg._matInfoRgv.Columns.Clear();
        _dlg._matInfoRgv.Columns.AddRange(newColums);


      }
      _dlg._matInfoRgv.ItemsSource = _floorMaterials;
      _dlg._carpetCutsRgv.ItemsSource = _floorCutsItems;
    }

    public void _closeBtn_Click()
    {
      this._dlg.Close();
    }

    public unsafe void _viewReportBtn_Click()
    {
      // Report printing is handed to the host with a zero window handle and no arguments.
      _iHost.PrintFlooringCuts((IntPtr)0, null);
    }

    public void _manualPlacementModeBtn_Click()
    {
      SetDialogMode(true);
    }

    public void _clearManualPlacementBtn_Click()
    {
      // _matGroupSO is the sketch object found for the last selected material and can still be
      // null here.
      if (null != _matGroupSO)
      {
        _matGroupSO.Group.ManualFlooringCutsMode = false;
      }
      // Keep parent document out of manual flooring cuts mode
      _pDoc.ManualFlooringCutsMode = false;

      // Update flooring, graphs and cuts data
      UpdateFlooringCutsDisplayAfterModification();

      // After clearing, the button stays disabled until a selection finds a group that is again in
      // manual mode.
      _dlg._clearManualPlacementBtn.IsEnabled = false;
    }

    public void _cancelBtn_Click()
    {
      // Outside manual placement this button does nothing; inside it, manual mode is left only if
      // the user answers yes to the confirmation.
      if (_isManualPlacementMode)
      {
        var parameters = new DialogParameters()
        {
          Content = RS.ARE_U_SURE_U_WANT_2_CANCEL_CHANGES_WILL_BE_LOST,
          Closed = OnConfirmCancelClosed,
          OkButtonContent = RS.YES,
          CancelButtonContent = RS.NO
        };
        RadWindow.Confirm(parameters);
      }
    }

    private void OnConfirmCancelClosed(object sender, WindowClosedEventArgs e)
    {
      // DialogResult is nullable; closing the confirmation without choosing counts as no.
      if (e != null && e.DialogResult != null && e.DialogResult.Value == true)
      {
        SetDialogMode(false);
      }
    }

    public void _saveBtn_Click()
    {
      // If manual setup returned early, _sketch is null, so nothing is exported, but the dialog
      // still leaves manual mode at the end.
      if (null != _sketch)
      {
        List<object> args = new List<object>();
        // The workspace puts its result into args; on failure the method returns before
        // SetDialogMode, so the user stays in manual mode to correct the cuts.
        if (!_sketch.FlooringCutsDialogExport(args))
        {
          MessageBoxNew.Show(MessageType.Info, RC.GetStr("CUTS_ARE_INVALID"),
                             new MessageBoxInfo { Owner = _dlg });
          return;
        }

        // Only one exported object is taken as the replacement group; any other count leaves the
        // document untouched and only leaves manual mode.
        if (args.Count == 1 && null != _matGroupSO)
        {
          MaterialGroup newMatGroup = args[0] as MaterialGroup;
          if (null != newMatGroup)
          {
            newMatGroup.ManualFlooringCutsMode = true;
            // Only reformatted cuts are allowed
            newMatGroup.RemoveAllCuts(CoveringCut.CutType.REFORMATTED);
            // No other type of cuts are allowed (not needed anyway since these cases are filtered before opening the dialog)
            // We could perform a swap but there's no other information to use as criteria
            newMatGroup.RemoveAllNeededCuts(CoveringCut.CutType.BORDERCUT);
            newMatGroup.RemoveAllNeededCuts(CoveringCut.CutType.CARPETBOSS);

            // Replace the existent material group child
            newMatGroup.CreatbrimeRelObject(_pDoc, _matGroupSO);
            bool changes;
            // The group sketch object is reinitialized after its child group is replaced; the
            // changes flag is not read.
            _matGroupSO.Initialize(false, false, out changes);
          }

          // Keep parent document out of manual flooring cuts mode
          _pDoc.ManualFlooringCutsMode = false;

          // Update flooring, graphs and cuts data
          UpdateFlooringCutsDisplayAfterModification();
        }
      }
      SetDialogMode(false);
    }

    public void _carpetCuts_Loaded(bool restoreSelection, int matIndex, int pageIndex)
    {
      // Marks the tree as built once, so later resizes rebuild the tree nodes as well.
      _isLoaded = true;
      if (0 == _materials.Count)
        return;
      // Each material becomes a top-level node tagged with its MaterialDisplay, and each page
      // becomes a child tagged with its zero-based index; GetSelectedMaterialIndex reads these
      // tags.
      for (int i = 0; i < _materials.Count; ++i)
      {
        MaterialDisplay mat = _materials[i];
        RadTreeViewItem item = new RadTreeViewItem();
        item.Header = mat.ItemName + " " + mat.ItemSku;
        item.Tag = mat;
        _dlg._matPageTree.Items.Add(item);

        UpdatePages(mat, item);
      }
      _dlg._matPageTree.ExpandAll();

      // When restoring, an index beyond the tree or its pages leaves nothing selected. Without
      // restoring, the first page of the first material is selected.
      if (restoreSelection)
      {
        //focus specific material and page not only the first one
        if (matIndex < _dlg._matPageTree.Items.Count)
        {
          RadTreeViewItem matNode = _dlg._matPageTree.Items[matIndex] as RadTreeViewItem;
          if (null != matNode)
          {
            if (pageIndex < matNode.Items.Count)
            {
              _dlg._matPageTree.SelectedItem = matNode.Items[pageIndex];
              return;
            }
          }
        }
      }
        //reset indexes
      else if (_dlg._matPageTree.Items.Count > 0 && (_dlg._matPageTree.Items[0] as RadTreeViewItem).Items.Count > 0)
        _dlg._matPageTree.SelectedItem = (_dlg._matPageTree.Items[0] as RadTreeViewItem).Items[0];
    }

    public void _matPageTree_SelectionChanged()
    {
      int index;
      int page;
      if (!GetSelectedMaterialIndex(out index, out page))
        return;
      // Drawing uses the canvas size minus 10 pixels; for example, a 900x600 canvas renders into
      // 890x590.
      FillImageHandler((int)_dlg._picBoxCanvas.ActualWidth - 10, (int)_dlg._picBoxCanvas.ActualHeight - 10, index, page, _dlg._picBoxCanvas);

      //Update the tree list
      UpdateCutsList(index);

      // Finds the document's group sketch object with the same material item. If none matches,
      // _matGroupSO keeps its previous value.
      if (index >= 0 && index < _matGroups.Count)
      {
        ISketchTransferItemDoc itemDoc = _matGroups[index].MaterialItem;

        MaterialGroupSketchObjects matGroups = new MaterialGroupSketchObjects();
        _pDoc.GetChildrenByType(TypeID.MATGROUP_SO, matGroups);
        for (int i = 0; i < matGroups.Count; ++i)
        {
          if (MaterialGroup.CompareItems(matGroups[i].Group.MaterialItem, itemDoc, _pDoc) == 0)
          {
            _matGroupSO = matGroups[i];
            break;
          }
        }
        // Clearing is offered only when the found group is already in manual flooring cuts mode.
        _dlg._clearManualPlacementBtn.IsEnabled = (null != _matGroupSO && null != _matGroupSO.Group && _matGroupSO.Group.ManualFlooringCutsMode);
      }

      RadTreeViewItem node = _dlg._matPageTree != null ? _dlg._matPageTree.SelectedItem as RadTreeViewItem : null;
      if (null != node)
      {
        // A page node is replaced by its parent material node so the MaterialDisplay tag can be
        // read.
        if (null != node.ParentItem)
          node = node.ParentItem;
        MaterialDisplay mat = node.Tag as MaterialDisplay;
        if (null != mat)
        {
          // Select the matching material in the grid view
          foreach (var item in _dlg._matInfoRgv.Items)
          {
            FloorMaterial floorMaterialItem = item as FloorMaterial;
            // Grid rows and tree nodes are matched by string equality between FloorMaterial.Id
            // (from ReportName) and ItemName (from GetItemCode).
            if (null != floorMaterialItem && floorMaterialItem.Id == mat.ItemName)
            {
              // The flag wraps the programmatic selection so _matInfoRgv_SelectionChanged returns
              // at once instead of selecting the tree again.
              _ignoreSelChange = true;
              _dlg._matInfoRgv.SelectedItem = floorMaterialItem;
              _ignoreSelChange = false;
              break;
            }
          }
        }
      }
    }

    public void LayoutRoot_SizeChanged()
    {
      // The clip width follows the canvas width and the existing clip height is kept.
      if (SysMathExt.GT(_dlg._picBoxCanvas.ActualWidth, 0))
      {
        System.Windows.Rect rect = new System.Windows.Rect();
        rect.Height = _dlg._picBoxCanvas.Clip.Bounds.Height;
        rect.Width = _dlg._picBoxCanvas.ActualWidth;
        _dlg._picBoxCanvas.Clip = new RectangleGeometry(rect);
      }
      // Page counts depend on canvas width through CalcFeetPerPageOnCanvas, so the tree is rebuilt
      // on resize; the nodes are refilled only after the first load.
      UpdateMaterialTree(_isLoaded);
      int index;
      int page;
      if (!GetSelectedMaterialIndex(out index, out page))
        return;
      FillImageHandler((int)_dlg._picBoxCanvas.ActualWidth - 10, (int)_dlg._picBoxCanvas.ActualHeight - 10, index, page, _dlg._picBoxCanvas);
    }

    public void _matInfoRgv_SelectionChanged()
    {
      // If the selection was triggered from the tree, ignore it to avoid an infinite loop
      if (_ignoreSelChange)
        return;

      FloorMaterial selected = _dlg._matInfoRgv.SelectedItem as FloorMaterial;
      if (null == selected)
        return;

      // Find this material's node in the tree
      foreach (var nodeItem in _dlg._matPageTree.Items)
      {
        RadTreeViewItem node = nodeItem as RadTreeViewItem;
        if (null != node)
        {
          MaterialDisplay md = node.Tag as MaterialDisplay;
          if (null != md)
          {
            if (selected.Id == md.ItemName)
            {
              // This selects the material node, not a page, so GetSelectedMaterialIndex then
              // reports page 0.
              _dlg._matPageTree.SelectedItem = node;
              break;
            }
          }
        }
      }
    }

    // If the flooring cuts dialog is closing while it is in manual placement mode,
    // leave that mode and return true to signal the manager, otherwise return false
    public bool UIWindowBase_Closing()
    {
      if (_isManualPlacementMode)
      {
        SetDialogMode(false);
        return true;
      }
      return false;
    }

    /// <summary>
    /// _pDoc is static, so clearing it leaves drawing and tree building without a document until
    /// ShowCarpetWindow sets one again.
    /// </summary>
    public void UiWindowBaseClosed()
    {
      // Keep parent document out of manual flooring cuts mode in case the user cancels without saving
      _pDoc.ManualFlooringCutsMode = false;

      // Clean session
      _pDoc = null;
    }
    #endregion

    #region Private Members

    /// <summary>
    /// Turns the tree selection into a material index (into _matGroups) and a page index. It
    /// returns false only when there is no tree or no selection, and both indexes are then 0.
    /// </summary>
    private bool GetSelectedMaterialIndex(out int matIndex, out int pageIndex)
    {
      if (null == _dlg._matPageTree || null == _dlg._matPageTree.SelectedItem)
      {
        matIndex = 0;
        pageIndex = 0;
        return false;
      }

      RadTreeViewItem node = (RadTreeViewItem)_dlg._matPageTree.SelectedItem;
      pageIndex = 0;
      // For a material node the page is 0. For a page node the tag gives the page and the parent's
      // position gives the material; for example, "Page 3" under the second material gives 1 and
      // 2.
      if (null != node.Tag as MaterialDisplay)
      {
        matIndex = _dlg._matPageTree.Items.IndexOf(node);
      }
      else if (node.Parent is RadTreeViewItem)
      {
        pageIndex = (int)node.Tag;
        matIndex = _dlg._matPageTree.Items.IndexOf(node.Parent);
      }
      else
      {
        // For any other node, a position not found among top-level items is clamped to material 0.
        pageIndex = 0;
        matIndex = _dlg._matPageTree.Items.IndexOf(node);
        if (matIndex < 0)
          matIndex = 0;
      }
      return true;
    }

    private static void UpdatePages(MaterialDisplay mat, RadTreeViewItem matNode)
    {
      for (int i = 0; i < mat.PageCount; ++i)
      {
        RadTreeViewItem node = new RadTreeViewItem();
        // Page headers count from 1 while tags count from 0.
        node.Header = string.Format(RC.GetStr("PAGE_NUM"), i + 1);
        node.Tag = i;
        matNode.Items.Add(node);
      }
    }

    public void AddMaterial(FloorMaterial mat, bool isMetric)
    {
      _floorMaterials.Add(mat);
    }

    public void AddFlooringCut(FlooringCut carpetCut)
    {
      _floorCuts.Add(carpetCut);
    }

    public void ClearFlooringList()
    {
      _floorCuts.Clear();
    }

    /// <summary>
    /// Rebuilds the visible cut list by keeping the cuts whose MaterialGroup equals the given
    /// index; that value is the group ordinal assigned in FillFlooringCutsAndMaterial.
    /// </summary>
    private void UpdateCutsList(int index)
    {
      _floorCutsItems.Clear();
      foreach (FlooringCut cut in _floorCuts)
      {
        if (cut.MaterialGroup == index)
          _floorCutsItems.Add(cut);
      }
    }
    #endregion

    #region Manual placement
    /// <summary>
    /// Entering manual mode needs a tree selection; without one nothing changes. The mode flag is
    /// set even when InitializbrimeRel returned early.
    /// </summary>
    private void SetDialogMode(bool bManualPlacementMode)
    {
      // The group lookup matches the one in _matPageTree_SelectionChanged but skips sketch objects
      // that have no group.
      if (true == bManualPlacementMode)
      {
        int matIndex;
        int pageIndex;
        if (!GetSelectedMaterialIndex(out matIndex, out pageIndex))
          return;

        if (matIndex >= 0 && matIndex < _matGroups.Count)
        {
          ISketchTransferItemDoc itemDoc = _matGroups[matIndex].MaterialItem;

          MaterialGroupSketchObjects matGroups = new MaterialGroupSketchObjects();
          _pDoc.GetChildrenByType(TypeID.MATGROUP_SO, matGroups);
          for (int i = 0; i < matGroups.Count; ++i)
          {
            MaterialGroup g = matGroups[i].Group;
            if (null != g && MaterialGroup.CompareItems(g.MaterialItem, itemDoc, _pDoc) == 0)
            {
              _matGroupSO = matGroups[i];
              break;
            }
          }
        }

        _dlg._rollPanel.Visibility = Visibility.Collapsed;
        _dlg._matPageTree.Visibility = Visibility.Collapsed;

        _dlg._manualEditPanel.Visibility = Visibility.Visible;

        InitializbrimeRel();

        _dlg.Title = RS.FLOORING_CUTS_MANUAL_PLACEMENT_MODE;
      }
      else
      {
        _dlg._manualEditPanel.Visibility = Visibility.Collapsed;
        _dlg._rollPanel.Visibility = Visibility.Visible;
        _dlg._matPageTree.Visibility = Visibility.Visible;

        _dlg.Title = RS.FLOORING_CUTS;
      }
      _isManualPlacementMode = bManualPlacementMode;
    }

    /// <summary>
    /// Builds a standalone document with a no-op sketch-only host and gives it a new workspace. It
    /// copies the parent working view's font sizes and measurement rounding, then imports the
    /// selected group for editing apart from the parent document. Any missing piece returns early.
    /// </summary>
    private void InitializbrimeRel()
    {
      // _sketch is cleared first so a failed setup never leaves an earlier workspace for save to
      // export.
      _sketch = null;
      if (null == _matGroupSO || null == _matGroupSO.Group || null == _pDoc)
        return;
      IDocModule docMod = Hook.GetDocModule();
      if (null == docMod)
        return;
      IUIModule uiMod = Hook.GetUIModule();
      if (null == uiMod)
        return;

      # region Create an internal document for the manual editing, copy state variables and configurations

      StateVariables vars = new StateVariables { ProfileCode = string.Empty, UserPrefs = new Dictionary<string, object>(), SketchData = null };
      IHost host = new SketchClientNoOp(vars) {SkMode = SketchMode.SketchOnly};
      IDocument newDoc = docMod.CreateAppDocument(vars, host);
      newDoc.OpenDocument(null);

      AppDocument newAppDoc = newDoc as AppDocument;
      if (null == newAppDoc)
        return;
      Document newInternalDoc = newAppDoc.GetCurrentDoc();
      if (null == newInternalDoc)
        return;

      ISketchWorkspace sketch;
      sketch = uiMod.CreateWorkspace(newDoc);
      if (null == sketch) //No sketch engine supplied.
        return;

      // Both documents are flagged only once every early return is passed; save, clear and close
      // reset the parent flag.
      _pDoc.ManualFlooringCutsMode = true;
      newInternalDoc.ManualFlooringCutsMode = true;

      View newDocView = newInternalDoc.GetView("--Internal Working View--");
      View parentView = _pDoc.GetView("--Internal Working View--");
      if (null != newDocView && null != parentView)
      {
        newDocView.MsrFontPoints = parentView.MsrFontPoints;
        newDocView.BaseFontPoints = parentView.BaseFontPoints;
        newDocView.MsrRounding = parentView.MsrRounding;
      }

      host.Workspace = sketch;

      sketch.FlooringCutsDialogImport(_matGroupSO.Group);
      _dlg._sketchPane.Content = sketch;

      sketch.RefreshCtrl(true, false, false);
      sketch.ChangeCameraView(MESSAGE_ID.CPN_RENDER);

      // _sketch is assigned last, so it is non-null only when the import and view setup finished.
      _sketch = sketch;
      #endregion
    }

    /// <summary>
    /// Pushes sketch object edits into the groups, then rebuilds the cuts, the material rows, the
    /// tree (restoring the selection), the drawing and the cut list. Without a selected group
    /// sketch object, nothing happens.
    /// </summary>
    private void UpdateFlooringCutsDisplayAfterModification()
    {
      if (null == _matGroupSO || null == _matGroupSO.Group)
        return;

      // SketchObj -> MatGroup
      _pDoc.UpdateFlooring();

      // Data and Graphs
      ClearFlooringList();
      // Both lists are emptied because FillFlooringCutsAndMaterial only appends.
      _floorMaterials.Clear();
      FillFlooringCutsAndMaterial(_pDoc);
      UpdateMaterialTree(true);

      int index;
      int page;
      if (GetSelectedMaterialIndex(out index, out page))
      {
        FillImageHandler((int)_dlg._picBoxCanvas.ActualWidth - 10, (int)_dlg._picBoxCanvas.ActualHeight - 10, index, page, _dlg._picBoxCanvas);
        UpdateCutsList(index);
      }
    }
    #endregion

    public void ShowCarpetWindow(Document pDoc)
    {
      // Any earlier modification tip is removed when the dialog opens.
      pDoc.RemoveTip("MANUALLY_PLACED_CUTS_WERE_MODIFIED");

      bool bManualPlacementEnabled = false;

      CoverFloor flooringEstimator = (CoverFloor)pDoc.GetFlooringEstimator();
      MaterialGroups groups = flooringEstimator.MaterialGroups();
      _matGroups = new MaterialGroups();
      // bManualPlacementEnabled becomes true if any group, displayed or not, is already in manual
      // mode.
      for (int i = 0; i < groups.Count; ++i)
      {
        MaterialGroup group = groups[i];
        bManualPlacementEnabled |= group.ManualFlooringCutsMode;
        // only carpet and tile sheet materials
        IItemDef2 itemDef = group.MaterialItem.ItemDef;
        if (itemDef.FlooringType == FlooringType.CARPET || 
            itemDef.FlooringType == FlooringType.TILESHEET)
        {
          if (group.DisplayCut)
          {
            _matGroups.Add(group);
          }
        }
      }
      // _pDoc is set after Initialize but before UpdateMaterialTree and drawing, which read it.
      Initialize(pDoc.Host);
      _pDoc = pDoc;
      
      // Passing false builds only _materials; tree nodes are added later by _carpetCuts_Loaded.
      UpdateMaterialTree(false);

      FillFlooringCutsAndMaterial(pDoc);

      // The manual buttons are hidden for read-only documents, for documents with no groups, or
      // when CCInsuranceB is on and no group is already in manual mode.
      if (pDoc.IsReadOnly() || (!bManualPlacementEnabled && _iHost.HasFeature(ClientFeature.CCInsuranceB)) || groups.Count == 0)
      {
        _dlg._manualPlacementBtn.Visibility = Visibility.Collapsed;
        _dlg._clearManualPlacementBtn.Visibility = Visibility.Collapsed;
      }

      _dlg.ShowDialog();
    }


    /// <summary>
    /// For each sheet group that displays cuts, appends its border cuts and then its carpet boss
    /// cuts, then one FloorMaterial row. matCutCount counts these groups and becomes each cut's
    /// group id; textIndex restarts at 0 for each group.
    /// </summary>
    private void FillFlooringCutsAndMaterial(Document pDoc)
    {
      CoverFloor flooringEstimator = (CoverFloor) pDoc.GetFlooringEstimator();
      MaterialGroups groups = flooringEstimator.MaterialGroups();
      int matCutCount = 0;
      Boolean isMetric = pDoc.Host.HasFeature(ClientFeature.Metric);
      for (int x = 0; x < groups.Count; ++x)
      {
        FloorMaterial material = new FloorMaterial();
        int textIndex = 0;
        MaterialGroup mat = groups[x];
        IItemDef2 itemDef = mat.MaterialItem.ItemDef;
        if (!itemDef.IsNonSheetMaterial() && mat.DisplayCut)
        {
          for (int y = 0; y < mat.GetNumCuts(CoveringCut.CutType.BORDERCUT); ++y)
          {
            CoveringCut cut = mat.GetCut(y, CoveringCut.CutType.BORDERCUT);
            AddCut(mat, ref textIndex, isMetric, matCutCount, cut);
          }
          for (int y = 0; y < mat.GetNumCuts(CoveringCut.CutType.CARPETBOSS); ++y)
          {
            CoveringCut cut = mat.GetCut(y, CoveringCut.CutType.CARPETBOSS);
            AddCut(mat, ref textIndex, isMetric, matCutCount, cut);
          }

          material.Id = mat.ReportName();
          material.Percentage = mat.GetTotalWaste();
          material.Sqft = mat.GetSqFeetOrSqMM(isMetric);
          material.Sqyds = mat.GetSqYardsOrSqM(isMetric);
          material.MaterialDimension = mat.RollDimensionOfMaterial(isMetric);
          AddMaterial(material, isMetric);
          ++matCutCount;
        }
      }
    }

    private void AddCut([NotNull] MaterialGroup pMatGroup, ref int matCutCount,
                               bool isMetric, int addedGroupID, [NotNull] CoveringCut pCut)
    {
      // matCutCount here is the caller's per-group textIndex, passed by ref so carpet boss labels
      // continue after the border cut labels; addedGroupID is the group ordinal.
      string index = Base26.ConvertFrom(matCutCount);
      string size = pCut.GetCutDimensionString(isMetric);
      String room = pCut.GetAssociatedRoom();
      FlooringCut newCut = new FlooringCut(index, size, room, addedGroupID,
                                           pMatGroup.GetSKU());
      AddFlooringCut(newCut);
      ++matCutCount;
    }


    #region Graph Events
    #region Helpers
    /// <summary>
    /// Below 888 pixels of width a page covers 90 feet; above that it scales linearly. For example,
    /// a 1332-pixel canvas gives floor(1332*90/888) = 135.
    /// </summary>
    static private int CalcFeetPerPageOnCanvas(Canvas canvas)
    {
      if (SysMathExt.LT(canvas.ActualWidth, 888))
        return FEET_PER_PAGE;
      return (int)Math.Floor(canvas.ActualWidth * FEET_PER_PAGE / 888);
    }

    /// <summary>
    /// The field is static and so shared by all instances; ShowCarpetWindow sets it and closing
    /// clears it.
    /// </summary>
    private static Document _pDoc = null;
    /// <summary>
    /// Clears the canvas and draws one material page with a fresh renderer at scale 1.0. It uses
    /// the same width-based feet per page as the tree, so page indexes agree.
    /// </summary>
    private static void FillImageHandler(int width, int height, int matIdx, int pageIdx, Canvas canvas)
    {
      Sketch.Sys.Rect displayArea = new Sketch.Sys.Rect(0, 0, width, height);
      WrapPrintModule _wrapPrintModule = new WrapPrintModule();
      Rend2D renderer = new Rend2D();
      renderer.Start(displayArea);
      canvas.Children.Clear();
      renderer.SetCanvas(canvas);
      _wrapPrintModule.PrintFlooring(_pDoc, renderer, displayArea, false, matIdx, pageIdx, 1.0, CalcFeetPerPageOnCanvas(canvas));
    }

    public const int FEET_PER_PAGE = 90;
    private MaterialGroups _matGroups;
    // Required to use the manual placement mode
    private ISketchWorkspace _sketch;
    private MaterialGroupSketchObject _matGroupSO;


    private bool _isLoaded;
    private void UpdateMaterialTree(bool forceLoadedEvent)
    {
      int matIdx = 0;
      int pageIdx = 0;

      // Because of short-circuiting, the selection is read only when forceLoadedEvent is true;
      // otherwise both indexes stay 0.
      bool bRestoreSelection = forceLoadedEvent && GetSelectedMaterialIndex(out matIdx, out pageIdx);

      _materials.Clear();
      _dlg._matPageTree.Items.Clear();
      CoverFloorDisplayPrinter cfDisplayPrinter = new CoverFloorDisplayPrinter();
      int numMaterials = cfDisplayPrinter.PrintCarpetGetNumMaterials(_pDoc);
      int feetPerPage = CalcFeetPerPageOnCanvas(_dlg._picBoxCanvas);
      for (int code = 0; code < numMaterials; ++code)
      {
        MaterialDisplay material = new MaterialDisplay();
        material.PageCount = cfDisplayPrinter.PrintCarpetGetNumPagesForMaterial(_pDoc, code, feetPerPage, false);
        // Each material index from the printer is used directly as an index into _matGroups.
        MaterialGroup group = _matGroups[code];
        material.ItemName = group.GetItemCode();

        material.ItemSku = group.GetSKU();
        Materials.Add(material);
      }

      if (forceLoadedEvent)
        _carpetCuts_Loaded(bRestoreSelection, matIdx, pageIdx);

      return;
    }
    #endregion
    #endregion

    #region Manual placement mode
    private bool _isManualPlacementMode = false;
    private bool _ignoreSelChange;
    #endregion
  }
}
