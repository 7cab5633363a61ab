/*
 * Keeps one grouping tree window alive for the whole program and lets the host code show it again
 * and again. ShowGroupingTree builds the form once, keeps it in the static _tree field, gives it
 * the current host, calls UpdateTree, then shows and activates it. Closing the window only hides
 * it, so the same instance comes back next time. The Options menu switches TopMost and sets
 * Opacity by reading percentages from the menu item texts.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Data;
using Core.Data.Estimation;
using Core.Interface;
using Core.Sys;
using Core.UI;
using Core.MP;
using Sketch.Interface;

namespace Sketch.UI
{
  /// <summary>Form that lets the user open a dialog that shows the current document contents broken down by grouping</summary>
  public class GroupingTree : FormBase
  {
    private Sketch.Interface.IHost    _iHost;
    private NoFlickerTreeView         _grpTree;
    public static void ShowGroupingTree(Sketch.Interface.IHost iHost)
    {
      // The form is built only on the first call; later calls reuse the instance kept in _tree.
      if (_tree == null)
      {
        _tree = new GroupingTree();
        _tree.Initialize(iHost);
      }
      // The host is set on every call, so the host passed by the latest caller replaces the one
      // given when the form was built.
      _tree._iHost = iHost;
      _tree.UpdateTree();
      _tree.Show();
      _tree.Activate();
    }
    private Button _btnUpdate;
    private System.Windows.Forms.ImageList _images;
    private System.ComponentModel.IContainer components;

    private MainMenu mainMenu1;
    private MenuItem _miOptions;
    private MenuItem _miTop;
    private MenuItem _miOpacity;
    private MenuItem menuItem4;
    private MenuItem menuItem5;
    private MenuItem menuItem6;
    private MenuItem menuItem7;
    private MenuItem menuItem8;
    private MenuItem menuItem9;
    private MenuItem _miOptions0;
    private MenuItem _miOptions1;
    private MenuItem _miOptions2;
    private MenuItem _miOptions3;
    private Button _btnClose;

    public GroupingTree()
    {
      InitializeComponent();

      ReplaceLanguage("Sketch.UI.GroupingTree");
    }

    public void Initialize(Sketch.Interface.IHost iHost)
    {
      _iHost = iHost;
    }

    /// <summary> Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>Required method for Designer support - do not modify</summary>
    private void InitializeComponent()
    {
      this.components  = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupingTree));
      this._grpTree    = new NoFlickerTreeView();
      this._images     = new System.Windows.Forms.ImageList(this.components);
      this._btnUpdate  = new System.Windows.Forms.Button();
      this._btnClose   = new System.Windows.Forms.Button();
      this.mainMenu1   = new System.Windows.Forms.MainMenu();
      this._miOptions  = new System.Windows.Forms.MenuItem();
      this._miTop      = new System.Windows.Forms.MenuItem();
      this._miOpacity  = new System.Windows.Forms.MenuItem();
      this.menuItem4   = new System.Windows.Forms.MenuItem();
      this.menuItem5   = new System.Windows.Forms.MenuItem();
      this.menuItem6   = new System.Windows.Forms.MenuItem();
      this.menuItem7   = new System.Windows.Forms.MenuItem();
      this.menuItem8   = new System.Windows.Forms.MenuItem();
      this.menuItem9   = new System.Windows.Forms.MenuItem();
      this._miOptions0 = new System.Windows.Forms.MenuItem();
      this._miOptions1 = new System.Windows.Forms.MenuItem();
      this._miOptions2 = new System.Windows.Forms.MenuItem();
      this._miOptions3 = new System.Windows.Forms.MenuItem();
      this.SuspendLayout();
      // 
      // _grpTree
      // 
      this._grpTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
      this._grpTree.ImageList = this._images;
      this._grpTree.Location = new System.Drawing.Point(8, 8);
      this._grpTree.Name = "_grpTree";
      this._grpTree.Size = new System.Drawing.Size(300, 452);
      this._grpTree.TabIndex = 0;
      // 
      // _images
      // 
      this._images.ImageSize = new System.Drawing.Size(16, 16);
      this._images.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_images.ImageStream")));
      this._images.TransparentColor = System.Drawing.Color.Magenta;
      // 
      // _btnUpdate
      // 
      this._btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
      this._btnUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this._btnUpdate.Location = new System.Drawing.Point(8, 468);
      this._btnUpdate.Name = "_btnUpdate";
      this._btnUpdate.Size = new System.Drawing.Size(300, 23);
      this._btnUpdate.TabIndex = 1;
      this._btnUpdate.Text = "&Update";
      this._btnUpdate.Click += new System.EventHandler(this._btnUpdate_Click);
      // 
      // _btnClose
      // 
      this._btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._btnClose.Location = new System.Drawing.Point(116, 480);
      this._btnClose.Name = "_btnClose";
      this._btnClose.Size = new System.Drawing.Size(1, 1);
      this._btnClose.TabIndex = 2;
      this._btnClose.TabStop = false;
      this._btnClose.Click += new System.EventHandler(this._btnClose_Click);
      // 
      // mainMenu1
      // 
      this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._miOptions});
      // 
      // _miOptions
      // 
      this._miOptions.Index = 0;
      this._miOptions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this._miTop,
            this._miOpacity});
      this._miOptions.Text = "Options";
      this._miOptions.Popup += new System.EventHandler(this._miOptions_Popup);
      // 
      // _miTop
      // 
      this._miTop.Index = 0;
      this._miTop.Text = "Always On Top";
      this._miTop.Click += new System.EventHandler(this._miTop_Click);
      // 
      // _miOpacity
      // 
      this._miOpacity.Index = 1;
      this._miOpacity.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem4,
            this.menuItem5,
            this.menuItem6,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9,
            this._miOptions0,
            this._miOptions1,
            this._miOptions2,
            this._miOptions3});
      this._miOpacity.Text = "Opacity";
      this._miOpacity.Popup += new System.EventHandler(this._miOpacity_Popup);
      // 
      // menuItem4
      // 
      this.menuItem4.Index = 0;
      this.menuItem4.Text = "100%";
      this.menuItem4.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // menuItem5
      // 
      this.menuItem5.Index = 1;
      this.menuItem5.Text = "90%";
      this.menuItem5.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // menuItem6
      // 
      this.menuItem6.Index = 2;
      this.menuItem6.Text = "80%";
      this.menuItem6.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // menuItem7
      // 
      this.menuItem7.Index = 3;
      this.menuItem7.Text = "70%";
      this.menuItem7.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // menuItem8
      // 
      this.menuItem8.Index = 4;
      this.menuItem8.Text = "60%";
      this.menuItem8.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // menuItem9
      // 
      this.menuItem9.Index = 5;
      this.menuItem9.Text = "50%";
      this.menuItem9.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // _miOptions0
      // 
      this._miOptions0.Index = 6;
      this._miOptions0.Text = "40%";
      this._miOptions0.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // _miOptions1
      // 
      this._miOptions1.Index = 7;
      this._miOptions1.Text = "30%";
      this._miOptions1.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // _miOptions2
      // 
      this._miOptions2.Index = 8;
      this._miOptions2.Text = "20%";
      this._miOptions2.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // _miOptions3
      // 
      this._miOptions3.Index = 9;
      this._miOptions3.Text = "10%";
      this._miOptions3.Click += new System.EventHandler(this._opacityMenuItem_Click);
      // 
      // GroupingTree
      // 
      this.AcceptButton = this._btnUpdate;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this._btnClose;
      this.ClientSize = new System.Drawing.Size(316, 497);
      this.Controls.Add(this._btnUpdate);
      this.Controls.Add(this._grpTree);
      this.Controls.Add(this._btnClose);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Menu = this.mainMenu1;
      this.Name = "GroupingTree";
      this.Opacity = 0.5;
      this.ShowInTaskbar = true;
      this.Text = "Grouping Tree";
      this.TopMost = true;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.GroupingTree_Closing);
      this.ResumeLayout(false);

    }
		#endregion


    /// <summary>Update the grouping tree for the current document in case it changed</summary>

    //---------------------------------------------
    public void UpdateTree()
    {
    } // UpdateTree

    private static GroupingTree              _tree;                        // reference to the singleton

    /// <summary>
    /// _btnClose is a 1x1 button set as CancelButton, so pressing Escape clicks it and hides the
    /// window.
    /// </summary>
    private void _btnClose_Click(object sender, EventArgs e)
    {
      Hide();
    }

    private void _btnUpdate_Click(object sender, EventArgs e)
    {
      UpdateTree();
    }

    private void _miTop_Click(object sender, EventArgs e)
    {
      TopMost = !TopMost;
    }

    private void _miOptions_Popup(object sender, EventArgs e)
    {
      _miTop.Checked = TopMost;
    }

    private void _miOpacity_Popup(object sender, EventArgs e)
    {
      // Turns Opacity into a whole percent to match the item texts, e.g. 0.5 gives 50, so "50%"
      // with its "%" removed becomes "50" and is checked.
      int opacity = (int) (Opacity * 100);

      for (int i = 0; i < _miOpacity.MenuItems.Count; ++i)
      {
        MenuItem mi = _miOpacity.MenuItems[i];

        mi.Checked = mi.Text.Replace("%", "") == opacity.ToString();
      }
    }

    private void _opacityMenuItem_Click(object sender, EventArgs e)
    {
      MenuItem mi = (MenuItem) sender;

      int opacity;
      // "30%" becomes 30 and sets Opacity to 0.3; text that does not parse leaves Opacity as it
      // is.
      if (Int32.TryParse(mi.Text.Replace("%", ""), out opacity))
        Opacity = opacity/100.0;
    }

    private void GroupingTree_Closing(object sender, CancelEventArgs e)
    {
      if (sender == this)
      {
        // Cancelling and hiding keeps the form in _tree, so the next ShowGroupingTree shows this
        // same window.
        e.Cancel = true;
        Hide();
      }
    }

	} // GroupingTree
} // Namespace
