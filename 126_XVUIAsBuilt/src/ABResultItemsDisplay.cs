using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Core.Sys;
using Core.Data;
using Core.UI;
using XV.UI;
using Ixrerio.Data;
using Ixrerio.UI.Low;
using Ixrerio.UI.Writer;
using Ixrerio.Interface.ITables;

namespace XV.UI.AsBuilt
{
/// <summary>
/// Displays 5 entries per line.  First column is GroupName, 2nd is OrigItem
/// 3rd is orig item cost, 4th is ReplItem 5th is repl item cost
///
/// Usage:
/// Call Initialize to set the writer used to translate the display items
/// Call AddDisplayItems to add the items to display
/// </summary>
public class ABResultItemsDisplay : UserControl
{
    public const int CENTER_SPACING = 24;     // space between columns and panels (before Repl items)

    Boolean _delayRefresh = false;

    // track how wide each column should be based on it's content
    int _groupWidth;
    int _origItemWidth;
    int _origCostWidth;
    int _replItemWidth;
    int _replCostWidth;

    private Panel _panelGroupName;
    private Panel _panelOrigItem;
    private Panel _panelOrigCost;
    private Panel _panelReplItem;
    private Panel _panelReplCost;
    protected Label _labelOriginalItem;
    protected Label _labelOriginalCost;
    protected Label _labelReplacementItem;
    protected Label _labelReplacementCost;
    private Label _labelGroupNameSample;
    private System.ComponentModel.Container components;

    /// <summary>
    /// The declaration order gives each column's index into a line's array, and count gives the
    /// array length.
    /// </summary>
    enum DisplayColumn { ResultGroup = 0, OriginalItem, OriginalCost, 
        ReplacementItem, ReplacementCost, count };

    XVWriter _pXVWrit;      // used to translate values for display

    /// <summary>
    /// the results that can be displayed in this control
    /// </summary>
    List<ABResultItem> _orderedDisplayItems = new List<ABResultItem>();
    // cache of the labels created - to avoid future behaviour issues
    List<Label[]> _displayLines = new List<Label[]>(); 

    /// <summary>
    /// Called to set the XVWriter to use and get the various Translators to use
    /// </summary>
    public void Initialize(XVWriter xvWrit)
    {
        _pXVWrit = xvWrit;

        // compute a default minumum width(s) for display
        // changing the input variables makes the column width not rely on the 
        // largest value, but on the sample minimum widths set here
        _groupWidth = (int)this._labelGroupNameSample.Width;
        _origItemWidth = (int)this._labelOriginalItem.Width;
        _origCostWidth = (int)this._labelOriginalCost.Width;
        _replItemWidth = (int)this._labelReplacementItem.Width;
        _replCostWidth = (int)this._labelReplacementCost.Width;

    }

    public ABResultItemsDisplay()
    {
        // Double buffering with all painting done in WM_PAINT keeps the many row labels from
        // flickering when they are rewritten and resized together.
        this.SetStyle(ControlStyles.DoubleBuffer, true);
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        InitializeComponent();

        // This runs after InitializeComponent because it works on the header labels, which must
        // already exist.
        LanguageReplacer.Replace(this);
    }

    #region controls

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this._panelGroupName = new System.Windows.Forms.Panel();
        this._labelGroupNameSample = new System.Windows.Forms.Label();
        this._panelOrigItem = new System.Windows.Forms.Panel();
        this._labelOriginalItem = new System.Windows.Forms.Label();
        this._panelOrigCost = new System.Windows.Forms.Panel();
        this._labelOriginalCost = new System.Windows.Forms.Label();
        this._panelReplItem = new System.Windows.Forms.Panel();
        this._labelReplacementItem = new System.Windows.Forms.Label();
        this._panelReplCost = new System.Windows.Forms.Panel();
        this._labelReplacementCost = new System.Windows.Forms.Label();


