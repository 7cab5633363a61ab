/*
 * A user control that shows one of two docked panels, template documents or attached documents,
 * chosen from a tool strip with two text buttons. It also offers static helpers that pick files
 * and vet them for attaching. Initialize must run first: it creates both panels, stacks them in
 * the same fill-docked panel and selects the template button. CheckItem tracks which button is
 * current, and SelectToolStripItem swaps which panel is visible and re-points the parent form's
 * CancelButton. A close request from either panel closes the parent form, and refresh notices from
 * the template panel are passed on through RefreshXactnet.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using Core.Sys;
using Core.UI;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;
using Core.Interface.ITables;

namespace Ixrerio.UI.Print
{
  /// <summary>
  /// Pairs a short display text with a fuller data string; ToString returns only the display text,
  /// so a list box shows the short form.
  /// </summary>
  internal class ListBoxItem
  {
    private readonly bool _isSDCP;

    public ListBoxItem(string display)
      : this(display, display)
    {}

    private readonly string _dispStr = "";
    private readonly string _fullStr = "";

    public ListBoxItem(string display, string full)
    {
      _dispStr = display;
      _fullStr = full;
    }

    /// <summary>
    /// Only this constructor sets the flag; the other two leave it false.
    /// </summary>
    public ListBoxItem(string display, string full, bool isSDCP)
    {
      _dispStr = display;
      _fullStr = full;
      _isSDCP = isSDCP;
    }

    public string DisplayStr
    {
      get { return _dispStr; }
    }

    public string FullDataStr
    {
      get { return _fullStr; }
    }

    public bool IsSDCP
    {
      get { return _isSDCP; }
    }

    public override string ToString()
    {
      return _dispStr;
    }
  }
  public class CustomDoc : Xm8UserControl
  {
    private AttachedDocs _attachedDocs;
    private System.Windows.Forms.Panel _panel;
    private ToolStrip _toolStrip;
    private ToolStripButton _tsbAttachedDocs;
    private ToolStripSeparator _tss;
    private ToolStripButton _tsbTemplateDocs;
    private ToolStripSeparator _tssEnd;

    private ToolStripButton _currentItem;
    /// <summary>
    /// Raised by RefreshXN whenever TemplateDocs raises its own RefreshXactnet.
    /// </summary>
    internal EventHandler RefreshXactnet;
    
    public CustomDoc()  
    {
      InitializeComponent();

      ToolStripTextBoxDisposeHelper.CreateToolStripDisposeHelpers(_toolStrip);
      LanguageReplacer.Replace(this);
    }

    /// <summary>
    /// Both child panels fill the same host panel, so visibility alone decides which one shows.
    /// Because no button is current yet, the final selection always succeeds and hides the
    /// attached-docs panel.
    /// </summary>
    public void Initialize(PrintForm printForm, IReportTemplate templateTbl, [NotNull]EstData estData)
    {
      base.Initialize(estData.Xm8State);
      TemplateDocs = new TemplateDocs();
      TemplateDocs.Initialize(printForm, estData);
      TemplateDocs.OnCloseBtnClicked += _templateDocs_OnCloseBtnClicked;
      TemplateDocs.RefreshXactnet += RefreshXN;
      TemplateDocs.Dock = DockStyle.Fill;
      _panel.Controls.Add(TemplateDocs);

      _attachedDocs = new AttachedDocs();
      _attachedDocs.Initialize(templateTbl, estData);
      _attachedDocs.OnCloseBtnClicked += _attachedDocs_OnCloseBtnClicked;
      _attachedDocs.Dock = DockStyle.Fill;
      _panel.Controls.Add(_attachedDocs);

      SelectToolStripItem(_tsbTemplateDocs);
    }

    private void InitializeComponent()
    {
      this._panel = new System.Windows.Forms.Panel();
      this._toolStrip = new System.Windows.Forms.ToolStrip();
      this._tsbAttachedDocs = new System.Windows.Forms.ToolStripButton();
      this._tss = new System.Windows.Forms.ToolStripSeparator();
      this._tsbTemplateDocs = new System.Windows.Forms.ToolStripButton();
      this._tssEnd = new System.Windows.Forms.ToolStripSeparator();
      this._toolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // _panel
      // 
      this._panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this._panel.Location = new System.Drawing.Point(8, 33);
      this._panel.Name = "_panel";
      this._panel.Size = new System.Drawing.Size(492, 359);
      this._panel.TabIndex = 2;
      // 
      // _toolStrip
      // 
      this._toolStrip.BackColor = System.Drawing.SystemColors.Control;
      this._toolStrip.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this._toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._tsbTemplateDocs,
            this._tss,
            this._tsbAttachedDocs,
            this._tssEnd});
      this._toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this._toolStrip.Location = new System.Drawing.Point(0, 0);
      this._toolStrip.Name = "_toolStrip";
      this._toolStrip.ShowItemToolTips = false;
      this._toolStrip.Size = new System.Drawing.Size(508, 25);
      this._toolStrip.TabIndex = 1;
      this._toolStrip.TabStop = true;
      this._toolStrip.Paint += new System.Windows.Forms.PaintEventHandler(this._toolStrip_Paint);
      this._toolStrip.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this._toolStrip_ItemClicked);
      // 
      // _tsbAttachedDocs
      // 
      this._tsbAttachedDocs.AutoToolTip = false;
      this._tsbAttachedDocs.BackColor = System.Drawing.SystemColors.Control;
      this._tsbAttachedDocs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tsbAttachedDocs.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._tsbAttachedDocs.Name = "_tsbAttachedDocs";
      this._tsbAttachedDocs.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this._tsbAttachedDocs.Size = new System.Drawing.Size(90, 22);
      this._tsbAttachedDocs.Text = "Attached Docs";
      // 
      // _tss
      // 
      this._tss.BackColor = System.Drawing.SystemColors.Control;
      this._tss.Name = "_tss";
      this._tss.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this._tss.Size = new System.Drawing.Size(6, 25);
      // 
      // _tsbTemplateDocs
      // 
      this._tsbTemplateDocs.AutoToolTip = false;
      this._tsbTemplateDocs.BackColor = System.Drawing.SystemColors.Control;
      this._tsbTemplateDocs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this._tsbTemplateDocs.ImageTransparentColor = System.Drawing.Color.Magenta;
      this._tsbTemplateDocs.Name = "_tsbTemplateDocs";
      this._tsbTemplateDocs.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this._tsbTemplateDocs.Size = new System.Drawing.Size(95, 22);
      this._tsbTemplateDocs.Text = "Template Docs";
      // 
      // _tssEnd
      // 
      this._tssEnd.BackColor = System.Drawing.SystemColors.Control;
      this._tssEnd.Name = "_tssEnd";
      this._tssEnd.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this._tssEnd.Size = new System.Drawing.Size(6, 25);
      // 
      // CustomDoc
      // 
      this.Controls.Add(this._panel);
      this.Controls.Add(this._toolStrip);
      this.Name = "CustomDoc";
      this.Size = new System.Drawing.Size(508, 400);
      this._toolStrip.ResumeLayout(false);
      this._toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Any state other than the attached-docs button being current, including no current button,
    /// yields the template panel's button.
    /// </summary>
    internal Button CancelButton
    {
      get
      {
        if (_currentItem != _tsbAttachedDocs)
          return TemplateDocs.CancelButton;
        return _attachedDocs.CancelButton;
      }
    }

    public TemplateDocs TemplateDocs { get; private set; }

    /// <summary>
    /// Does nothing when CheckItem reports the button is already current, so clicking the active
    /// button again does not refocus or reassign anything.
    /// </summary>
    private void SelectToolStripItem(ToolStripButton item)
    {
      if (CheckItem(item))
      {
        if (item == _tsbAttachedDocs)
        {
          TemplateDocs.Visible = false;
          _attachedDocs.Visible = true;
          _attachedDocs.Focus();
        }
        else if (item == _tsbTemplateDocs)
        {
          _attachedDocs.Visible = false;
          TemplateDocs.Visible = true;
          TemplateDocs.Focus();
        }

        SetParentCancelButton();
      }
    }

    /// <summary>
    /// Returns false only when the button is already current. Otherwise it unmarks the previous
    /// button (regular font), marks the new one (bold) and returns true. Passing null clears the
    /// current button and still returns true.
    /// </summary>
    public bool CheckItem(ToolStripButton item)
    {
      if (_currentItem != null)
      {
        if (_currentItem == item)
          return false;

        _currentItem.Checked = false;
        _currentItem.Font = new Font("Arial", 9, FontStyle.Regular);
      }

      _currentItem = item;
      if (item != null)
      {
        _currentItem.Checked = true;
        _currentItem.Font=new Font("Arial",9,FontStyle.Bold);
      }

      return true;
    }

    /// <summary>
    /// Assigning the form's CancelButton lets Esc press the cancel button of whichever panel is
    /// visible.
    /// </summary>
    private void SetParentCancelButton()
    {
      var f = ParentForm;
      if (f != null)
        f.CancelButton = CancelButton;
    }

    private void CloseParentForm()
    {
      if (ParentForm != null)
        ParentForm.Close();
    }

    public void RefreshAttachedDocs()
    {
      if (_attachedDocs != null)
        _attachedDocs.RefreshDocs();
    }

    /// <summary>
    /// Returns null if the dialog is cancelled or if any chosen file fails a check. The loop body
    /// always returns, so it runs at most once. For example, choosing a.pdf and b.exe shows a
    /// warning for b.exe and discards the whole selection.
    /// </summary>
    internal static string[] SelectFile(IWin32Window owner, bool useMultiSelect)
    {
      using (var dlg = new OpenFileDialog())
      {
        dlg.CheckFileExists = true;
        dlg.CheckPathExists = true;
        dlg.Filter = RS.PRINT_UI_CD_ALL_FILE_FILTER;
        dlg.Multiselect = useMultiSelect;
        while (WrappedFileDialog.ShowModal(owner, dlg, false) == DialogResult.OK)
        {
          var result = dlg.FileNames;
          if (result == null)
            return null;

          // 첨부할 수 없는 파일이 있거나, 0 바이트 파일이 있는지 확인하고 처리.
          foreach (string filename in result)
          {
            if (!AcceptExtension(filename, true))
              return null;

            if (!CheckZeroFileSize(filename, true))
              return null;
          }

          return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Compares the extension in lower case, so ".PDF" is accepted. A name with no extension
    /// matches no case and is rejected.
    /// </summary>
    internal static bool AcceptExtension(string filename, bool showMsg)
    {
      string ext = Path.GetExtension(filename);
      switch (ext.ToLower()) {
      case ".txt":
      case ".xls":
      case ".xlsx":
      case ".xlsm":
      case ".xlsb":
      case ".xlt":
      case ".xltx":
      case ".xltm":
      case ".doc":
      case ".docm":
      case ".docx":
      case ".dot":
      case ".dotx":
      case ".dotm":
      case ".pdf":
      case ".jpg":
      case ".jpeg":
      case ".gif":
      case ".tif":
      case ".tiff":
      case ".bmp":
      case ".zip":
      case ".mht":
      case ".msg":
      case ".wav":
      case ".mp3":
      case ".wma":
      case ".rtf":
      case ".png":
        return true;

      default:
        break;
      }

      if (showMsg)
        MessageBoxOld.WarningNoParent(RS.PRINT_UI_CD_UNSUPPORTED(filename));

      return false;
    }

    /// <summary>
    /// Returns false only when the file exists, is empty and showMsg is true. A missing file, or an
    /// empty file with showMsg false, returns true.
    /// </summary>
    internal static bool CheckZeroFileSize(string filename, bool showMsg)
    {
      if (File.Exists(filename))
      {
        var fileInfo = new FileInfo(filename);
        if (fileInfo.Length == 0)
        {
          if (showMsg)
          {
            MessageBoxOld.WarningNoParent(RS.PRINT_UI_CD_ZERO_FILE_SIZE_ERR(filename));
            return false;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Either panel's close button closes the hosting form if the control has one.
    /// </summary>
    private void _attachedDocs_OnCloseBtnClicked(object sender, EventArgs e)
    {
      CloseParentForm();
    }

    private void _templateDocs_OnCloseBtnClicked(object sender, EventArgs e)
    {
      CloseParentForm();
    }

    private void _toolStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      ToolStripButton item = e.ClickedItem as ToolStripButton;
      if (item != null)
        SelectToolStripItem(item);
    }

    /// <summary>
    /// Paints a vertical gradient from the button-highlight colour to the menu-bar colour behind
    /// the tool strip's buttons.
    /// </summary>
    private void _toolStrip_Paint(object sender, PaintEventArgs e)
    {

      LinearGradientBrush br = new LinearGradientBrush(_toolStrip.DisplayRectangle, Color.FromKnownColor(KnownColor.ButtonHighlight),
                                                       Color.FromKnownColor(KnownColor.MenuBar), LinearGradientMode.Vertical);
      Graphics dc = e.Graphics;
      dc.FillRectangle(br, DisplayRectangle);
    }

    /// <summary>
    /// Copies the handler to a local first, so a subscriber leaving between the null check and the
    /// call cannot cause a null invocation.
    /// </summary>
    private void RefreshXN(object sender, EventArgs e)
    {
      EventHandler h = RefreshXactnet;
      if (h != null)
        h(sender, e);
    }
  }
}
