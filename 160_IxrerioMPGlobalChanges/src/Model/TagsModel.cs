/*
 * Prepares three tag panes for a global estimate change over a set of line IDs, and reports the
 * chosen operation and tags into a shared GlobalEstChangesReturn. The add pane lists instance data
 * tags fetched by an asynchronous call. The modify and remove panes list the tags of the selected
 * estimates, merged by name through DoRestrictedMerge. The constructor builds all panes unless
 * isAsyncInit is set; in that case InitAsync must be called, and it builds the modify and remove
 * panes only after the add pane exists. Selecting an operation raises change notices for all three
 * operation properties, and FillGlobalEstChangesReturn reads the pane that matches the selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.MP.Proj.Model.Preferences;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Core.Interface.ITables;
using Ixrerio.Data.ProjDoc;
using System.Collections.ObjectModel;

namespace Ixrerio.MP.GlobalChanges.Model
{
  public class TagsModel : IModel
  {
    private enum TagsOp
    {
      None,
      Add,
      Remove,
      Modify
    }

    internal Action<string> OnPropertyChange;

    private TagPaneModel _addTagPaneModel;
    private TagPaneModel _modifyTagPaneModel;
    private TagPaneModel _removeTagPaneModel;

    private readonly IXm8State _xm8State;
    private readonly EstData _estData;
    /// <summary>
    /// Line IDs of the estimates whose tags fill the modify and remove panes; IDs that do not
    /// resolve to an item are skipped.
    /// </summary>
    private readonly IDRefList _linIDs;
    private readonly GlobalEstChangesReturn _ret;

    /// <summary>
    /// Add is the starting operation, so FillGlobalEstChangesReturn reports AddTags when the user
    /// changes nothing.
    /// </summary>
    private TagsOp _tagsOP = TagsOp.Add;
    private bool _isVisible;

    public TagsModel(EstData estData, IDRefList linIDs, GlobalEstChangesReturn ret) :
      this(estData, linIDs, ret, false)
    { }

    /// <summary>
    /// With isAsyncInit true, all three pane properties stay null until InitAsync is called and its
    /// callback runs.
    /// </summary>
    public TagsModel(EstData estData, IDRefList linIDs, GlobalEstChangesReturn ret, bool isAsyncInit)
    {
      _estData = estData;
      _xm8State = _estData.Xm8State;

      _linIDs = linIDs;
      _ret = ret;

      if (!isAsyncInit)
      {
        Init();
      }
    }

    internal TagPaneModel AddTagPaneModel
    {
      get { return _addTagPaneModel; }
    }

    internal TagPaneModel ModifyTagPaneModel
    {
      get { return _modifyTagPaneModel; }
    }

    internal TagPaneModel RemoveTagPaneModel
    {
      get { return _removeTagPaneModel; }
    }

    internal bool IsVisible
    {
      get { return _isVisible; }
      set
      {
        _isVisible = value;
        OnChange("IsVisible");
      }
    }

    /// <summary>
    /// Setting false is ignored; setting true switches the operation and notifies all three
    /// properties so the other options refresh.
    /// </summary>
    internal bool IsAddTags
    {
      get { return _tagsOP.Equals(TagsOp.Add); }
      set
      {
        if (value)
        {
          _tagsOP = TagsOp.Add;
          OnTagsOpChange();
        }
      }
    }

    internal bool IsRemoveTags
    {
      get { return _tagsOP.Equals(TagsOp.Remove); }
      set
      {
        if (value)
        {
          _tagsOP = TagsOp.Remove;
          OnTagsOpChange();
        }
      }
    }

    internal bool IsModifyTags
    {
      get { return _tagsOP.Equals(TagsOp.Modify); }
      set
      {
        if (value)
        {
          _tagsOP = TagsOp.Modify;
          OnTagsOpChange();
        }
      }
    }

    private void OnTagsOpChange()
    {
      OnChange("IsAddTags");
      OnChange("IsRemoveTags");
      OnChange("IsModifyTags");
    }

    /// <summary>
    /// AddTagPaneModel is assigned in the instance data callback, which may run after Init returns,
    /// while the modify and remove panes are built right away.
    /// </summary>
    private void Init()
    {
      InitAddTags(false, null);
      InitModifyTags();
      InitRemoveTags();
    }

    /// <summary>
    /// The modify and remove panes are built inside the add callback, so onComplete runs only after
    /// all three panes exist.
    /// </summary>
    public void InitAsync(Action onComplete)
    {
      InitAddTags(false, () => {
        InitModifyTags();
        InitRemoveTags();

        if (onComplete != null)
        {
          onComplete();
        }
      });
    }

    /// <summary>
    /// Add Tags will contain the instance data tags
    /// </summary>
    private void InitAddTags(bool includeDate, Action onComplete)
    {
      //get the instance data tags first
      _xm8State.CoreTables.InstanceData.GetSelectionItemsAsync(InstanceDataType.TagData, true,
        items => {

      // Instance data items without a Doc are skipped, and a null item list leaves the add pane
      // empty.
      var tc = new TagCollection();
      if (items != null)
      {
        foreach (var item in items)
        {
          if (item.Doc != null)
          {
            var xt = new TagDoc();
            xt.CloneReferenceFrom(item.Doc);
            tc.Add(xt.Tag);
          }
        }
      }

      // Both callers pass false, so any Date tag is removed from the add pane; with true, a new
      // Date-typed tag would be added when none exists.
      if (includeDate)
      {
        if (!tc.ContainsTag("Date"))
        {
          var t = new Tag();
          t.Name = "Date";
          t.Type = TagTypeEnum.Date;
          t.SetValue(new XWDateTime(true));
          tc.Add(t);
        }
      }
      else
      {
        if (tc.ContainsTag("Date"))
        {
          tc.RemoveTag("Date");
        }
      }

      _addTagPaneModel = new TagPaneModel(new TagItemSync(new ObservableCollection<Tag>(tc)), _xm8State)
      {
        AddTagButtonText = RS.TAG_ADD_TAG
      };

      if (onComplete != null)
      {
        onComplete();
      }

      });
    }

    /// <summary>
    /// Modify Tags will contain all of the selected estimate tags.  Any instance tags even assigned to one estimate
    /// will appear in Modify Tags.
    /// </summary>
    private void InitModifyTags()
    {
      // Passing true keeps the estimates' Date tags in the modify list.
      _modifyTagPaneModel = new TagPaneModel(new TagItemSync(ResetDefaultTagsBaseOnLinIDs(true)), _xm8State)
      {
        AddTagButtonText = RS.TAG_MOD_TAG,
        IsSmartListButtonVisible = false
      };
    }

    /// <summary>
    /// Remove Tags will contain all of the selected estimate tags
    /// </summary>
    private void InitRemoveTags()
    {
      // Date tags are left out and tag values are hidden in this pane.
      _removeTagPaneModel = new TagPaneModel(new TagItemSync(ResetDefaultTagsBaseOnLinIDs(false)), _xm8State)
      {
        AddTagButtonText = RS.TAG_REMOVE_TAG,
        IsValueVisible = false,
        IsSmartListButtonVisible = false
      };
    }

    private ObservableCollection<Tag> ResetDefaultTagsBaseOnLinIDs(bool includeDate)
    {
      ItemDoc itemDoc = null;
      TagCollection globalTags = new TagCollection();

      foreach (int linID in _linIDs)
      {
        if (_estData.Get(linID, out itemDoc))
        {
          TagCollection tagList = new TagCollection();
          ItemSummaryRefDoc isrd = null;
          if (itemDoc.GetSummaryRef(out isrd))
          {
            foreach (Tag tag in isrd.Tags)
            {
              //want the date tag here for the modify list only
              if (tag.Name.Equals("Date"))
              {
                if (includeDate)
                {
                  tagList.Add(tag);
                }
              }
              else
              {
                tagList.Add(tag);
              }
            }

            // Each item's tags are merged into the running collection, so a tag found on any
            // selected estimate appears once by name.
            DoRestrictedMerge(ref globalTags, tagList);
          }
        }
      }

      return new ObservableCollection<Tag>(globalTags.ToList());
    }

    /// <summary>
    /// Tags missing from the target are added.  A tag with the same name and type but a different value
    /// keeps both values in its previous entries; tags with a different type are left alone.
    /// </summary>
    private static void DoRestrictedMerge(ref TagCollection targetTags, TagCollection sourceTags)
    {
      //if there are no target tags, the sourceTags should go directly in
      if (targetTags.NumTags == 0)
      {
        // The ref parameter lets the caller see this new collection in place of the empty one.
        targetTags = new TagCollection(sourceTags);
        return;
      }

      Tag targetTag = null;

      foreach (Tag tag in sourceTags)
      {
        if (targetTags.GetTagByName(tag.Name, out targetTag))
        {
          // A matching name with the same type and value, or with a different type, leaves the
          // target untouched.
          if (targetTag.Type.Equals(tag.Type) &&
              !targetTag.TagStringValue.Equals(tag.TagStringValue))
          {
            // Example: target Color is Red with no previous entries and source Color is Blue,
            // giving Red|Blue; a later source Green gives Red|Blue|Green, while the tag's own
            // value stays Red.
            string previousEntryValues = string.Empty;

            //create a string of the target tag's previous entries and creat '|' delimeted single string to keep track of previous values
            foreach (string entry in targetTag.PreviousEntries)
            {
              if (!previousEntryValues.Equals(string.Empty))
              {
                previousEntryValues += "|";
              }

              previousEntryValues += entry;
            }

            //add targetTag.TagStringValue if it doesn't already exist
            if (!previousEntryValues.Contains(targetTag.TagStringValue))
            {
              if (!previousEntryValues.Equals(string.Empty))
              {
                previousEntryValues += "|";
              }

              previousEntryValues += targetTag.TagStringValue;
            }

            //add tag.TagStringValue if it doesn't already exist
            if (!previousEntryValues.Contains(tag.TagStringValue))
            {
              if (!previousEntryValues.Equals(string.Empty))
              {
                previousEntryValues += "|";
              }

              previousEntryValues += tag.TagStringValue;
            }

            // Splitting the joined string turns it back into separate previous entries.
            targetTag.PreviousEntries = previousEntryValues.Split('|');

            //remove old tag and add this one
            targetTags.RemoveTag(targetTag.Name);
            // The same Tag object is removed by name and added back after its PreviousEntries
            // change.
            targetTags.Add(targetTag);
          }
        }
        else
        {
          // Names absent from the target are added as they are.
          targetTags.Add(tag);
        }
      }
    }

    private void OnChange(string propName)
    {
      var onPropertyChange = OnPropertyChange;
      if (onPropertyChange != null)
      {
        onPropertyChange(propName);
      }
    }

    public void FillGlobalEstChangesReturn()
    {
      TagPaneModel tpm;
      // Remove is checked next, so Modify is what remains in the final branch.
      if (IsAddTags)
      {
        _ret.TagOptionSelected = GlobalEstChangesReturn.TagOption.AddTags;
        tpm = _addTagPaneModel;
      }
      else if (IsRemoveTags)
      {
        _ret.TagOptionSelected = GlobalEstChangesReturn.TagOption.RemoveTags;
        tpm = _removeTagPaneModel;
      }
      else
      {
        _ret.TagOptionSelected = GlobalEstChangesReturn.TagOption.ModifyTags;
        tpm = _modifyTagPaneModel;
      }

      // Copies the pane's CurrentTags into a new collection for the return object.
      var tc = new TagCollection();
      foreach (Tag tag in tpm.CurrentTags)
      {
        tc.Add(tag);
      }

      _ret.TC = tc;
      // TagsChanged follows the pane's Tags count, not the copied CurrentTags.
      _ret.TagsChanged = tpm.Tags.Count > 0;
    }
  }
}
