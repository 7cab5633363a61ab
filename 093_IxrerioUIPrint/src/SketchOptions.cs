/*
 * A WinForms panel for choosing what the sketch part of an estimate prints: take-off lists, level
 * and framing images, roof annotations, per-sketch views, or a custom template instead of all of
 * these. Initialize binds the estimate and runs RefreshData. RefreshData either shows a reason
 * label or reads the project's SketchOptSettings into the controls, and then writes the control
 * state back through SavbrimeRelSettings. The Leave event saves again. The print code reads the
 * result through PrintSketch, PrintTakeoff, PrintRoofAnnotations and SketchTemplate.
 * _ignoreCheckedEvent lets CheckAll change many tree nodes without each change re-running the
 * tree's CheckedChanged handler.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.Print {

  /// <summary>
  /// Allows the user to manage options that control which sketches and stages of the Estimate are printed and their
  /// attributes.
  /// </summary>
  public class SketchOptions : Xm8UserControl {

    /// <summary>
    /// Layout gaps in pixels used by RefreshData. With the designer size of height 354 and the type
    /// group ending at 47, the details group gets top 47 + 6 = 53 and height 354 - 53 - 3 = 298,
    /// which matches the designer values.
    /// </summary>
    private const int
      GB_SPACING = 6, // FOR TOP OF GB_DETAILS FROM GB_TYPE
      MARGIN     = 3; // FOR HEIGHT BOTTOM GB_DETAILS & GB_VIEWS

    /// <summary>
    /// A reference to the "Estimate" object being printed.
    /// </summary>
    private EstData _estData;

    /// <summary>
    /// Specifies whether or not to ignore the "CheckedChanged" event for the _cbTViews on the _tvViews.
    /// </summary>
    private bool _ignoreCheckedEvent;

    /// <summary>
    /// Designer components container.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Used to format the Sketch Template to use when printing.
    /// </summary>
    private string _sketchTemplate = "SKETCH";

    /// <summary>
    /// Primary constructor.
    /// </summary>
    public SketchOptions() {
      // The designer controls must exist before LanguageReplacer walks this control.
      this.InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// Initializes this instance. In addition, load up the "Configurations".
    /// </summary>
    /// <param name="estData">
    /// Reference to the "Estimate".
    /// </param>
    /// <param name="rptIncludesSketch">
    /// Indicates whether or not this report is capable of printing the sketch.
    /// </param>
    /// <param name="canPrintSketch">
    /// Indicates whether or not this project can print the sketch.
    /// </param>
    public void Initialize( EstData estData, bool rptIncludesSketch, bool canPrintSketch ) {
      base.Initialize( estData.Xm8State );
      this._estData = estData;

      // Without the feature, each checkbox moves into the slot of the one above it. The chain runs
      // bottom-up so every Top is read before it is overwritten. Proposed takes the Existing slot
      // and caption, and Existing is hidden.
      if( !( (ICoreState)_estData.Xm8State ).IsAvailable( AvailableEnum.ClaimnetVisualizer ) ) {
        _cbPrintRoofAnnotations.Top = _cbPrintFlooringCuts.Top;
        _cbPrintFlooringCuts.Top    = _cbPrintWallFraming.Top;
        _cbPrintWallFraming.Top     = _cbPrintProposed.Top;
        _cbPrintProposed.Top        = _cbPrintExisting.Top;
        _cbPrintProposed.Text       = RS.PRINT_UI_DEFAULT_VIEW;
        _cbPrintExisting.Hide();
      }

      // Loads the saved options into the controls and writes the resulting state back at once.
      this.RefreshData( rptIncludesSketch, canPrintSketch );
    }

    /// <summary>
    /// Specifies whether or not the sketch images are to be printed.
    /// </summary>
    internal bool PrintSketch {
      // True when any of the four image checkboxes is checked. Roof annotations and the
      // no-dimensions box do not count.
      get {
        return ( this._cbPrintProposed.Checked || this._cbPrintExisting.Checked ||
          this._cbPrintWallFraming.Checked || this._cbPrintFlooringCuts.Checked );
      }
    }

    /// <summary>
    /// Specifies whether or not the roof annotations are to be printed.
    /// </summary>
    internal bool PrintRoofAnnotations {
      get {
        return this._cbPrintRoofAnnotations.Checked;
      }
    }

    /// <summary>
    /// Specifies whether or not to print the take-off for any of the sketch types.
    /// </summary>
    internal bool PrintTakeoff {
      // True when any of the seven take-off checkboxes is checked.
      get {
        return ( this._cbTODeck.Checked || this._cbTOFloorFr.Checked || this._cbTOFlooring.Checked ||
          this._cbTOFtgs.Checked || this._cbTORoof.Checked || this._cbTOStair.Checked || this._cbTOWall.Checked );
      }
    }

    /// <summary>
    /// The sketch template to use when printing.
    /// </summary>
    internal string SketchTemplate {
      // "SKETCH" in default mode, the selected combo row's Name in custom mode, or empty when the
      // combo is disabled or has no items.
      get { return this._sketchTemplate; }
    }

    /// <summary>
    /// Refreshes the UI elements.
    /// </summary>
    /// <param name="rptIncludesSketch">
    /// Indicates whether or not this report is capable of printing the sketch.
    /// </param>
    /// <param name="canPrintSketch">
    /// Indicates whether or not this project can print the sketch.
    /// </param>
    internal void RefreshData( bool rptIncludesSketch, bool canPrintSketch ) {
      // determine if sketches exist
      bool sketchesExist = this._estData.SketchesExist;

      // When the project cannot print the sketch, all three groups are hidden and the label shows
      // one reason. No sketches in the project gives the project reason, a report without the
      // sketch gives the report reason, and anything else gives the selection reason. Returning
      // here skips both loading and saving.
      if( !canPrintSketch ) {
        this._gbType.Hide();
        this._gbDetails.Hide();
        this._gbViews.Hide();
        this._lblNotAvail.Text = RS.PRINT_UI_NOT_AVAIL;

        if( rptIncludesSketch && !sketchesExist ) {
          this._lblNotAvail.Text += RS.PRINT_UI_INCLUDE_SK_PROJ;
        }
        else if( !rptIncludesSketch ) {
          this._lblNotAvail.Text += RS.PRINT_UI_INCLUDE_SK_REPORT;
        }
        else {
          this._lblNotAvail.Text += RS.PRINT_UI_CHECK_SK_PR_SEL;
        }

        this._lblNotAvail.Show();
        return;
      }

      this._lblNotAvail.Hide();
      this._gbDetails.Show();
      this._gbViews.Show();

      // The Type group is shown only when custom templates exist; otherwise the details group
      // moves up into its place. Example: 354 - 6 - 3 gives height 345 from top 3.
      if( this._cbxCustom.Items.Count > 0 ) {
        this._gbType.Show();
        this._gbDetails.Top = this._gbType.Bottom + GB_SPACING;
        this._gbDetails.Height = this.Height - this._gbDetails.Top - MARGIN;
      }
      else {
        this._gbType.Hide();
        this._gbDetails.Top = this._gbType.Top;
        this._gbDetails.Height = this.Height - GB_SPACING - MARGIN;
      }

      // The views group always mirrors the details group's vertical placement.
      this._gbViews.Top = this._gbDetails.Top;
      this._gbViews.Height = this._gbDetails.Height;

      SketchOptSettings options = ( (ProjectDoc)this._estData ).Setting.SktOpts;

      // Default mode is used when no template name is saved or no custom template can be chosen.
      // The direct call applies the mode even when the radio was already in that state and raised
      // no CheckedChanged.
      if( options.TemplateName.Length == 0 || this._cbxCustom.Items.Count == 0 ) {
        this._rbDefault.Checked = true;
        this.DefaultBtnCheckChanged( true );
      }
      else {
        this._rbCustom.Checked = true;
        this.DefaultBtnCheckChanged( false );
      }

      // tmp only receives the take-off items; only the bool result of GetTakeOff is used.
      // UpdateTakeOff runs first so each query sees current take-off data.
      Sketch.Interface.TakeOffItemCollection tmp = new Sketch.Interface.TakeOffItemCollection();
      this._estData.SketchDocument.UpdateTakeOff();
      this._cbTODeck.Enabled = ( BuildType.Product != BuildProductEnum.Pp_Lt ) &&
        this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.Deck, ref tmp );
      // The saved value is applied only to enabled boxes. A disabled box keeps its previous state,
      // and SavbrimeRelSettings writes that state back.
      if( this._cbTODeck.Enabled ) {
        this._cbTODeck.Checked = options.PrintDeckFramingTakeoff;
      }
      this._cbTOFloorFr.Enabled = this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.FloorFraming,
        ref tmp );
      if( this._cbTOFloorFr.Enabled ) {
        this._cbTOFloorFr.Checked = options.PrintFloorFramingTakeoff;
      }
      this._cbTOFlooring.Enabled = this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.Flooring, ref tmp );
      if( this._cbTOFlooring.Enabled ) {
        this._cbTOFlooring.Checked = options.PrintFlooringTakeoff;
      }
      this._cbTOFtgs.Enabled = this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.Foundation,
        ref tmp );
      if( this._cbTOFtgs.Enabled ) {
        this._cbTOFtgs.Checked = options.PrintFtgsFoundationTakeoff;
      }
      this._cbTORoof.Enabled = this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.RoofFraming,
        ref tmp );
      if( this._cbTORoof.Enabled ) {
        this._cbTORoof.Checked = options.PrintRoofFramingTakeoff;
      }
      this._cbTOStair.Enabled = this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.Staircase,
        ref tmp );
      if( this._cbTOStair.Enabled ) {
        this._cbTOStair.Checked = options.PrintStaircaseFramingTakeoff;
      }
      this._cbTOWall.Enabled = this._estData.SketchDocument.GetTakeOff( Sketch.Interface.TakeOff.WallFraming,
        ref tmp );
      if( this._cbTOWall.Enabled ) {
        this._cbTOWall.Checked = options.PrintWallFramingTakeoff;
      }

      // determine if any sketches exist using 'Existing' and 'Proposed' levels
      bool usesExistProp = false;
      // Stops at the first sketch that uses Existing/Proposed levels. With zero sketches the flag
      // stays false.
      int docCount = this._estData.SketchDocument.DocCount;
      for( int docIndex = 0; docIndex < docCount; docIndex++ ) {
        usesExistProp = this._estData.IsSketchUsingExistingProposed( docIndex );

        if( usesExistProp ) {
          break;
        }
      }

      // Existing images need such levels. Proposed is loaded unconditionally. Wall-framing images
      // and flooring cuts follow the availability of the matching take-off.
      this._cbPrintExisting.Enabled = usesExistProp;
      if( usesExistProp ) {
        this._cbPrintExisting.Checked = options.PrintExistLevImgs;
      }
      this._cbPrintProposed.Checked = options.PrintProposedLevImgs;
      this._cbPrintWallFraming.Enabled = this._cbTOWall.Enabled;
      if( this._cbPrintWallFraming.Enabled ) {
        this._cbPrintWallFraming.Checked = options.PrintWFImgs;
      }
      this._cbPrintFlooringCuts.Enabled = this._cbTOFlooring.Enabled;
      if( this._cbPrintFlooringCuts.Enabled ) {
        this._cbPrintFlooringCuts.Checked = options.PrintCarpetRollCut;
      }

      //disable roof annotations if not acative
      this._cbPrintRoofAnnotations.Enabled = this._estData.SketchDocument.HasRoof();
      if( this._cbPrintRoofAnnotations.Enabled ) {
        this._cbPrintRoofAnnotations.Checked = options.PrintRoofAnnotations;
      }

      // The tree is rebuilt from scratch. view is a reusable cursor for walking the saved view
      // settings with GetFirst/GetNext.
      this._tvViews.Nodes.Clear();
      SketchOptSetting view = new SketchOptSetting();
      System.Collections.Generic.List<TreeNode> viewsToCheck = new System.Collections.Generic.List<TreeNode>();

      // BeginUpdate/EndUpdate keep the tree from redrawing for every added node.
      this._tvViews.BeginUpdate();
      int viewCount = 0;
      for( int docCnt = this._estData.SketchDocument.DocCount, docIndex = 0; docIndex < docCnt; docIndex++ ) {
        int viewIndex = 0;
        TreeNode sketchCollectionNode = new TreeNode( this._estData.SketchDocument.GetName( docIndex ) );
        // Views are fetched by index until GetSketchNthView returns null, so viewIndex ends as
        // that sketch's view count. Example: three views use indices 0 to 2, index 3 returns null,
        // and viewIndex is 3.
        for( string view2Add = this._estData.GetSketchNthView( docIndex, viewIndex );
          view2Add != null;
          view2Add = this._estData.GetSketchNthView( docIndex, ++viewIndex ) ) {
          TreeNode viewNode = new TreeNode( view2Add );
          // The sketch index is kept in Tag because view names repeat between sketches;
          // SavbrimeRelSettings reads it back as DocIndex.
          viewNode.Tag = docIndex;
          sketchCollectionNode.Nodes.Add( viewNode );
          // Linear scan of the saved views. A view is checked when both its sketch index and its
          // name match, and the scan stops at the first match.
          if( options.GetFirst( ref view ) ) {
            do {
              if( view.DocIndex == docIndex && view2Add == view.Name ) {
                viewNode.Checked = true;
                viewsToCheck.Add( viewNode );
                break;
              }
            } while( options.GetNext( ref view ) );
          }
        }
        // Sketches with no views are left out of the tree. The sketch node is checked only when
        // all its views are, for example 3 of 3 but not 2 of 3.
        if( viewIndex > 0 ) {
          if( GetCheckedCount( sketchCollectionNode ) == viewIndex ) {
            sketchCollectionNode.Checked = true;
          }
          this._tvViews.Nodes.Add( sketchCollectionNode );
        }
        viewCount += viewIndex;
      }

      // The saved views are pushed into the tree's own node state only after all sketch nodes have
      // been added to _tvViews.
      for( int nodeCount = viewsToCheck.Count, nodeIndex = 0; nodeIndex < nodeCount; nodeIndex++ ) {
        this._tvViews.SetNodeState( viewsToCheck[nodeIndex], FourStateTreeView.NodeState.Checked );
      }

      this._tvViews.ExpandAll();
      this._tvViews.EndUpdate();

      // The no-dimensions box and both select buttons are usable only when at least one view
      // exists in any sketch.
      bool sketchExists = ( viewCount != 0 );
      this._cbPrintNoDim.Enabled = sketchExists;
      this._btnSelectAll.Enabled = sketchExists;
      this._btnDeSelectAll.Enabled = sketchExists;

      if( sketchExists ) {
        _cbPrintNoDim.Checked = options.PrintWithoutDimensions;
      }

      // Saving here stores the state as the controls now hold it. In default mode, saved views
      // that no longer appear in the tree are dropped.
      this.SavbrimeRelSettings();
    }

    /// <summary>
    /// Saves the sketch settings.
    /// </summary>
    internal void SavbrimeRelSettings() {
      // do nothing if "sketch" is not avail
      if ( this._lblNotAvail.Visible ) {
        // The visible label marks the not-available state that RefreshData set up. Nothing is
        // written then.
        return;
      }

      SketchOptSettings options = ( (ProjectDoc)this._estData ).Setting.SktOpts;

      // determine if this is a custom template
      if( this._rbCustom.Checked ) {
        // In custom mode only the template name is stored, with "SKETCH" kept as an empty string.
        // The take-off, image and view options keep their previous saved values.
        options.TemplateName = this._sketchTemplate == "SKETCH" ? "" : this._sketchTemplate;
        return;
      }

      // since this isn't "custom template", clear      
      options.TemplateName = "";

      // P R I N T I N G   O P T I O N S
      options.PrintDeckFramingTakeoff = this._cbTODeck.Checked;
      options.PrintFloorFramingTakeoff = this._cbTOFloorFr.Checked;
      options.PrintFlooringTakeoff = this._cbTOFlooring.Checked;
      options.PrintFtgsFoundationTakeoff = this._cbTOFtgs.Checked;
      options.PrintRoofFramingTakeoff = this._cbTORoof.Checked;
      options.PrintStaircaseFramingTakeoff = this._cbTOStair.Checked;
      options.PrintWallFramingTakeoff = this._cbTOWall.Checked;

      // D R A W I N G   O P T I O N S
      options.PrintExistLevImgs = this._cbPrintExisting.Checked;
      options.PrintProposedLevImgs = this._cbPrintProposed.Checked;
      options.PrintWFImgs = this._cbPrintWallFraming.Checked;
      options.PrintCarpetRollCut = this._cbPrintFlooringCuts.Checked;
      options.PrintWithoutDimensions = this._cbPrintNoDim.Checked;
      options.PrintRoofAnnotations = this._cbPrintRoofAnnotations.Checked;

      // The view list is rebuilt from the tree. Only checked second-level view nodes are stored; a
      // sketch node's own check is not. Tag holds the int sketch index set in RefreshData.
      options.ClearSketchViews();

      TreeNodeCollection docNodes = this._tvViews.Nodes;
      foreach( TreeNode docNode in docNodes ) {
        if( docNode.GetNodeCount( false ) > 0 ) {
          TreeNodeCollection viewNodes = docNode.Nodes;
          foreach( TreeNode viewNode in viewNodes ) {
            if( viewNode.Checked ) {
              SketchOptSetting setting = new SketchOptSetting();
              setting.Name = viewNode.Text;
              setting.DocIndex = (int)viewNode.Tag;
              options.Add( setting );
            }
          }
        }
      }

      // make sure estData sketch settings are updated
      ( (ProjectDoc)this._estData ).Setting.SktOpts = options;
    }

    /// <summary>
    /// Checks all of the items in the "_tvViews" _tvViews.
    /// </summary>
    /// <param name="isChecked">
    /// Specifies whether to check all or uncheck all.
    /// </param>
    private void CheckAll( bool isChecked ) {
      // MarkAll can raise CheckedChanged for many nodes. The flag skips the per-node recount, and
      // the final enabled state is set below instead.
      this._ignoreCheckedEvent = true;
      this._tvViews.MarkAll( isChecked ?
        FourStateTreeView.NodeState.Checked : FourStateTreeView.NodeState.Unchecked );
      this._ignoreCheckedEvent = false;

      // GetNodeCount returns at least 1, so in effect the no-dimensions box is enabled after
      // Select All and disabled after De-Select All.
      if( isChecked && GetNodeCount( this._tvViews.Nodes ) > 0 ) {
        this._cbPrintNoDim.Enabled = true;
      }
      else {
        this._cbPrintNoDim.Enabled = false;
      }
    }

    /// <summary>
    /// Handles the "CheckChanged" event for the "Default" button.
    /// </summary>
    /// <param name="isChecked">
    /// Whether or not the "button" was checked.
    /// </param>
    private void DefaultBtnCheckChanged( bool isChecked ) {
      // Default mode enables the detail and view groups and resets the template to "SKETCH".
      // Custom mode disables them and takes the template from the combo. The combo is enabled
      // before SelectCustomSketchTemplate because that method checks Enabled.
      if( isChecked ) {
        this._cbxCustom.Enabled = false;
        this._gbDetails.Enabled = true;
        this._gbViews.Enabled = true;
        this._sketchTemplate = "SKETCH";
      }
      else {
        this._cbxCustom.Enabled = true;
        this._gbDetails.Enabled = false;
        this._gbViews.Enabled = false;
        this.SelectCustomSketchTemplate();
      }
    }

    /// <summary>
    /// Gets the number of checked child nodes.
    /// </summary>
    /// <param name="parentNode">
    /// The node to recurs.
    /// </param>
    private static int GetCheckedCount( TreeNode parentNode ) {
      // Counts checked direct children only, without recursion. A node with no children gives 0.
      int count = 0;
      if( parentNode.GetNodeCount( false ) > 0 ) {
        TreeNodeCollection children = parentNode.Nodes;
        foreach( TreeNode node in children ) {
          if( node.Checked ) {
            count++;
          }
        }
      }
      return count;
    }

    /// <summary>
    /// Get the Node count including children.
    /// </summary>
    /// <param name="nodes">
    /// Node collection to recurse.
    /// </param>
    private static int GetNodeCount( TreeNodeCollection nodes ) {
      // Adds the recursive result for each node's child collection, then 1 for the collection
      // itself. An empty collection gives 1, and one node without children gives 1 + 1 = 2.
      int count = 0;

      foreach( TreeNode node in nodes ) {
        count += GetNodeCount( node.Nodes );
      }

      return count + 1;
    }

    /// <summary>
    /// Selects the desired Sketch Template.
    /// </summary>
    private void SelectCustomSketchTemplate() {
      // Items are data-bound rows, and the template is their "Name" column. If the combo is
      // enabled and filled but nothing is selected, _sketchTemplate keeps its current value.
      if( this._cbxCustom.Enabled && this._cbxCustom.Items.Count > 0 ) {
        if( this._cbxCustom.SelectedItem != null ) {
          DataRowView rowView = (DataRowView)this._cbxCustom.SelectedItem;
          string name = rowView.Row["Name"].ToString();
          this._sketchTemplate = name;
        }
      }
      else {
        this._sketchTemplate = "";
      }
    }

    /// <summary>
    /// Handles the "CheckedChanged" event for the "Default" button.
    /// </summary>
    private void _rbDefault_CheckedChanged( object sender, EventArgs e ) {
      // Only the Default radio has a handler. Selecting Custom unchecks Default, which reaches
      // this path with false.
      this.DefaultBtnCheckChanged( ( (RadioButton)sender ).Checked );
    }

    /// <summary>
    /// Handles the "SelectedIndexChanged" event for the "_cbxCustom" _cb.
    /// </summary>
    private void _cbxCustom_SelectedIndexChanged( object sender, EventArgs e ) {
      // Rereads the template whenever the combo's selection changes.
      if( sender is ComboBox ) {
        this.SelectCustomSketchTemplate();
      }
    }

    /// <summary>
    /// Dispose cleanup.
    /// </summary>
    protected override void Dispose( bool disposing ) {
      // Releases designer components only on an explicit dispose, then lets the base class clean
      // up.
      if ( disposing && ( this.components != null ) ) {
        this.components.Dispose();
      }
      base.Dispose( disposing );
    }

    /// <summary>
    /// Handles the "click" event for the "Edit" _btn.
    /// </summary>
    private void _btnEditView_Click( object sender, EventArgs e ) {
      // Opens the view properties of the sketch, wrapping this control's handle as the window
      // passed to the estimate.
      this._estData.DisplaySketchViewProperties( new XwWindow( base.Handle ), -1, true );
    }

    /// <summary>
    /// Handles trying to collapse the node.
    /// </summary>
    private static void _tvViews_BeforeCollapse( object sender, TreeViewCancelEventArgs e ) {
      // Every collapse is refused, so the tree stays as ExpandAll left it. Its plus/minus glyphs
      // are also hidden in the designer.
      e.Cancel = true;
    }

    /// <summary>
    /// Handles the "CheckedChanged" event for the "_tvViews" _tvViews.
    /// </summary>
    private void _tvViews_CheckedChanged( object sender, FourStateTreeView.CheckedChangingEventArgs e ) {
      // Set by CheckAll while it changes all nodes at once.
      if( this._ignoreCheckedEvent ) {
        return;
      }

      // Counts checked views under every sketch node. The no-dimensions box is enabled only when
      // at least one view is checked.
      int checkCount = 0;
      TreeNodeCollection rootNodes = this._tvViews.Nodes;
      foreach( TreeNode rootNode in rootNodes ) {
        checkCount += GetCheckedCount( rootNode );
      }
      this._cbPrintNoDim.Enabled = checkCount != 0;
    }

    /// <summary>
    /// Handles the "Click" event for the "Select All" _btn.
    /// </summary>
    private void _btnSelectAll_Click( object sender, EventArgs e ) {
      this.CheckAll( isChecked: true );
    }

    /// <summary>
    /// Handles the "Click" event for the "De-Select _btn.
    /// </summary>
    private void _btnDeSelectAll_Click( object sender, EventArgs e ) {
      this.CheckAll( isChecked: false );
    }

    /// <summary>
    /// Saves whenever focus leaves the panel, so edits reach the project settings without a
    /// separate save call.
    /// </summary>
    private void SketchOptions_Leave( object sender, EventArgs e )
    {
      this.SavbrimeRelSettings();
    }

    #region Designer generated code

    /// <summary>
    /// Designer layout. The 551 x 354 size with the groups at top 53 and height 298 is what the
    /// GB_SPACING/MARGIN arithmetic in RefreshData reproduces. _rbDefault starts checked, and the
    /// label starts over the groups until RefreshData chooses what to show.
    /// </summary>
    private void InitializeComponent()
    {
      _gbViews = new System.Windows.Forms.GroupBox();
      _tvViews = new Core.UI.Extended.FourStateTreeView();
      _btnDeSelectAll = new System.Windows.Forms.Button();
      _btnSelectAll = new System.Windows.Forms.Button();
      _cbPrintNoDim = new System.Windows.Forms.CheckBox();
      _gbDetails = new System.Windows.Forms.GroupBox();
      _cbPrintRoofAnnotations = new System.Windows.Forms.CheckBox();
      _cbTOStair = new System.Windows.Forms.CheckBox();
      _cbTODeck = new System.Windows.Forms.CheckBox();
      _cbTOWall = new System.Windows.Forms.CheckBox();
      _cbTORoof = new System.Windows.Forms.CheckBox();
      _cbTOFtgs = new System.Windows.Forms.CheckBox();
      _cbTOFlooring = new System.Windows.Forms.CheckBox();
      _cbTOFloorFr = new System.Windows.Forms.CheckBox();
      _cbPrintFlooringCuts = new System.Windows.Forms.CheckBox();
      _btnEditView = new System.Windows.Forms.Button();
      _cbPrintWallFraming = new System.Windows.Forms.CheckBox();
      _cbPrintProposed = new System.Windows.Forms.CheckBox();
      _cbPrintExisting = new System.Windows.Forms.CheckBox();
      _gbType = new System.Windows.Forms.GroupBox();
      _rbDefault = new System.Windows.Forms.RadioButton();
      _rbCustom = new System.Windows.Forms.RadioButton();
      _cbxCustom = new System.Windows.Forms.ComboBox();
      _lblNotAvail = new System.Windows.Forms.Label();
      _gbViews.SuspendLayout();
      _gbDetails.SuspendLayout();
      _gbType.SuspendLayout();
      SuspendLayout();
//      
//      _gbViews
//      
      _gbViews.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      _gbViews.Controls.Add(_tvViews);
      _gbViews.Controls.Add(_btnDeSelectAll);
      _gbViews.Controls.Add(_btnSelectAll);
      _gbViews.Controls.Add(_cbPrintNoDim);
      _gbViews.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _gbViews.Location = new System.Drawing.Point(295, 53);
      _gbViews.Name = "_gbViews";
      _gbViews.Size = new System.Drawing.Size(253, 298);
      _gbViews.TabIndex = 2;
      _gbViews.TabStop = false;
      _gbViews.Text = "Views";
//      
//      _tvViews
//      
      _tvViews.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      _tvViews.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      _tvViews.DisabledColor = System.Drawing.SystemColors.GrayText;
      _tvViews.FullRowSelect = false;
      _tvViews.HideSelection = true;
      _tvViews.HotTracking = false;
      _tvViews.Indent = 19;
      _tvViews.IndependentTiers = false;
      _tvViews.ItemHeight = 16;
      _tvViews.LabelEdit = false;
      _tvViews.Location = new System.Drawing.Point(6, 20);
      _tvViews.Name = "_tvViews";
      _tvViews.PathSeparator = "\\";
      _tvViews.ReadOnly = false;
      _tvViews.Scrollable = true;
      _tvViews.ShowLines = false;
      _tvViews.ShowPlusMinus = false;
      _tvViews.ShowRootLines = true;
      _tvViews.Size = new System.Drawing.Size(241, 221);
      _tvViews.Sorted = false;
      _tvViews.TabIndex = 0;
      _tvViews.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(_tvViews_BeforeCollapse);
      _tvViews.CheckedChanged += _tvViews_CheckedChanged;
//      
//      _btnDeSelectAll
//      
      _btnDeSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Right)));
      _btnDeSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnDeSelectAll.Location = new System.Drawing.Point(129, 247);
      _btnDeSelectAll.Name = "_btnDeSelectAll";
      _btnDeSelectAll.Size = new System.Drawing.Size(120, 23);
      _btnDeSelectAll.TabIndex = 2;
      _btnDeSelectAll.Text = "De-Select All";
      _btnDeSelectAll.Click += new System.EventHandler(_btnDeSelectAll_Click);
//      
//      _btnSelectAll
//      
      _btnSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left)));
      _btnSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnSelectAll.Location = new System.Drawing.Point(6, 247);
      _btnSelectAll.Name = "_btnSelectAll";
      _btnSelectAll.Size = new System.Drawing.Size(120, 23);
      _btnSelectAll.TabIndex = 1;
      _btnSelectAll.Text = "Select All";
      _btnSelectAll.Click += new System.EventHandler(_btnSelectAll_Click);
//      
//      _cbPrintNoDim
//      
      _cbPrintNoDim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom 
            | System.Windows.Forms.AnchorStyles.Left)));
      _cbPrintNoDim.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbPrintNoDim.Location = new System.Drawing.Point(46, 276);
      _cbPrintNoDim.Name = "_cbPrintNoDim";
      _cbPrintNoDim.Size = new System.Drawing.Size(161, 16);
      _cbPrintNoDim.TabIndex = 3;
      _cbPrintNoDim.Text = "Print Without Dimensions";
//      
//      _gbDetails
//      
      _gbDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      _gbDetails.Controls.Add(_cbPrintRoofAnnotations);
      _gbDetails.Controls.Add(_cbTOStair);
      _gbDetails.Controls.Add(_cbTODeck);
      _gbDetails.Controls.Add(_cbTOWall);
      _gbDetails.Controls.Add(_cbTORoof);
      _gbDetails.Controls.Add(_cbTOFtgs);
      _gbDetails.Controls.Add(_cbTOFlooring);
      _gbDetails.Controls.Add(_cbTOFloorFr);
      _gbDetails.Controls.Add(_cbPrintFlooringCuts);
      _gbDetails.Controls.Add(_btnEditView);
      _gbDetails.Controls.Add(_cbPrintWallFraming);
      _gbDetails.Controls.Add(_cbPrintProposed);
      _gbDetails.Controls.Add(_cbPrintExisting);
      _gbDetails.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _gbDetails.Location = new System.Drawing.Point(3, 53);
      _gbDetails.Name = "_gbDetails";
      _gbDetails.Size = new System.Drawing.Size(286, 298);
      _gbDetails.TabIndex = 1;
      _gbDetails.TabStop = false;
      _gbDetails.Text = "Details";
//      
//      _cbPrintRoofAnnotations
//      
      _cbPrintRoofAnnotations.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbPrintRoofAnnotations.Location = new System.Drawing.Point(8, 168);
      _cbPrintRoofAnnotations.Name = "_cbPrintRoofAnnotations";
      _cbPrintRoofAnnotations.Size = new System.Drawing.Size(252, 16);
      _cbPrintRoofAnnotations.TabIndex = 14;
      _cbPrintRoofAnnotations.Text = "Print Roof Annotations";
//      
//      _cbTOStair
//      
      _cbTOStair.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTOStair.Location = new System.Drawing.Point(8, 100);
      _cbTOStair.Name = "_cbTOStair";
      _cbTOStair.Size = new System.Drawing.Size(252, 16);
      _cbTOStair.TabIndex = 13;
      _cbTOStair.Text = "Print Staircase Take-off";
//      
//      _cbTODeck
//      
      _cbTODeck.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTODeck.Location = new System.Drawing.Point(8, 20);
      _cbTODeck.Name = "_cbTODeck";
      _cbTODeck.Size = new System.Drawing.Size(252, 16);
      _cbTODeck.TabIndex = 12;
      _cbTODeck.Text = "Print Deck Take-off";
//      
//      _cbTOWall
//      
      _cbTOWall.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbTOWall.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTOWall.Location = new System.Drawing.Point(8, 116);
      _cbTOWall.Name = "_cbTOWall";
      _cbTOWall.Size = new System.Drawing.Size(252, 16);
      _cbTOWall.TabIndex = 4;
      _cbTOWall.Text = "Print Wall Framing Take-off";
      _cbTOWall.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _cbTORoof
//      
      _cbTORoof.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbTORoof.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTORoof.Location = new System.Drawing.Point(8, 84);
      _cbTORoof.Name = "_cbTORoof";
      _cbTORoof.Size = new System.Drawing.Size(252, 16);
      _cbTORoof.TabIndex = 3;
      _cbTORoof.Text = "Print Roof Framing Take-off";
      _cbTORoof.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _cbTOFtgs
//      
      _cbTOFtgs.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbTOFtgs.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTOFtgs.Location = new System.Drawing.Point(8, 68);
      _cbTOFtgs.Name = "_cbTOFtgs";
      _cbTOFtgs.Size = new System.Drawing.Size(252, 16);
      _cbTOFtgs.TabIndex = 2;
      _cbTOFtgs.Text = "Print Footings/Foundation Take-off";
      _cbTOFtgs.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _cbTOFlooring
//      
      _cbTOFlooring.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbTOFlooring.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTOFlooring.Location = new System.Drawing.Point(8, 52);
      _cbTOFlooring.Name = "_cbTOFlooring";
      _cbTOFlooring.Size = new System.Drawing.Size(252, 16);
      _cbTOFlooring.TabIndex = 1;
      _cbTOFlooring.Text = "Print Flooring Take-off";
      _cbTOFlooring.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _cbTOFloorFr
//      
      _cbTOFloorFr.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbTOFloorFr.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbTOFloorFr.Location = new System.Drawing.Point(8, 36);
      _cbTOFloorFr.Name = "_cbTOFloorFr";
      _cbTOFloorFr.Size = new System.Drawing.Size(252, 16);
      _cbTOFloorFr.TabIndex = 0;
      _cbTOFloorFr.Text = "Print Floor Framing Take-off";
      _cbTOFloorFr.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _cbPrintFlooringCuts
//      
      _cbPrintFlooringCuts.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbPrintFlooringCuts.Location = new System.Drawing.Point(8, 150);
      _cbPrintFlooringCuts.Name = "_cbPrintFlooringCuts";
      _cbPrintFlooringCuts.Size = new System.Drawing.Size(252, 16);
      _cbPrintFlooringCuts.TabIndex = 8;
      _cbPrintFlooringCuts.Text = "Print Flooring Cut Diagram(s)";
//      
//      _btnEditView
//      
      _btnEditView.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _btnEditView.Location = new System.Drawing.Point(59, 269);
      _btnEditView.Name = "_btnEditView";
      _btnEditView.Size = new System.Drawing.Size(153, 23);
      _btnEditView.TabIndex = 9;
      _btnEditView.Text = "Edit Default View";
      _btnEditView.Click += new System.EventHandler(_btnEditView_Click);
//      
//      _cbPrintWallFraming
//      
      _cbPrintWallFraming.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbPrintWallFraming.Location = new System.Drawing.Point(8, 133);
      _cbPrintWallFraming.Name = "_cbPrintWallFraming";
      _cbPrintWallFraming.Size = new System.Drawing.Size(252, 16);
      _cbPrintWallFraming.TabIndex = 7;
      _cbPrintWallFraming.Text = "Print Wall Framing Images";
//      
//      _cbPrintProposed
//      
      _cbPrintProposed.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbPrintProposed.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbPrintProposed.Location = new System.Drawing.Point(8, 221);
      _cbPrintProposed.Name = "_cbPrintProposed";
      _cbPrintProposed.Size = new System.Drawing.Size(264, 35);
      _cbPrintProposed.TabIndex = 6;
      _cbPrintProposed.Text = "Print Proposed Using Default View (1 Level ppg)";
      _cbPrintProposed.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _cbPrintExisting
//      
      _cbPrintExisting.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
      _cbPrintExisting.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _cbPrintExisting.Location = new System.Drawing.Point(8, 187);
      _cbPrintExisting.Name = "_cbPrintExisting";
      _cbPrintExisting.Size = new System.Drawing.Size(264, 30);
      _cbPrintExisting.TabIndex = 5;
      _cbPrintExisting.Text = "Print Existing Using Default View (1 Level ppg)";
      _cbPrintExisting.TextAlign = System.Drawing.ContentAlignment.TopLeft;
//      
//      _gbType
//      
      _gbType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      _gbType.Controls.Add(_rbDefault);
      _gbType.Controls.Add(_rbCustom);
      _gbType.Controls.Add(_cbxCustom);
      _gbType.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _gbType.Location = new System.Drawing.Point(3, 3);
      _gbType.Name = "_gbType";
      _gbType.Size = new System.Drawing.Size(545, 44);
      _gbType.TabIndex = 0;
      _gbType.TabStop = false;
      _gbType.Text = "Type";
//      
//      _rbDefault
//      
      _rbDefault.Checked = true;
      _rbDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _rbDefault.Location = new System.Drawing.Point(8, 16);
      _rbDefault.Name = "_rbDefault";
      _rbDefault.Size = new System.Drawing.Size(64, 24);
      _rbDefault.TabIndex = 0;
      _rbDefault.TabStop = true;
      _rbDefault.Text = "Default";
      _rbDefault.CheckedChanged += new System.EventHandler(_rbDefault_CheckedChanged);
//      
//      _rbCustom
//      
      _rbCustom.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _rbCustom.Location = new System.Drawing.Point(80, 16);
      _rbCustom.Name = "_rbCustom";
      _rbCustom.Size = new System.Drawing.Size(64, 24);
      _rbCustom.TabIndex = 1;
      _rbCustom.Text = "Custom";
//      
//      _cbxCustom
//      
      _cbxCustom.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      _cbxCustom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      _cbxCustom.Location = new System.Drawing.Point(148, 16);
      _cbxCustom.MaxDropDownItems = 10;
      _cbxCustom.Name = "_cbxCustom";
      _cbxCustom.Size = new System.Drawing.Size(391, 21);
      _cbxCustom.TabIndex = 2;
      _cbxCustom.SelectedIndexChanged += new System.EventHandler(_cbxCustom_SelectedIndexChanged);
//      
//      _lblNotAvail
//      
      _lblNotAvail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      _lblNotAvail.FlatStyle = System.Windows.Forms.FlatStyle.System;
      _lblNotAvail.Location = new System.Drawing.Point(91, 129);
      _lblNotAvail.Name = "_lblNotAvail";
      _lblNotAvail.Size = new System.Drawing.Size(368, 95);
      _lblNotAvail.TabIndex = 3;
      _lblNotAvail.Text = "the reason why this is not available";
      _lblNotAvail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
//      
//      SketchOptions
//      
      Controls.Add(_lblNotAvail);
      Controls.Add(_gbViews);
      Controls.Add(_gbDetails);
      Controls.Add(_gbType);
      Name = "SketchOptions";
      Size = new System.Drawing.Size(551, 354);
      Leave += new System.EventHandler(SketchOptions_Leave);
      _gbViews.ResumeLayout(false);
      _gbDetails.ResumeLayout(false);
      _gbType.ResumeLayout(false);
      ResumeLayout(false);

    }
    
    /// <summary>
    /// Sketch nodes at the top level with their views as children; each view node's Tag holds its
    /// sketch index.
    /// </summary>
    private Core.UI.Extended.FourStateTreeView _tvViews;

    #endregion


    /// <summary>
    /// Take-off checkboxes. Each is enabled only when the sketch document reports a take-off of its
    /// kind, and each maps to one Print...Takeoff option.
    /// </summary>
    private System.Windows.Forms.CheckBox _cbTOStair;
    private System.Windows.Forms.CheckBox _cbTODeck;
    private System.Windows.Forms.CheckBox _cbTOWall;
    private System.Windows.Forms.CheckBox _cbTORoof;
    private System.Windows.Forms.CheckBox _cbTOFtgs;
    private System.Windows.Forms.CheckBox _cbTOFlooring;
    private System.Windows.Forms.CheckBox _cbTOFloorFr;
    private System.Windows.Forms.CheckBox _cbPrintFlooringCuts;
    private System.Windows.Forms.CheckBox _cbPrintWallFraming;
    private System.Windows.Forms.CheckBox _cbPrintProposed;
    private System.Windows.Forms.CheckBox _cbPrintExisting;
    private System.Windows.Forms.RadioButton _rbDefault;
    private System.Windows.Forms.RadioButton _rbCustom;
    private System.Windows.Forms.ComboBox _cbxCustom;
    /// <summary>
    /// The three groups are shown or hidden together against _lblNotAvail, whose visibility
    /// SavbrimeRelSettings uses as its not-available test.
    /// </summary>
    private System.Windows.Forms.GroupBox _gbViews;
    private System.Windows.Forms.Button _btnDeSelectAll;
    private System.Windows.Forms.Button _btnSelectAll;
    private System.Windows.Forms.CheckBox _cbPrintNoDim;
    private System.Windows.Forms.GroupBox _gbDetails;
    private System.Windows.Forms.Button _btnEditView;
    private System.Windows.Forms.GroupBox _gbType;
    private System.Windows.Forms.Label _lblNotAvail;
    private System.Windows.Forms.CheckBox _cbPrintRoofAnnotations;
    }
}
