/*
 * Lets a user pick and preview the graphic for a PL definition in one of two modes: a lookup of
 * DGraphic entries from GetGraphicChoices, or a combo of custom graphic names whose first row
 * stands for the default graphic. Initialize must run first, because Init fills both choice lists
 * and later steps index into them. Each selection path builds a new DefinitionGraphic, raises
 * DefinitionGraphicChanged and calls UpdateGraphic to load the picture. The custom graphic viewer
 * can delete or rename images, and those edits are written back to the document's items and
 * headers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;
using Core.Data;
using Ixrerio.UI.Global;
using PartNumber = System.String;

namespace Ixrerio.UI.PLControls
{
  using System.Drawing;
  public class GraphicBox : Xm8UserControl
  {
    /// <summary>
    /// Fallback used when Initialize finds no definition set, and when a non-default lookup entry
    /// cannot be resolved in _graphicCode_ValueChanged.
    /// </summary>
    private readonly DefinitionGraphic _noGraphicDefinitionGraphic = new DefinitionGraphic(MiscStrings.PLDefaultItemGraphic, GraphicSource.Ixrerio, false);

    private bool _custom;

    /// <summary>
    /// One-column table fed to the custom combo: row 0 is the default entry and rows 1 and up are
    /// the sorted custom names; with a single column, Length equals the row count.
    /// </summary>
    private string[,] _customGraphicChoicesList;
    private string _defaultGraphic;
    /// <summary>
    /// Current selection, read by ChangeMode, UpdateGraphic and ShowGraphic, so it must be set
    /// before any of them run.
    /// </summary>
    private DefinitionGraphic _definitionGraphic;
    private PL_Data2 _plData;
    private bool _readOnly;

    private readonly System.ComponentModel.Container components = null;
    private System.Windows.Forms.LinkLabel _enlargeLbl;
    private System.Windows.Forms.PictureBox _graphicPictureBox;
    private DevExpress.XtraEditors.LookUpEdit _graphicCode;
    private System.Windows.Forms.Label _graphicLbl;
    private SmartComboBox _customGraphicComboBox;

    /// <summary>
    /// Lookup entries whose Idx equals their position, so the lookup KeyValue doubles as an index
    /// into this list.
    /// </summary>
    private readonly List<DGraphic> _xm8GraphicChoicesList = new List<DGraphic>();

    public GraphicBox()
    {
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// Order matters: Init fills both choice lists before Custom can call ChangeMode, and the
    /// fallback definition goes in first because ChangeMode and UpdateGraphic read the definition's
    /// source.
    /// </summary>
    public void Initialize(PL_Data2 plDataMod, Interface.ITables.IXm8State xm8State, bool customMode)
    {
      base.Initialize(xm8State);
      Init(plDataMod);
      if (_definitionGraphic == null)
        _definitionGraphic = _noGraphicDefinitionGraphic;
      Custom = customMode;
    }

    /// <summary>
    /// The box is read-only when the PL uses FendanexPricing, is protected from modification, or
    /// the user lacks modify rights.
    /// </summary>
    public void Init(PL_Data2 plDataMod)
    {
      Init(plDataMod, plDataMod.GetPL().FendanexPricing || plDataMod.GetPL().ProtectModify || !plDataMod.UserCanModify);
    }

    /// <summary>
    /// Rebuilds both choice lists, so earlier selection indexes may no longer match.
    /// </summary>
    public void Init(PL_Data2 plDataMod, bool readOnly)
    {
      _plData = plDataMod;
      _readOnly = readOnly;
      _graphicCode.Enabled = !_readOnly;
      _customGraphicComboBox.Enabled = !_readOnly;
      PopulateCustomGraphicChoicesList();
      PopulateXm8GraphicChoices();
    }

    public event DefinitionGraphicChangedEventHandler DefinitionGraphicChanged;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool Custom
    {
      get { return _custom; }
      set
      {
        // Setting the same value does nothing, so ChangeMode does not rerun for an unchanged mode.
        if (_custom != value)
        {
          _custom = value;
          ChangeMode();
        }
      }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public DefinitionGraphic DefinitionGraphic
    {
      get { return _definitionGraphic; }
      // Rederives the default name and the mode from the new value, then selects the matching
      // entry; ReadOnly and the choice lists are left as they are.
      set
      {
        _definitionGraphic = value;
        // A default definition's own name is the default; otherwise the definition carries the
        // default name separately.
        DefaultGraphic = value.IsDefault ? value.GraphicName : value.DefaultGraphic;
        _custom = (_definitionGraphic.GraphicSource != GraphicSource.Ixrerio);
        ChangeMode();
        SelectGraphic();
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public String DefaultGraphic
    {
      get { return _defaultGraphic; }
      set { SetDefaultText(value); }
    }

    public bool ReadOnly
    {
      get { return _readOnly; }
      set
      {
        _readOnly = value;
        _graphicCode.Enabled = !_readOnly;
        _customGraphicComboBox.Enabled = !_readOnly;
      }
    }

    private int SelIndex
    {
      // Returns -1 when the lookup holds no int key, which the value-changed handler treats as no
      // selection.
      get
      {
        if (_graphicCode.Properties.LookUpData.KeyValue is int)
          return (int) _graphicCode.Properties.LookUpData.KeyValue;
        return -1;
      }
    }

    private string Title
    {
      set { _graphicLbl.Text = value; }
    }

    /// <summary>
    /// Relabels the default entry in both lists as PLConst.Def followed by the name, e.g.
    /// PLConst.Def plus "Logo"; a null, empty or PLConst.NONE_STR name shows and stores
    /// MiscStrings.PLDefaultItemGraphic instead. Both lists must already be populated.
    /// </summary>
    private void SetDefaultText(string graphic)
    {
      int idx;

      // Finds which lookup entry is the default one; the index picks the DGraphic to relabel.
      _plData.LookupGraphicIndex(true, graphic, out idx);

      string text = PLConst.Def;
      if (string.IsNullOrEmpty(graphic) || graphic == PLConst.NONE_STR)
      {
        text += MiscStrings.PLDefaultItemGraphic;
        _defaultGraphic = MiscStrings.PLDefaultItemGraphic;
      }
      else
      {
        text += graphic;
        _defaultGraphic = graphic;
      }

      _xm8GraphicChoicesList[idx].GraphicCode = text;

      _customGraphicChoicesList[0, 0] = text;
    }

    private System.Collections.Generic.List<Ixrerio.UI.Global.IconImage> GetIconImagesFromDoc()
    {
      System.Collections.Generic.List<Global.IconImage> result = new System.Collections.Generic.List<Global.IconImage>();

      CustomGraphics customGraphics = _plData.PL.PLDoc.PLInfo.CustomGraphics;
      foreach (CustomGraphic cg in customGraphics)
        result.Add(new Ixrerio.UI.Global.IconImage(cg.Image, cg.Type, false));
      return result;
    }

    /// <summary>
    /// Applies the viewer's edits to the document. Deleted images are removed and every item and
    /// header naming them is cleared; renamed images are stored under the new name and references
    /// are moved over. itemsNumber shrinks as items are settled, so later images only scan items
    /// still holding some other custom graphic.
    /// </summary>
    private void UpdateImageDoc(System.Collections.Generic.IList<Ixrerio.UI.Global.IconImage> changedImages)
    {
      using (WaitIndicator wi = new WaitIndicator())
      {
        List<PartNumber> itemsNumber = _plData.PL.GetCompleteItemList();
        foreach (Ixrerio.UI.Global.IconImage image in changedImages)
        {
          if (image.ChangeType == Ixrerio.UI.Global.ChangeType.Delete)
          {
            _plData.PL.PLDoc.PLInfo.CustomGraphics.DeleteGraphic(image.Name);
            // Iterates a copy because matching items are removed from itemsNumber inside the loop.
            List<PartNumber> partNumbers = new List<PartNumber>(itemsNumber); 
            foreach (PartNumber partNumber in partNumbers)
            {
              ItemDoc itemDoc = _plData.PL.GetItem(partNumber);
              // A matched item is cleared and needs no further checks; an item with no custom
              // graphic can never match a later image, so it is dropped as well.
              if (itemDoc.CustomDefinitionGraphic == image.Name)
              {
                itemDoc.CustomDefinitionGraphic = null;
                itemsNumber.Remove(partNumber);
              }
              else if (string.IsNullOrEmpty(itemDoc.CustomDefinitionGraphic))
                itemsNumber.Remove(partNumber);
            }
              

            //remove from  hdr
            RemoveFromHdr(image.Name);
          }

          else 
          {   
            // Adds or replaces the stored bytes under the new name; item and header references are
            // rewritten only when the name changed.
            _plData.PL.PLDoc.PLInfo.CustomGraphics.AddEditGraphic(image.OldName, image.Name, image.ImageBytes);
            if (image.OldName != image.Name)
            {
              List<PartNumber> partNumbers = new List<PartNumber>(itemsNumber);
              foreach (PartNumber partNumber in partNumbers)
              {
                ItemDoc itemDoc = _plData.PL.GetItem(partNumber);
                if (itemDoc.CustomDefinitionGraphic == image.OldName)
                {
                  itemDoc.CustomDefinitionGraphic = image.Name;
                  itemsNumber.Remove(partNumber);
                }
                else if (string.IsNullOrEmpty(itemDoc.CustomDefinitionGraphic))
                  itemsNumber.Remove(partNumber);
              }
              // This header walk runs once per renamed image, whether or not any part numbers
              // remain in the item list.
              _plData.PL.PLDoc.ItemTree.Items.GetFirst(out HeaderDoc header);
              while (header != null)
              {
                if (header.CustomDefinitionGraphic == image.OldName)
                  header.CustomDefinitionGraphic = image.Name;
                _plData.PL.PLDoc.ItemTree.Items.GetNext(ref header);
              }

             
            }
          }
        }
      }
    }

    /// <summary>
    /// Walks every header in the item tree and clears its custom graphic when it names the deleted
    /// image.
    /// </summary>
    private void RemoveFromHdr(string graphic)
    {
      _plData.PL.PLDoc.ItemTree.Items.GetFirst(out HeaderDoc header);
      while (header!=null)
      {
        if (header.CustomDefinitionGraphic == graphic) header.CustomDefinitionGraphic = null;
        _plData.PL.PLDoc.ItemTree.Items.GetNext(ref header);
      }
    }

    /// <summary>
    /// Swaps which selector is visible and sets the title, then reloads the picture. In custom mode
    /// with a non-Ixrerio source it forces selection of the first custom name, or opens the viewer
    /// dialog when the list holds only the default row.
    /// </summary>
    private void ChangeMode()
    {
      if (_custom)
      {
        Title = RS.CUSTOM_GRAPHIC + @":";
        _customGraphicComboBox.Visible = true;
        _graphicCode.Visible = false;
        if (_customGraphicChoicesList != null && (_definitionGraphic.GraphicSource != GraphicSource.Ixrerio))
        {
          if (_customGraphicChoicesList.Length > 1)
          {
             // When index 1 is already selected the handler is called directly instead of
             // re-setting the index, so the definition and picture follow either way.
             if (_customGraphicComboBox.SelectedIndex == 1)
             {
                 _customGraphicComboBox_SelectedIndexChanged(null, null);
             }
             else
             {
                 _customGraphicComboBox.SelectedIndex = 1;
             }
          }
          else
          {
              _customGraphicComboBox_SmartListClick(this);
          }
        }
      }
      else
      {
        // Non-custom mode titles the box with the product build name.
        Title = RS.GRAPHIC(ApplicationData.GetProductBuildName(_plData.Xm8State.InstanceProduct, Core.Data.InstanceType.Unknown));
        _customGraphicComboBox.Visible = false;
        _graphicCode.Visible = true;
      }

      UpdateGraphic();
    }

    /// <summary>
    /// When GetGraphicChoices returns null the previous entries stay; the list is rebound either
    /// way.
    /// </summary>
    private void PopulateXm8GraphicChoices()
    {
      string[] xm8GraphicChoices = _plData.GetGraphicChoices(true);
      if (xm8GraphicChoices != null)
      {
        _xm8GraphicChoicesList.Clear();
        int i = 0;
        foreach (string choice in xm8GraphicChoices)
          _xm8GraphicChoicesList.Add(new DGraphic(choice, i++));
      }

      _graphicCode.Properties.LookUpData.DataSource = _xm8GraphicChoicesList;
    }

    /// <summary>
    /// Row 0 holds PLConst.Def alone here; SetDefaultText later appends the default name to it.
    /// </summary>
    private void PopulateCustomGraphicChoicesList()
    {
        // Makes the single column fill the combo's width.
        _customGraphicComboBox.ColumnWidths[0] = _customGraphicComboBox.Width;
        List<string> choicesList = new List<string>();
        choicesList.Add(PLConst.Def);
      List<string> customChoices = _plData.GetCustomGraphicChoices();
          customChoices.Sort();
          choicesList.AddRange(customChoices);

          _customGraphicChoicesList = new string[choicesList.Count, 1];

      int i = 0;
      foreach (string choice in choicesList)
        _customGraphicChoicesList[i++, 0] = choice;
      _customGraphicComboBox.Data = _customGraphicChoicesList;
    }

    /// <summary>
    /// Indexes outside the lookup list are ignored; in range, the key is set and the value-changed
    /// handler is called directly.
    /// </summary>
    private void SetSelIndex(int idx)
    {
      if (idx >= 0 && idx < _xm8GraphicChoicesList.Count)
      {
        _graphicCode.Properties.LookUpData.KeyValue = idx;
        _graphicCode_ValueChanged(null, null);
      }
    }

    public void Clear()
    {
      SetSelIndex(-1);
    }

    /// <summary>
    /// A default definition goes to the default entry; an Ixrerio-sourced name is looked for in the
    /// custom combo, falling back to the first custom name or, with only the default row, to row 0;
    /// any other source goes through the lookup.
    /// </summary>
    private void SelectGraphic()
    {
      if (_definitionGraphic.IsDefault)
      {
        SelectDefaultGraphic();
        return;
      }

      if (_definitionGraphic.GraphicSource == GraphicSource.Ixrerio)
      {
        if (!SelectCustomGraphic(_definitionGraphic.GraphicName))
          if (_customGraphicChoicesList.Length > 1)
            _customGraphicComboBox.SelectedIndex = 1;
          else if (_customGraphicChoicesList.Length == 1)
            _customGraphicComboBox.SelectedIndex = 0;
      }
      else
        SelectXm8Graphic(_definitionGraphic.GraphicName);
    }

    private void SelectDefaultGraphic()
    {
      // A default that is one of the custom names is shown through combo row 0; otherwise through
      // the lookup entry LookupGraphicIndex reports for an empty name.
      if (IsCustomGraphic(_defaultGraphic))
      {
        // If row 0 is already selected, the handler is called directly so the definition and event
        // still follow.
        if (_customGraphicComboBox.SelectedIndex != 0)
          _customGraphicComboBox.SelectedIndex = 0;
        else
          _customGraphicComboBox_SelectedIndexChanged(this, EventArgs.Empty);
      }

      else
      {
        int idx;
        _plData.LookupGraphicIndex(true, "", out idx);
        // Setting an unchanged KeyValue is skipped; the handler is called directly so the
        // definition is still rebuilt.
        if (SelIndex == idx)
          _graphicCode_ValueChanged(this, EventArgs.Empty);
        else
          _graphicCode.Properties.LookUpData.KeyValue = idx;
      }
    }

    private void SelectXm8Graphic(string graphic)
    {
      int idx;
      _plData.LookupGraphicIndex(false, graphic, out idx);
      if (SelIndex == idx)
        _graphicCode_ValueChanged(this, EventArgs.Empty);
      else
        _graphicCode.Properties.LookUpData.KeyValue = idx;
    }

    /// <summary>
    /// Searches every row including row 0, so text equal to the relabelled default also matches;
    /// returns false so the caller can fall back.
    /// </summary>
    private bool SelectCustomGraphic(string graphic)
    {
      for (int containedIndex = 0; containedIndex < _customGraphicChoicesList.Length; containedIndex++)
      {
        if (_customGraphicChoicesList[containedIndex, 0] == graphic)
        {
          _customGraphicComboBox.SelectedKey = graphic;
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Ixrerio-sourced names are read as raw image bytes through GetCustomGraphic; other names come
    /// from GetGraphic via XImage. Any failure leaves the box empty instead of throwing.
    /// </summary>
    private void UpdateGraphic()
    {
      DisposeImage();

      if (_definitionGraphic.GraphicSource == GraphicSource.Ixrerio)
      {
        try
        {
          byte[] graphicBytes = _plData.GetCustomGraphic(_definitionGraphic.GraphicName);
          using (MemoryStream sr = new MemoryStream(graphicBytes))
          {
            // Image.FromStream needs its stream kept open for the image's lifetime, so a copy that
            // does not depend on the stream is shown instead.
            using (Image streamImage = Image.FromStream(sr))
              _graphicPictureBox.Image = new Bitmap(streamImage);
          }
        }
        catch (Exception)
        {
          DisposeImage();
        }
      }

      else
      {
        try
        {
          _graphicPictureBox.Image =
            (XImage.GetImageFromByteArray((byte[]) _plData.GetGraphic(_definitionGraphic.GraphicName)));
        }
        catch (Exception)
        {
          DisposeImage();
        }
      }
    }

    /// <summary>
    /// Starts at row 1 so the default row never counts as a custom name.
    /// </summary>
    private bool IsCustomGraphic(string graphic)
    {
      for (int containedIndex = 1; containedIndex < _customGraphicChoicesList.Length; containedIndex++)
      {
        if (_customGraphicChoicesList[containedIndex, 0] == graphic)
          return true;
      }

      return false;
    }

    /// <summary>
    /// Disposes the shown image before dropping it, and refreshes so the empty box is drawn at
    /// once.
    /// </summary>
    private void DisposeImage()
    {
      if (_graphicPictureBox.Image != null)
      {
        _graphicPictureBox.Image.Dispose();
        _graphicPictureBox.Image = null;
        Refresh();
      }
    }

    private void SignalDefinitionGraphicChangedEvent(DefinitionGraphicChangedEventArgs args)
    {
      if (DefinitionGraphicChanged != null)
        DefinitionGraphicChanged(this, args);
    }

    /// <summary>
    /// The dialog gets its own clone, so the box's image is independent of the dialog's lifetime.
    /// </summary>
    private void ShowGraphic()
    {
      if (_graphicPictureBox.Image != null)
      {
        using (GraphicForm g = new GraphicForm())
        {
          g.Initialize(Xm8State);
          g.Image = (Image) _graphicPictureBox.Image.Clone();
          g.Text = _definitionGraphic.GraphicName;
          g.ShowDialog(ParentForm);
        }
      }
    }

    /// <summary>
    /// Row 0 builds a default definition whose source is Custom when the default is among the
    /// custom names and Ixrerio otherwise; any other row builds a non-default Ixrerio definition
    /// named by that row.
    /// </summary>
    private void _customGraphicComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      int index = _customGraphicComboBox.SelectedIndex;
      string graphicName = (string) _customGraphicComboBox.SelectedItem;

      if (string.IsNullOrEmpty(graphicName)) return;
      if (index == 0)
      {
        GraphicSource gs = IsCustomGraphic(_defaultGraphic) ? GraphicSource.Custom : GraphicSource.Ixrerio;
        _definitionGraphic = new DefinitionGraphic(_defaultGraphic, gs, true);
      }
      else
        _definitionGraphic = new DefinitionGraphic(graphicName, GraphicSource.Ixrerio, false);

      SignalDefinitionGraphicChangedEvent(new DefinitionGraphicChangedEventArgs(_definitionGraphic));

      UpdateGraphic();
    }

    /// <summary>
    /// Opens the viewer on the document's images. When it reports changes with a nonzero Count, or
    /// Count is -1 with a combo selection, edits are applied, the list is rebuilt and the first
    /// custom name (or row 0) is selected. Otherwise the picture is cleared, and only when Count is
    /// 0 are edits applied and the current definition re-announced.
    /// </summary>
    private void _customGraphicComboBox_SmartListClick(object sender)
    {
      CustomGraphicViewer IGVF = new CustomGraphicViewer();
      IGVF.Initialize(Xm8State, GetIconImagesFromDoc(), false);

      IGVF.ShowDialog(this);

      if ((IGVF.ChangedImages!=null && IGVF.Count!=0) || (IGVF.Count == -1 && _customGraphicComboBox.SelectedItem != null))
      {
        if (IGVF.ChangedImages != null)
          UpdateImageDoc(IGVF.ChangedImages);
        PopulateCustomGraphicChoicesList();
        // Rebuilding the list reset row 0 to the bare PLConst.Def, so the default name is put back
        // before the combo is rebound.
        SetDefaultText(_defaultGraphic);
        _customGraphicComboBox.Data = _customGraphicChoicesList;
        if (_customGraphicChoicesList.Length > 1)
          _customGraphicComboBox.SelectedIndex = 1;
        else if (_customGraphicChoicesList.Length == 1)
          _customGraphicComboBox.SelectedIndex = 0;
        else
          _graphicPictureBox.Image = null;
      }

      else
      {
        _graphicPictureBox.Image = null;
        //set to default
        if (IGVF.Count == 0)
        {
          if(IGVF.ChangedImages!=null)
            UpdateImageDoc(IGVF.ChangedImages);
          PopulateCustomGraphicChoicesList();
          SignalDefinitionGraphicChangedEvent(new DefinitionGraphicChangedEventArgs(_definitionGraphic));
          UpdateGraphic();
        }
      }
    }

    /// <summary>
    /// Clears the lookup editor's ReadOnly property each time its dropdown closes.
    /// </summary>
    private void _graphicCode_CloseUp(object sender, DevExpress.XtraEditors.Controls.CloseUpEventArgs e)
    {
      _graphicCode.Properties.ReadOnly = false;
    }

    /// <summary>
    /// A default entry uses _defaultGraphic, a resolved entry its own name, and an unresolved one
    /// falls back to _noGraphicDefinitionGraphic. The source is Custom only when the name is in
    /// rows 1 and up of the custom list.
    /// </summary>
    private void _graphicCode_ValueChanged(object sender, EventArgs e)
    {
      if (SelIndex == -1)
        return;

      String graphic;
      bool isDefault;
      bool results = _plData.LookupGraphicValues(SelIndex, out isDefault, out graphic);

      if (isDefault)
        _definitionGraphic = new DefinitionGraphic(_defaultGraphic,
                                                 IsCustomGraphic(_defaultGraphic) ? GraphicSource.Custom : GraphicSource.Ixrerio,
                                                 true);
      else
        _definitionGraphic = results ? new DefinitionGraphic(graphic, IsCustomGraphic(graphic) ? GraphicSource.Custom : GraphicSource.Ixrerio, false) : _noGraphicDefinitionGraphic;

      SignalDefinitionGraphicChangedEvent(new DefinitionGraphicChangedEventArgs(_definitionGraphic));

      UpdateGraphic();
    }

    private void _graphic_Click(object sender, EventArgs e)
    {
      ShowGraphic();
    }

    private void _enlargeLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      ShowGraphic();
    }

    /// <summary>
    /// The picture box and its image are disposed whether or not disposing is true; components only
    /// on the disposing path.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (_graphicPictureBox != null)
      {
        if (_graphicPictureBox.Image != null)
          _graphicPictureBox.Image.Dispose();
        _graphicPictureBox.Dispose();
      }

      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The lookup and the custom combo share location (3,16) and ChangeMode shows one at a time.
    /// The lookup displays DGraphic.GraphicCode and keys on Idx.
    /// </summary>
    private void InitializeComponent()
    {
      DevExpress.XtraEditors.Controls.EditorButton editorButton = new DevExpress.XtraEditors.Controls.EditorButton();
      DevExpress.XtraEditors.Controls.LookUpColumnInfo lookUpColumnInfo = new DevExpress.XtraEditors.Controls.LookUpColumnInfo();
      _graphicPictureBox = new System.Windows.Forms.PictureBox();
      _graphicLbl = new System.Windows.Forms.Label();
      _enlargeLbl = new System.Windows.Forms.LinkLabel();
      _graphicCode = new DevExpress.XtraEditors.LookUpEdit();
      _customGraphicComboBox = new SmartComboBox();
      ((ISupportInitialize) _graphicPictureBox).BeginInit();
      ((ISupportInitialize) _graphicCode).BeginInit();
      SuspendLayout();
      // 
      // _graphicPictureBox
      // 
      _graphicPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      _graphicPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      _graphicPictureBox.Location = new Point(1, 42);
      _graphicPictureBox.Name = "_graphicPictureBox";
      _graphicPictureBox.Size = new Size(192, 144);
      _graphicPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
      _graphicPictureBox.TabIndex = 2;
      _graphicPictureBox.TabStop = false;
      _graphicPictureBox.Click += new EventHandler(_graphic_Click);
      // 
      // _graphicLbl
      // 
      _graphicLbl.FlatStyle = FlatStyle.System;
      _graphicLbl.Location = new Point(2, 1);
      _graphicLbl.Name = "_graphicLbl";
      _graphicLbl.Size = new Size(189, 15);
      _graphicLbl.TabIndex = 0;
      _graphicLbl.Text = "Graphic:";
      // 
      // _enlargeLbl
      // 
      _enlargeLbl.Dock = DockStyle.Bottom;
      _enlargeLbl.FlatStyle = FlatStyle.System;
      _enlargeLbl.Location = new Point(0, 188);
      _enlargeLbl.Name = "_enlargeLbl";
      _enlargeLbl.Size = new Size(194, 16);
      _enlargeLbl.TabIndex = 3;
      _enlargeLbl.TabStop = true;
      _enlargeLbl.Text = "Click To Enlarge";
      _enlargeLbl.TextAlign = ContentAlignment.TopCenter;
      _enlargeLbl.LinkClicked += new LinkLabelLinkClickedEventHandler(_enlargeLbl_LinkClicked);
      // 
      // _graphicCode
      // 
      _graphicCode.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _graphicCode.Enabled = true;
      _graphicCode.Location = new Point(3, 16);
      _graphicCode.Name = "_graphicCode";
      _graphicCode.Properties.BorderSides = DevExpress.XtraEditors.Controls.BorderSide.All;
      _graphicCode.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      editorButton.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      editorButton.Caption = "";
      editorButton.Image = null;
      editorButton.Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph;
      _graphicCode.Properties.Buttons.Add(editorButton);
      _graphicCode.Properties.ButtonsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Style3D;
      _graphicCode.Properties.CharacterCasing = CharacterCasing.Normal;
      _graphicCode.Properties.CloseUpKey = Keys.F4;
      _graphicCode.Properties.ContextMenuStrip = null;
      _graphicCode.Properties.LookUpData.DisplayField = "GraphicCode";
      _graphicCode.Properties.LookUpData.KeyField = "Idx";
      lookUpColumnInfo.Alignment = StringAlignment.Near;
      lookUpColumnInfo.Caption = "Code";
      lookUpColumnInfo.FieldName = "GraphicCode";
      lookUpColumnInfo.FormatString = "";
      lookUpColumnInfo.FormatType = DevExpress.XtraEditors.Controls.LookUpFormatType.None;
      lookUpColumnInfo.Visible = true;
      lookUpColumnInfo.Width = 170;
      _graphicCode.Properties.LookUpData.ListFields.Add(lookUpColumnInfo);
      _graphicCode.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
      _graphicCode.Properties.NullString = "";
      _graphicCode.Properties.PopupBorderStyle = DevExpress.XtraEditors.Controls.PopupBorderStyles.Default;
      _graphicCode.Properties.PopupControlsBorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
      _graphicCode.Properties.PopupWidth = 188;
      _graphicCode.Properties.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
      _graphicCode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      _graphicCode.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Disabled;
      _graphicCode.Size = new Size(188, 21);
      _graphicCode.TabIndex = 1;
      _graphicCode.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(_graphicCode_CloseUp);
      _graphicCode.ValueChanged += new EventHandler(_graphicCode_ValueChanged);
      // 
      // _customGraphicComboBox
      // 
      _customGraphicComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      _customGraphicComboBox.ColumnWidths = new int[] { 20 };
      _customGraphicComboBox.DisplaySpaceKey = true;
      _customGraphicComboBox.DropDownWidth = 108;
      _customGraphicComboBox.DroppedDown = false;
      _customGraphicComboBox.Location = new Point(3, 16);
      _customGraphicComboBox.Name = "_customGraphicComboBox";
      _customGraphicComboBox.ReadOnly = false;
      _customGraphicComboBox.SelectedIndex = -1;
      _customGraphicComboBox.SelectedItem = null;
      _customGraphicComboBox.SelectedKey = null;
      _customGraphicComboBox.SelectedText = "";
      _customGraphicComboBox.SelectedValue = null;
      _customGraphicComboBox.Size = new Size(188, 24);
      _customGraphicComboBox.TabIndex = 4;
      _customGraphicComboBox.Visible = false;
      _customGraphicComboBox.SmartListClick += new SmartComboBox.SmartListClickEvent(_customGraphicComboBox_SmartListClick);
      _customGraphicComboBox.SelectedIndexChanged += new EventHandler(_customGraphicComboBox_SelectedIndexChanged);
      // 
      // GraphicBox
      // 
      Controls.Add(_customGraphicComboBox);
      Controls.Add(_graphicCode);
      Controls.Add(_enlargeLbl);
      Controls.Add(_graphicLbl);
      Controls.Add(_graphicPictureBox);
      Name = "GraphicBox";
      Size = new Size(194, 204);
      ((ISupportInitialize) _graphicPictureBox).EndInit();
      ((ISupportInitialize) _graphicCode).EndInit();
      ResumeLayout(false);
    }
  }

  /// <summary>
  /// Carries the definition the box switched to; it is set once in the constructor.
  /// </summary>
  public class DefinitionGraphicChangedEventArgs
  {
    public DefinitionGraphicChangedEventArgs(DefinitionGraphic definitionGraphic)
    {
      DefinitionGraphic = definitionGraphic;
    }

    public DefinitionGraphic DefinitionGraphic { get; private set; }
  }
}