        this._panelGroupName.SuspendLayout();
        this._panelOrigItem.SuspendLayout();
        this._panelOrigCost.SuspendLayout();
        this._panelReplItem.SuspendLayout();
        this._panelReplCost.SuspendLayout();
        this.SuspendLayout();
        // 
        // panelGroupName
        // 
        this._panelGroupName.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left);
        this._panelGroupName.Controls.Add(this._labelGroupNameSample);
        this._panelGroupName.Location = new System.Drawing.Point(0, 0);
        this._panelGroupName.Name = "_panelGroupName";
        this._panelGroupName.Size = new System.Drawing.Size(104, 256);
        this._panelGroupName.TabIndex = 0;
        // 
        // labelGroupNameSample
        // 
        this._labelGroupNameSample.Font = new System.Drawing.Font("Tahoma", 8.25F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Point,
            ((Byte)(0)));
        this._labelGroupNameSample.Location = new System.Drawing.Point(8, CENTER_SPACING);
        this._labelGroupNameSample.Name = "_labelGroupNameSample";
        this._labelGroupNameSample.Size = new System.Drawing.Size(88, 16);
        this._labelGroupNameSample.TabIndex = 0;
        this._labelGroupNameSample.Text = "Floor Covering";
        this._labelGroupNameSample.Visible = false;
        // 
        // panelOrigItem
        // 
        this._panelOrigItem.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left);
        this._panelOrigItem.Controls.Add(this._labelOriginalItem);
        this._panelOrigItem.Location = new System.Drawing.Point(104, 0);
        this._panelOrigItem.Name = "_panelOrigItem";
        this._panelOrigItem.Size = new System.Drawing.Size(184, 256);
        this._panelOrigItem.TabIndex = 1;
        // 
        // labelOriginalItem
        // 
        this._labelOriginalItem.BackColor = System.Drawing.Color.Transparent;
        this._labelOriginalItem.Font = new System.Drawing.Font("Tahoma", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((Byte)(0)));
        this._labelOriginalItem.Location = new System.Drawing.Point(0, 0);
        this._labelOriginalItem.Name = "_labelOriginalItem";
        this._labelOriginalItem.Size = new System.Drawing.Size(176, 16);
        this._labelOriginalItem.TabIndex = 119;
        this._labelOriginalItem.Text = "Original Item";
        // 
        // panelOrigCost
        // 
        this._panelOrigCost.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left);
        this._panelOrigCost.Controls.Add(this._labelOriginalCost);
        this._panelOrigCost.Location = new System.Drawing.Point(288, 0);
        this._panelOrigCost.Name = "_panelOrigCost";
        this._panelOrigCost.Size = new System.Drawing.Size(88, 256);
        this._panelOrigCost.TabIndex = 2;
        // 
        // labelOriginalCost
        // 
        this._labelOriginalCost.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this._labelOriginalCost.BackColor = System.Drawing.Color.Transparent;
        this._labelOriginalCost.Font = new System.Drawing.Font("Tahoma", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((Byte)(0)));
        this._labelOriginalCost.Location = new System.Drawing.Point(40, 0);
        this._labelOriginalCost.Name = "_labelOriginalCost";
        this._labelOriginalCost.Size = new System.Drawing.Size(40, 16);
        this._labelOriginalCost.TabIndex = 120;
        this._labelOriginalCost.Text = "Cost";
        this._labelOriginalCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // panelReplItem
        // 
        this._panelReplItem.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left);
        this._panelReplItem.Controls.Add(this._labelReplacementItem);
        this._panelReplItem.Location = new System.Drawing.Point(400, 0);
        this._panelReplItem.Name = "_panelReplItem";
        this._panelReplItem.Size = new System.Drawing.Size(184, 256);
        this._panelReplItem.TabIndex = 3;
        // 
        // labelReplacementItem
        // 
        this._labelReplacementItem.BackColor = System.Drawing.Color.Transparent;
        this._labelReplacementItem.Font = new System.Drawing.Font("Tahoma", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((Byte)(0)));
        this._labelReplacementItem.Location = new System.Drawing.Point(0, 0);
        this._labelReplacementItem.Name = "_labelReplacementItem";
        this._labelReplacementItem.Size = new System.Drawing.Size(176, 16);
        this._labelReplacementItem.TabIndex = 121;
        this._labelReplacementItem.Text = "Replacement Item";
        // 
        // panelReplCost
        // 
        this._panelReplCost.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left);
        this._panelReplCost.Controls.Add(this._labelReplacementCost);
        this._panelReplCost.Location = new System.Drawing.Point(584, 0);
        this._panelReplCost.Name = "_panelReplCost";
        this._panelReplCost.Size = new System.Drawing.Size(88, 256);
        this._panelReplCost.TabIndex = 4;
        // 
        // labelReplacementCost
        // 
        this._labelReplacementCost.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
        this._labelReplacementCost.BackColor = System.Drawing.Color.Transparent;
        this._labelReplacementCost.Font = new System.Drawing.Font("Tahoma", 8.25F,
            System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
            ((Byte)(0)));
        this._labelReplacementCost.Location = new System.Drawing.Point(40, 0);
        this._labelReplacementCost.Name = "_labelReplacementCost";
        this._labelReplacementCost.Size = new System.Drawing.Size(40, 16);
        this._labelReplacementCost.TabIndex = 122;
        this._labelReplacementCost.Text = "Cost";
        this._labelReplacementCost.TextAlign = System.Drawing.ContentAlignment.TopRight;
        // 
        // ABResultItemsDisplay
        // 
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this._panelReplItem);
        this.Controls.Add(this._panelOrigCost);
        this.Controls.Add(this._panelGroupName);
        this.Controls.Add(this._panelOrigItem);
        this.Controls.Add(this._panelReplCost);
        this.Name = "ABResultItemsDisplay";
        this.Size = new System.Drawing.Size(680, 256);
        this._panelGroupName.ResumeLayout(false);
        this._panelOrigItem.ResumeLayout(false);
        this._panelOrigCost.ResumeLayout(false);
        this._panelReplItem.ResumeLayout(false);
        this._panelReplCost.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    #endregion  // controls

    public int GroupColumnWidth
    {
        get
        {
            return this._groupWidth;
        }
    }
    public int OriginalItemWidth
    {
        get
        {
            return this._origItemWidth;
        }
    }
    public int OriginalCostWidth
    {
        get
        {
            return this._origCostWidth;
        }
    }
    public int ReplacementItemWidth
    {
        get
        {
            return this._replItemWidth;
        }
    }
    public int ReplacementCostWidth
    {
        get
        {
            return this._replCostWidth;
        }
    }

    /// <summary>
    /// called to signal that refresh will happen later
    /// if not set to true, the display will be refreshed after each Add...Display call
    /// </summary>
    public void BeginUpdate()
    {
        // While this flag is set, AddDisplayItems and Clear only change the stored items. Nothing
        // is drawn until EndUpdate.
        _delayRefresh = true;
    }

    /// <summary>
    /// called to refresh the display
    /// automatically calls SetDisplay, so Display does not automatically
    /// refresh, but needs to be refreshed after every BeginUpdate
    /// </summary>
    public void EndUpdate()
    {
        _delayRefresh = false;
        // EndUpdate always redraws, even if BeginUpdate was never called.
        SetDisplay();
    }

    /// <summary>
    /// called to store all the passed in items for display...
    /// does not remove any items from the display lines
    /// remove items using Clear
    /// </summary>
    public void AddDisplayItems(List<ABResultItem> itemsList)
    {
        // The items are appended after those already stored, so display order is the order of the
        // calls.
        foreach (ABResultItem item in itemsList)
        {
            _orderedDisplayItems.Add(item);
        }

        SetDisplay();
    }

    public void Clear()
    {
        // Only the stored items are emptied. The label lines stay cached and are hidden by
        // SetLineCount.
        _orderedDisplayItems.Clear();

        SetDisplay();
    }
    
    // *** INTERNALS ***
    // *****************

    /// <summary>
    /// translates the display items and puts up the display
    /// </summary>
    private void SetDisplay()
    {
        if ( _delayRefresh )
        {
            return;
        }

        List<string[]> displayLines = new List<string[]>();

        // the group name is shown only on the first line of each group
        string prevRsltGrp = "";

        // we add each line to display to the displayLines list
        foreach (ABResultItem dispItem in _orderedDisplayItems)
        {
            string newRsltGrp = "";
            // A group name is written only when it differs from the previous line's group. Items
            // must therefore arrive sorted by group; a group that appears again after another
            // group shows its name a second time.
            if (prevRsltGrp != dispItem.ResultGroup)
            {
                newRsltGrp = dispItem.ResultGroup;
                prevRsltGrp = newRsltGrp;
            }

            // Whenever there are items to show, _pXVWrit is dereferenced here, so Initialize must
            // have been called first.
            string resultOrig = _pXVWrit.Translator.IHEldaVioRealToDisp(dispItem.OriginalItem, 
                ((Ixrerio.UI.Writer.Writer)_pXVWrit).ProfileCode);
            string resultRepl = _pXVWrit.Translator.IHEldaVioRealToDisp(dispItem.ReplacementItem, 
               ((Ixrerio.UI.Writer.Writer)_pXVWrit).ProfileCode);

            // copy string into sized arrays
            displayLines.Add(new string[(int) DisplayColumn.count] { 
                    newRsltGrp, 
                    resultOrig, 
                    dispItem.OriginalCost,
                    resultRepl,
                    dispItem.ReplacementCost });
        }

        DisplayLines(displayLines);
    }

    private void DisplayLines(List<String[]> displayLines)
    {
        // The widths restart from the header and sample label widths on every redraw, so columns
        // can shrink back to those minimums when wider text is removed. Hidden lines keep their
        // old text but are not measured, because only the current displayLines are visited.
        _groupWidth = (int)this._labelGroupNameSample.Width;
        _origItemWidth = (int)this._labelOriginalItem.Width;
        _origCostWidth = (int)this._labelOriginalCost.Width;
        _replItemWidth = (int)this._labelReplacementItem.Width;
        _replCostWidth = (int)this._labelReplacementCost.Width;

        int displayIndex = 0;
        // add more display line sets, if needed
        //  display lines increase, but never decrease
        SetLineCount(displayLines.Count);

        // update the labels with the results values, compute label widths as we pass
        using (Graphics g = this._labelGroupNameSample.CreateGraphics())
        {
            foreach (string[] itemLine in displayLines)
            {
                Label[] dLine = _displayLines[displayIndex];
                dLine[(int)DisplayColumn.ResultGroup].Text = itemLine[(int)DisplayColumn.ResultGroup];
                // Each column takes the widest measured text plus 16 pixels of padding. For
                // example, text measured at 70.4 gives (int)70.4 + 16 = 86, and Math.Max with the
                // 88 pixel sample keeps 88. Every column is measured with the regular sample font,
                // not the bold header font.
                _groupWidth = Math.Max(_groupWidth, (int)(g.MeasureString(
                    itemLine[(int)DisplayColumn.ResultGroup], 
                    this._labelGroupNameSample.Font).Width) + 16);

                dLine[(int)DisplayColumn.OriginalItem].Text = itemLine[(int)DisplayColumn.OriginalItem];
                _origItemWidth = Math.Max(_origItemWidth, (int)(g.MeasureString(
                    itemLine[(int)DisplayColumn.OriginalItem], 
                    this._labelGroupNameSample.Font).Width) + 16);

                dLine[(int)DisplayColumn.OriginalCost].Text = itemLine[(int)DisplayColumn.OriginalCost];
                _origCostWidth = Math.Max(_origCostWidth, (int)(g.MeasureString(
                    itemLine[(int)DisplayColumn.OriginalCost], 
                    this._labelGroupNameSample.Font).Width) + 16);

                dLine[(int)DisplayColumn.ReplacementItem].Text = itemLine[(int)DisplayColumn.ReplacementItem];
                _replItemWidth = Math.Max(_replItemWidth, (int)(g.MeasureString(
                    itemLine[(int)DisplayColumn.ReplacementItem], 
                    this._labelGroupNameSample.Font).Width) + 16);

                dLine[(int)DisplayColumn.ReplacementCost].Text = itemLine[(int)DisplayColumn.ReplacementCost];
                _replCostWidth = Math.Max(_replCostWidth, (int)(g.MeasureString(
                    itemLine[(int)DisplayColumn.ReplacementCost], 
                    this._labelGroupNameSample.Font).Width) + 16);

                displayIndex += 1;
            }
        }

        // The panels are laid out left to right, each starting at the previous one's Right edge,
        // and the gap goes only before the replacement columns. With the default widths 88, 176
        // and 40, the replacement item panel starts at 88+176+40+24 = 328 and the replacement cost
        // panel at 328+176 = 504, making the control 504+40 = 544 wide.
        this._panelGroupName.Width = this._groupWidth;

        this._panelOrigItem.Left = this._panelGroupName.Right;
        this._panelOrigItem.Width = this._origItemWidth;

        this._panelOrigCost.Left = this._panelOrigItem.Right;
        this._panelOrigCost.Width = this._origCostWidth;

        this._panelReplItem.Left = this._panelOrigCost.Right + CENTER_SPACING;
        this._panelReplItem.Width = this._replItemWidth;

        this._panelReplCost.Left = this._panelReplItem.Right;
        this._panelReplCost.Width = this._replCostWidth;

        // resize the display control to fit the panels
        this.Width = this._panelReplCost.Right;
    }

    /// <summary>
    /// shows the needed display lines and hides the rest.
    /// display lines are never removed, 
    /// but sometimes may be hidden
    /// </summary>
    private void SetLineCount(int count)
    {
        // we may need additional lines
        for ( int i = _displayLines.Count; i < count; i++ )
        {
            // we dynamically add line labels as needed
            AddLabelLine();
        }

        // show the lines we need
        for (int i = 0; i < count; i++)
        {
            Label[] line = _displayLines[i];
            foreach (Label l in line)
            {
                l.Visible = true;
            }
        }

        // set all lines after count to hidden
        for (int i = count; i < _displayLines.Count; i++)
        {
            Label[] line = _displayLines[i];
            foreach (Label l in line)
            {
                l.Visible = false;
            }
        }

        // adjust our height so our backgound covers the display lines displayed
        int appropriateHeight = this._labelOriginalCost.Bottom; 
        // With no lines, the height stops at the header's bottom. Otherwise it reaches 4 pixels
        // past the last visible line, so the white background covers it.
        if (count > 0 && _displayLines.Count >= count)
        {
            Label[] lastLine = _displayLines[count-1];
            appropriateHeight = lastLine[(int)DisplayColumn.ResultGroup].Bottom+4;
        }
        this.Height = appropriateHeight;
    }

    /// <summary>
    /// called to add a Label to each of the Panels with identical sizing
    /// this is called to add enough display lines to accomodate the number of
    /// replacement choices found ie if 7 or 8 replacement choices are found, 
    /// this method will add them to the display lines...
    /// </summary>
    private void AddLabelLine()
    {
        // The first line sits just below the header label, and each later line is stacked directly
        // under the bottom of the previous one, with no gap.
        int top = this._labelOriginalItem.Bottom;
        
        Label[] lastLine = null; 
        if ( _displayLines.Count > 0)
        {
            lastLine = this._displayLines[_displayLines.Count-1];
        }

        if (lastLine != null)
        {
            // based on the last line if we have one
            top = lastLine[(int)DisplayColumn.ResultGroup].Bottom; 
        }
        
        Label[] disLine = new Label[(int)DisplayColumn.count];

       
        disLine[(int)DisplayColumn.ResultGroup] = AddLabelTo(this._panelGroupName, top, false);
        disLine[(int)DisplayColumn.OriginalItem] = AddLabelTo(this._panelOrigItem, top, false);
        disLine[(int)DisplayColumn.OriginalCost] = AddLabelTo(this._panelOrigCost, top, true);
        disLine[(int)DisplayColumn.ReplacementItem] = AddLabelTo(this._panelReplItem, top, false);
        disLine[(int)DisplayColumn.ReplacementCost] = AddLabelTo(this._panelReplCost, top, true);

        this._displayLines.Add(disLine);
    }

    /// <summary>
    /// The label's width starts at the panel's current width, and its height matches the header
    /// cost label. Cost columns are right-aligned to line up with their headers.
    /// </summary>
    private Label AddLabelTo(Panel p, int top, bool rightAlign)
    {
        Label l = new Label();
        l.Top = top;
        l.Height = this._labelOriginalCost.Height;
        l.Width = p.Width;
        // Anchoring to both left and right lets the label stretch with its panel when DisplayLines
        // changes the panel width.
        l.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) 
                    | AnchorStyles.Right));        
        l.Font = new System.Drawing.Font("Tahoma", 8.25F,
            System.Drawing.FontStyle.Regular,
            System.Drawing.GraphicsUnit.Point,
            ((Byte)(0)));
        // Turning off mnemonics makes an '&' in an item name show as text rather than as an
        // underline marker.
        l.UseMnemonic = false;
        if (rightAlign)
        {
            l.TextAlign = ContentAlignment.TopRight;
        }

        p.Controls.Add(l);
        return l;
    }
}

/// <summary>
/// A structure to hold the values of one display line
/// </summary>
public class ABResultItem
{
    #region ABResultItem Properties
    public string ResultGroup;
    public string OriginalItem;
    public string OriginalCost;
    public string ReplacementItem;
    public string ReplacementCost;
    #endregion  // ABResultItem Properties
}
}
