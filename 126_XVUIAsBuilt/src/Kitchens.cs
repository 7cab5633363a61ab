/*
 * Manages a variable-length stack of kitchen editors on one page and mirrors the kitchens list in
 * the project document. Each KitchenItem in _kitchenControls is a reusable slot. A non-null Tag
 * marks a slot in use and holds that kitchen's document tag, and a null Tag marks it free and
 * hidden. Initialize must run before LoadData, which frees every slot and then refills slots from
 * the document or creates one empty kitchen. Adding or removing a kitchen changes the document
 * first, then claims or frees a slot, then recomputes the panel and control heights so the add
 * link stays just under the last visible kitchen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.UI;
using Core.Sys;
using XV;
using Ixrerio.Data.ProjDoc;

namespace XV.UI.AsBuilt
{
  public partial class Kitchens : UserControl, IErrorFocusControl
  {
    private XVDataAB _pXVData;
    private XVWriterAB _pXVWrit;

    /// <summary>
    /// Slots in creation order. The list only ever grows: a removed kitchen leaves a hidden entry
    /// with a null Tag, and a later add reuses that entry.
    /// </summary>
    private List<KitchenItem> _kitchenControls = new List<KitchenItem>();
    /// <summary>
    /// The item most recently placed by AddKitchenItem. Its Bottom sets the panel height whenever
    /// any item resizes.
    /// </summary>
    private Control _bottomKitchen;
    private bool _showErrorIcons;

    public Kitchens()
    {
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
      InitializeComponent();
      LanguageReplacer.Replace(this);
    }

    #region " Public "

    public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
    {
      _pXVData = xvData;
      _pXVWrit = xvWrit;
      // The designer template is never put in the slot list. It stays hidden and only supplies
      // Dock and Height to new slots.
      _kitchenControl.Tag = GetNextKitchenTag();
      _kitchenControl.Visible = false;
      this.WireUpEvents();
    }

    public PageErrorInfo ValidateData(int pageID)
    {
      PageErrorInfo pageError = null;

      // Free slots are skipped. The first error becomes the head of the result and later ones are
      // appended to it, so null means every kitchen passed.
      foreach (KitchenItem kc in _kitchenControls)
      {
        if (kc.Tag != null)
        {
          PageErrorInfo info = kc.ValidateData(pageID, this);
          if (info != null)
            pageError = AddErrorInfo(pageError, info);
        }
      }

      return pageError;
    }

    public bool HasData
    {
      get
      {
        foreach (KitchenItem kc in _kitchenControls)
        {
          if (kc.HasData)
            return true;
        }

        return false;
      }
    }

    public bool ShowErrorIcons
    {
      get { return _showErrorIcons; }
      set
      {
        _showErrorIcons = value;
        foreach (KitchenItem kc in _kitchenControls)
        {
          kc.ShowErrorIcons = value;
        }
      }
    }

    public void SetFocusTo(string kitchenID, int controlID, int subcontrolID)
    {
      foreach (KitchenItem kc in _kitchenControls)
      {
        // Tags are compared as strings. The first slot with a matching tag receives the focus
        // request, and an unknown ID does nothing.
        if ((string)kc.Tag == kitchenID)
        {
          kc.SetFocusTo(kitchenID, controlID, subcontrolID);
          return;
        }
      }
    }

    #endregion " Public "

    #region " Save / Load "

    public void LoadData()
    {
      XVDoc xvDoc = this._pXVData.NewXVDoc;
      XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
      KitchensDoc kitchensDoc = asBuiltDoc.KitchensDoc;

      int kitchenCount = kitchensDoc.GetCount();

      // Sizes are rebuilt before any slot is filled, because AddKitchenItem hands this same list
      // object to new items.
      this.LoadKitchenSizes();

      // All slots are freed first, so kitchen k lands in control k. Only the first kitchen hides
      // its remove link.
      // Hide Existing Kitchen Items
      int i;
      for (i = 0; i < this._kitchenControls.Count; i++)
      {
        KitchenItem kc = this._kitchenControls[i];
        kc.Visible = false;
        kc.Tag = null;
      }

      if (kitchenCount > 0)
      {
        // Existing Data
        int k;
        for (k = 0; k < kitchenCount; k++)
        {
          KitchenItemDoc kcDoc;
          if (kitchensDoc.GetNth(k, out kcDoc))
            AddKitchenItem(k, kcDoc.Tag, k != 0);
        }
      }

      else
      {
        // An empty document still gets one kitchen, and it is stored in the document so the slot's
        // tag has a backing entry.
        string tag = this.GetNextKitchenTag();
        KitchenItemDoc newKitchenDoc = new KitchenItemDoc();
        newKitchenDoc.Tag = tag;
        kitchensDoc.Add(newKitchenDoc);
        this.AddKitchenItem(0, tag, false);
      }


      if (this._pXVWrit.IsReadOnly)
        this.SetEnabled(false);
      else
        this.SetEnabled(true);
    }

    private List<string> _kitchenSizes = new List<string>();

    /// <summary>
    /// Builds four display strings from RoomSizeList text and entry 3 of the room size table. For
    /// example, text S with length 12 and width 10 gives "S - (12'x10')". The list is cleared and
    /// refilled in place, so the object given to existing items stays the same.
    /// </summary>
    private void LoadKitchenSizes()
    {
      XVData.XVRoomSizes sizes = XVData.xvRoomSizes[3];
      this._kitchenSizes.Clear();

      RoomSizeList rm = new RoomSizeList();

      for (int i = 0; i < 4; i++)
      {
        string size = rm[i].DisplayText;
        XVData.RoomSizeDef rmSize = (XVData.RoomSizeDef)sizes.size[i];

        this._kitchenSizes.Add((size + " - (" + rmSize.length + "'x" + rmSize.width + "')"));
      }
    }

    /// <summary>
    /// Read-only mode disables only the add link. The kitchen items themselves are not touched
    /// here.
    /// </summary>
    private void SetEnabled(bool enabled)
    {
      this._linkLabelAddKitchen.Enabled = enabled;
    }



    private void WireUpEvents()
    {
      this._linkLabelAddKitchen.LinkClicked += new LinkLabelLinkClickedEventHandler(this._linkLabelAddKitchen_LinkClicked);
    }

    public void SaveData(bool clearPicklists)
    {
      int kitchenItemCount = this._kitchenControls.Count;

      // When clearing picklists, if the slot count differs after an item's save, the count is
      // refreshed and i is stepped back, so the same index is visited again on the next pass.
      for (int i = 0; i < kitchenItemCount; i++)
      {
        KitchenItem item = this._kitchenControls[i];

        if (item.Tag != null)
          item.SaveData(clearPicklists);

        if (clearPicklists && kitchenItemCount != this._kitchenControls.Count)
        {
          kitchenItemCount = this._kitchenControls.Count;
          i--;
        }
      }
    }

    #endregion

    private void _linkLabelAddKitchen_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      XVDoc xvDoc = this._pXVData.NewXVDoc;
      XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
      KitchensDoc kitchensDoc = asBuiltDoc.KitchensDoc;

      // The first free slot, or the end of the list, receives the new kitchen.
      int kitchenIndex = this.GetFreeKitchenIndex();

      KitchenItemDoc newKitchenDoc = new KitchenItemDoc();
      // The tag is chosen before the slot is claimed, so it is the lowest number not used by any
      // live slot.
      String tag = this.GetNextKitchenTag();
      newKitchenDoc.Tag = tag;
      kitchensDoc.Add(newKitchenDoc);
      AddKitchenItem(kitchenIndex, tag, true);
    }

    /// <summary>
    /// Returns the first free slot, or Count when every slot is in use, which makes AddKitchenItem
    /// create a new one.
    /// </summary>
    private int GetFreeKitchenIndex()
    {
      for (int i = 0; i < this._kitchenControls.Count; i++)
      {
        if (this._kitchenControls[i].Tag == null)
          return i;
      }

      return this._kitchenControls.Count;
    }

    #region " AddChoice Helpers "

    private void AddKitchenItem(int kitchenIndex, string kitchenTag, bool removeLinkVisible)
    {
      KitchenItem newKitchenItem;
      bool bNewKitchenItem = false;

      // Any index at or past Count appends a new control at the end of the list, not at that
      // index.
      if (kitchenIndex >= this._kitchenControls.Count)
      {
        // New Kitchen Item Needed
        newKitchenItem = new KitchenItem();
        newKitchenItem.Initialize(_pXVData, _pXVWrit);
        newKitchenItem.RemoveLinkVisible = removeLinkVisible;
        newKitchenItem.Dock = this._kitchenControl.Dock;
        newKitchenItem.Height = this._kitchenControl.Height;
        newKitchenItem.ShowErrorIcons = this.ShowErrorIcons;
        newKitchenItem.KitchenSizes = this._kitchenSizes;
        this._panelKitchens.Controls.Add(newKitchenItem);
        this._kitchenControls.Add(newKitchenItem);
        bNewKitchenItem = true;
      }
      else
      {
        // Reuse Existing Kitchen Item
        newKitchenItem = this._kitchenControls[kitchenIndex];
        // A reused slot is cleared before its new tag is set and its data loaded, so no values
        // from the removed kitchen remain.
        newKitchenItem.ClearData();
        newKitchenItem.Visible = true;
      }

      // With Top docking the frontmost control is docked last, so bringing the item to front
      // places it below the others.
      newKitchenItem.BringToFront();
      newKitchenItem.Tag = kitchenTag;
      newKitchenItem.LoadData();

      // Update UI
      this._bottomKitchen = newKitchenItem;
      // The panel grows to the new item's bottom and the whole control to the add-link panel's
      // bottom, so the link follows the last kitchen.
      this._panelKitchens.Height = newKitchenItem.Bottom;
      this.Height = this._panelAddLink.Bottom;

      // Handlers are attached only to newly created items. Reused slots already have them, and
      // attaching again would make them run twice.
      if (bNewKitchenItem)
      {
        // Wire Up Events
        newKitchenItem.RemoveLinkClicked += new EventHandler(kc_RemoveLinkClicked);
        newKitchenItem.SizeChanged += new EventHandler(kc_SizeChanged);
      }


      this._pXVWrit.ScrollControl(this._linkLabelAddKitchen);

    }

    private void kc_RemoveLinkClicked(object sender, EventArgs e)
    {
      KitchenItem kc = (KitchenItem)sender;
      string kcTag = (string)kc.Tag;
      bool hasData = kc.HasData;

      XVDoc xvDoc = this._pXVData.NewXVDoc;
      XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
      KitchensDoc kitchensDoc = asBuiltDoc.KitchensDoc;

      // The document entry is removed by tag before the slot's Tag is cleared below.
      kitchensDoc.Remove(kcTag);

      // Remove KitchenItem from UI
      kc.Visible = false;
      kc.Tag = null;
      // The height is taken from the lowest slot still in use, and it becomes 0 when no slot is in
      // use.
      this._panelKitchens.Height = GetLastKitchenBottom();
      this.Height = this._panelAddLink.Bottom;

      // Removing a kitchen that holds no data does not mark the document as changed.
      if (hasData)
        this._pXVWrit.SetChanged();

      this._linkLabelAddKitchen.Focus();
    }

    private void kc_SizeChanged(object sender, EventArgs e)
    {
      // When any item resizes, both heights are re-derived from the last added item.
      this._panelKitchens.Height = this._bottomKitchen.Bottom;
      this.Height = this._panelAddLink.Bottom;
    }

    #endregion "AddChoice"

    /// <summary>
    /// Returns the smallest i below Count that no slot's Tag equals as a string, otherwise Count.
    /// Slot tags "0", free, "2" give "1", and tags "0", "1" give "2". Tags loaded from the document
    /// take part as well.
    /// </summary>
    private string GetNextKitchenTag()
    {
      for (int i = 0; i < this._kitchenControls.Count; i++)
      {
        bool bFound = false;
        foreach (KitchenItem kc in this._kitchenControls)
        {
          if (kc.Tag != null &&
            kc.Tag.ToString() == i.ToString())
          {
            bFound = true;
          }
        }

        if (!bFound)
          return i.ToString();
      }

      return this._kitchenControls.Count.ToString();
    }

    /// <summary>
    /// Merges section into info. A null section leaves info unchanged, a null info is replaced by
    /// section, and otherwise section is appended to info.
    /// </summary>
    private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
    {
      if (section != null)
      {
        if (info == null)
          info = section;
        else
          info.AddToList(section);
      }

      return info;
    }

    private int GetLastKitchenBottom()
    {
      int bottomPos = 0;

      foreach (Control c in this._kitchenControls)
      {
        if (c.Tag != null)
          bottomPos = Math.Max(bottomPos, c.Bottom);
      }

      return bottomPos;
    }


    /// <summary>
    /// Validates the page using page ID 0.
    /// </summary>
    public PageErrorInfo ValidatePage()
    {
      return this.ValidateData(0);
    }


  }
}
