using System;
using System.Diagnostics;
using System.Collections.Generic;

using Core.Sys;

using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PLData
{
  /// <summary>
  /// Represents a context of data in a Price List Data window.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations=true)]
  public abstract class BaseContext
  {
    /// <summary>
    /// Every context of one price list holds the same PriceList, which the shown derived contexts
    /// use to make structural changes.
    /// </summary>
    [NotNull]
    protected PriceList _pl;

    /// <summary>
    /// Fixed at construction; EndChanges relies on the begin view's Type to choose the SetFromView
    /// overload that matches this subclass.
    /// </summary>
    private PLDataType _type;
    /// <summary>
    /// Non-null only between BeginChanges and EndChanges; PreChange and PostChange test it to
    /// decide whether to write to the undo list at once.
    /// </summary>
    private DocView _beginView = null;
    /// <summary>
    /// Field names gathered during a grouped change; EndChanges writes them to the undo list in the
    /// order they were changed.
    /// </summary>
    private List<string> _changedFields = new List<string>();
    protected UndoList _undoList;
    /// <summary>
    /// Counts GetNext calls on this context and is passed to the progress callback as the step.
    /// </summary>
    protected int _currentSibling;

    /// <summary>Reports progress while a lengthy search is running.</summary> 
    /// <param name="step">current step; -1 skips this step</param>
    /// <param name="total">total steps; -1 means unknown</param>
    public delegate void ProgressInfo( int step, int total );

    #region Abstract stuff

    /// <summary>
    /// Returns the number of sibling items in the hierarchy. Sibling items are the items that all
    /// have the same parent item.
    /// </summary>
    public abstract int GetSiblingCount();

    /// <summary>
    /// Returns a doc view for the derived context.
    /// </summary>
    public abstract DocView GetView();

    /// <summary>
    /// Returns a clone of the docview for the derived context.
    /// </summary>
    public abstract DocView CloneView(bool deepCopy);

    /// <summary>
    /// Returns the parent of the derived context.
    /// </summary>
    public abstract BaseContext GetParent();

    /// <summary>
    /// Gets the next sibling context. The ProgressInfo delegate, if present, is called at regular intervals of the search
    /// </summary>
    public abstract BaseContext GetNext(out ContextResult result, ProgressInfo progInfo);

    /// <summary>
    /// Instructs the context to destroy its contained document.
    /// </summary>
    public abstract bool DeleteCurrent();

    #endregion Abstract stuff

    /// <summary>
    /// The undo list is shared by every context of one price list, so all their changes land in a
    /// single history.
    /// </summary>
    internal BaseContext([NotNull] PriceList pl, PLDataType type, UndoList undoList)
    {
      _pl = pl;
      _type = type;
      _undoList = undoList;
    }

    /// <summary>
    /// Returns the root context.
    /// </summary>
    public PL_Context GetPLContext()
    {
      // Walks up the parents until one returns null; that one is assumed to be the PL_Context, and
      // the cast fails if it is not.
      BaseContext parent = GetParent();
      BaseContext curr = this;
      while (parent != null)
      {
        curr = parent;
        parent = parent.GetParent();
      }
      return (PL_Context) curr;
    }

    /// <summary>
    /// Returns the data element that represents this context.
    /// </summary>
    public PL_DataElement GetDataElement()
    {
      return new PL_DataElement(_type, GetLabel());
    }

    /// <summary>
    /// Returns the data path from the root to this context.
    /// </summary>
    public PL_DataPath GetDataPath()
    {
      PL_DataPath dataPath;
      
      // Recursion builds the path root first, so for a burden tax the path is the price list
      // element, then the tax element.
      if( GetParent() != null )      
          dataPath = GetParent().GetDataPath();
      else
        dataPath = new PL_DataPath();
      
      // Push goes after the recursive call, so this context's element ends up last, after all its
      // ancestors.
      dataPath.Push(GetDataElement());
      
      return dataPath;
    }

    /// <summary>
    /// Returns the data element's searchable label.
    /// </summary>
    public string GetLabel()
    {
      // The label is the view's key, so the path of elements locates the item by key at every
      // level.
      return GetView().Key();
    }

    /// <summary>
    /// The string that represents this context data type.
    /// </summary>
    internal string GetDataTypeDisplayText(bool plural = false)
    {
      return GetDataTypeDisplayText(_type, plural);
    }

    /// <summary>
    /// Returns the text associated with the specified data type.
    /// </summary>
    public static string GetDataTypeDisplayText(PLDataType type, bool plural = false)
    {
      // Not every PLDataType has a case here; a type with none returns an empty string instead of
      // throwing.
      switch (type)
      {
        case PLDataType.PL:
          return plural ? RS.PLD_PLS : RS.PLD_PL;

        case PLDataType.BTax:
          return plural ? RS.PLD_B_TAXES : RS.PLD_B_TAX;

        case PLDataType.Juris:
          return plural ? RS.PLD_JURISES : RS.PLD_JURIS;

        case PLDataType.STaxItemList:
          return plural ? RS.PLD_S_TAX_ITMS : RS.PLD_S_TAX_ITM;

        case PLDataType.STax:
          return plural ? RS.PLD_S_TAXES : RS.PLD_S_TAX;

        case PLDataType.Cat:
          return plural ? RS.PLD_CATS : RS.PLD_CAT;

        case PLDataType.CmpMat:
          return plural ? RS.PLD_MAT_CMPS : RS.PLD_MAT_CMP;

        case PLDataType.CmpLab:
          return plural ? RS.PLD_LAB_CMPS : RS.PLD_LAB_CMP;

        case PLDataType.CmpEqu:
          return plural ? RS.PLD_EQU_CMPS : RS.PLD_EQU_CMP;

        case PLDataType.SptMat:
          return plural ? RS.PLD_MAT_SPTS : RS.PLD_MAT_SPT;

        case PLDataType.SptLab:
          return plural ? RS.PLD_LAB_SPTS : RS.PLD_LAB_SPT;

        case PLDataType.SptEqu:
          return plural ? RS.PLD_EQU_SPTS : RS.PLD_EQU_SPT;

        case PLDataType.Hdr:
          return plural ? RS.PLD_HDRS : RS.PLD_HDR;

        case PLDataType.HdrAct:
          return plural ? RS.PLD_HDR_ACTS : RS.PLD_HDR_ACT;

        case PLDataType.HdrActMatAsm:
          return plural ? RS.PLD_HDR_ACT_MAT_ASMS : RS.PLD_HDR_ACT_MAT_ASM;

        case PLDataType.HdrActLabAsm:
          return plural ? RS.PLD_HDR_ACT_LAB_ASMS : RS.PLD_HDR_ACT_LAB_ASM;

        case PLDataType.HdrActEquAsm:
          return plural ? RS.PLD_HDR_ACT_EQU_ASMS : RS.PLD_HDR_ACT_EQU_ASM;

        case PLDataType.Itm:
          return plural ? RS.PLD_ITMS : RS.PLD_ITM;

        case PLDataType.ItmAct:
          return plural ? RS.PLD_ITM_ACTS : RS.PLD_ITM_ACT;

        case PLDataType.ItmActMatAsm:
          return plural ? RS.PLD_ITM_ACT_MAT_ASMS : RS.PLD_ITM_ACT_MAT_ASM;

        case PLDataType.ItmActLabAsm:
          return plural ? RS.PLD_ITM_ACT_LAB_ASMS : RS.PLD_ITM_ACT_LAB_ASM;

        case PLDataType.ItmActEquAsm:
          return plural ? RS.PLD_ITM_ACT_EQU_ASMS : RS.PLD_ITM_ACT_EQU_ASM;

        case PLDataType.LabMinGrp:
          return plural ? RS.PLD_LBR_MIN_GRPS : RS.PLD_LBR_MIN_GRP;
      }

      return string.Empty;
    }

    /// <summary>
    /// Instructs the context to prepare for multiple field changes.
    /// </summary>
    public void BeginChanges()
    {
      // Only asserts in debug builds; in release a second BeginChanges replaces the first snapshot
      // and clears the recorded fields.
      if (_beginView != null)
        Debug.Assert(false, "Function sequence error. Call EndChanges() prior to calling BeginChanges() again.");

      // A shallow snapshot is enough to roll back field values; structural changes go through
      // PreDeepChange and PostDeepChange.
      _beginView = CloneView(false);
      // Left over names from single changes made outside a group are dropped, so only names from
      // this group are committed.
      _changedFields.Clear();
    }

    /// <summary>
    /// Commits multiple field changes to the undo stack, or undo all changes.
    /// </summary>
    public void EndChanges(bool commit)
    {
      // In release builds a call without BeginChanges returns here and does nothing.
      if (_beginView == null)
      {
        Debug.Assert(false, "Function sequence error. Call BeginChanges() prior to calling EndChanges().");
        return;
      }

      if (commit)
      {
        // A group with no field changes adds no entry to the undo list.
        if (_changedFields.Count > 0)
        {
          // The whole group becomes one undo entry: the begin snapshot, every changed field name,
          // then one after snapshot.
          _undoList.Before(GetDataPath(), _beginView);

          foreach (string fieldName in _changedFields)
          {
            _undoList.FieldChanged(fieldName);
          }

          _undoList.After(CloneView(false));
        }
      }
      else
      {
        // On rollback the begin snapshot is fed back through the subclass's own setters. Outside a
        // group those setters would record undo entries of their own, but _beginView is still set
        // here, so they only add names to _changedFields.
        switch (_beginView.Type)
        {
          case PLDataType.PL:
            ((PL_Context) this).SetFromView((PlDocView) _beginView);
            break;

          case PLDataType.BTax:
            ((BTax_Context) this).SetFromView((BTaxDocView) _beginView);
            break;

          case PLDataType.Juris:
            ((Juris_Context) this).SetFromView((JurisDocView) _beginView);
            break;

          case PLDataType.STax:
            ((STax_Context) this).SetFromView((STaxDocView) _beginView);
            break;

          case PLDataType.Cat:
            ((Cat_Context) this).SetFromView((CatDocView) _beginView);
            break;

          // The component and supplement contexts take an extra false argument on rollback; the
          // other types take only the view.
          case PLDataType.CmpMat:
            ((CmpMat_Context) this).SetFromView((CmpMatDocView) _beginView, false);
            break;

          case PLDataType.CmpLab:
            ((CmpLab_Context) this).SetFromView((CmpLabDocView) _beginView, false);
            break;

          case PLDataType.CmpEqu:
            ((CmpEqu_Context) this).SetFromView((CmpEquDocView) _beginView, false);
            break;

          case PLDataType.SptMat:
            ((SptMat_Context) this).SetFromView((SptMatDocView) _beginView, false);
            break;

          case PLDataType.SptLab:
            ((SptLab_Context) this).SetFromView((SptLabDocView) _beginView, false);
            break;

          case PLDataType.SptEqu:
            ((SptEqu_Context) this).SetFromView((SptEquDocView) _beginView, false);
            break;

          case PLDataType.Hdr:
            ((Hdr_Context) this).SetFromView((HdrDocView) _beginView);
            break;

          case PLDataType.HdrAct:
            ((HdrAct_Context) this).SetFromView((HdrActDocView) _beginView);
            break;

          case PLDataType.HdrActMatAsm:
            ((HdrActMatAsm_Context) this).SetFromView((AsmDocView) _beginView);
            break;

          case PLDataType.HdrActLabAsm:
            ((HdrActLabAsm_Context) this).SetFromView((AsmDocView) _beginView);
            break;

          case PLDataType.HdrActEquAsm:
            ((HdrActEquAsm_Context) this).SetFromView((AsmDocView) _beginView);
            break;

          case PLDataType.Itm:
            ((Itm_Context) this).SetFromView((ItmDocView) _beginView);
            break;

          case PLDataType.ItmAct:
            ((ItmAct_Context) this).SetFromView((ItmActDocView) _beginView);
            break;

          case PLDataType.ItmActMatAsm:
            ((ItmActMatAsm_Context) this).SetFromView((AsmDocView) _beginView);
            break;

          case PLDataType.ItmActLabAsm:
            ((ItmActLabAsm_Context) this).SetFromView((AsmDocView) _beginView);
            break;

          case PLDataType.ItmActEquAsm:
            ((ItmActEquAsm_Context) this).SetFromView((AsmDocView) _beginView);
            break;

          case PLDataType.LabMinGrp:
            ((LabMin_Context) this).SetFromView((LabMinDocView) _beginView);
            break;
        }
      }

      // Cleared last so that the SetFromView calls above still run as part of the group and write
      // no undo entries.
      _beginView = null;
    }

    /// <summary>
    /// When a derived context is not within a BeginChanges() - EndChanges() operation.
    /// </summary>
    protected void PreChange()
    {
      // Inside a group the snapshot taken by BeginChanges stands in for this one, so nothing is
      // recorded here.
      if (_beginView == null)
        _undoList.Before(GetDataPath(), CloneView(false));
    }

    /// <summary>
    /// When a derived context is not in a BeginChanges - EndChanges operation.
    /// </summary>
    protected void PostChange(string field)
    {
      // Added even outside a group; the next BeginChanges clears the list, so these names are
      // never committed twice.
      _changedFields.Add(field);
      if (_beginView == null)
      {
        // Outside a group, each field change is its own undo entry, opened by PreChange and closed
        // here.
        _undoList.FieldChanged(field);
        _undoList.After(CloneView(false));
      }
    }

    /// <summary>
    /// When a derived deep copy context is not within a BeginChanges() - EndChanges() operation.
    /// </summary>
    protected void PreDeepChange()
    {
      // Deep variant of PreChange, for changes that a shallow snapshot cannot restore.
      if (_beginView == null)
        _undoList.Before(GetDataPath(), CloneView(true));
    }

    /// <summary>
    /// When a derived deep copy context is not in a BeginChanges - EndChanges operation.
    /// </summary>
    protected void PostDeepChange(string field)
    {
      // Same as PostChange but with a deep snapshot; the matching Pre and Post calls must use the
      // same depth.
      _changedFields.Add(field);
      if (_beginView == null)
      {
        _undoList.FieldChanged(field);
        _undoList.After(CloneView(true));
      }
    }

    /// <summary>
    /// Convenience method for adding a result to a results set. The method expects the set to be able to
    /// accommodate the result.
    /// </summary>
    protected static void AddResult([NotNull] ContextResult[] results, ref int count, ContextResult result)
    {
      // Null means success and takes no slot; a count past the array length throws
      // IndexOutOfRangeException.
      if (result != null)
        results[count++] = result;
    }
  }
}
