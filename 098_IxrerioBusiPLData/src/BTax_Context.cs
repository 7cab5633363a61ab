/*
 * Wraps one burden tax document of a price list for the data window, with the price list context
 * as its parent. Navigation reads the parent's document to count siblings and find the next burden
 * tax. Each edit passes through BaseContext's PreChange and PostChange, so it reaches the undo
 * list at once or is batched by BeginChanges and EndChanges. SetFromView lets EndChanges roll back
 * a discarded batch by replaying the view it saved.
 */
using Core.Sys;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.Busi.PLData
{
  /// <summary>
  /// Represents a context for a single burden tax.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations=true)]
  public class BTax_Context : BaseContext
  {
    [NotNull]
    private BTaxDocView _view;
    /// <summary>
    /// Read on every navigation call: GetSiblingCount and GetNext cast its view to PlDocView to
    /// reach the price list's burden tax collection.
    /// </summary>
    private PL_Context _parent;

    internal BTax_Context([NotNull] PriceList pl, [NotNull] BTaxDocView view, PL_Context parent, UndoList undoList) : base(pl, PLDataType.BTax, undoList)
    {
      _view = view;
      _parent = parent;
    }

    public override DocView GetView()
    {
      return _view;
    }

    public override DocView CloneView(bool deepCopy)
    {
      return new BTaxDocView(_view, deepCopy);
    }

    public override int GetSiblingCount()
    {
      return ((PlDocView) _parent.GetView())._pl.PLDoc.BurdenTaxes.Count;
    }

    public override BaseContext GetParent()
    {
      return _parent;
    }

    /// <summary>Gets the context of the next burden tax on the price list, or null if there is none.</summary>
    public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo )
    {
      result = null;
      BurdenTaxDoc nextTax;
      if (((PlDocView) _parent.GetView())._pl.PLDoc.BurdenTaxes.GetNext(_view._doc, out nextTax))
      {
        // The counter advances on this instance, not on the returned context, whose own counter
        // starts at zero. The total passed to the progress callback is -1 because no count is
        // computed here.
        ++_currentSibling;
        if (progInfo != null)
          progInfo(_currentSibling, -1);
        return new BTax_Context( _pl, new BTaxDocView( nextTax ), _parent, _undoList );
      }

      return null;
    }

    public override bool DeleteCurrent()
    {
      // The snapshot is a deep copy so that undoing can restore the whole burden tax. After is
      // given null because the item no longer exists once it is removed.
      _undoList.Before(GetDataPath(), new BTaxDocView(_view, true));
      _pl.RemoveBurden(_view._doc);
      _undoList.After(null);

      return true;
    }

    internal ContextResult[] SetFromView([NotNull] BTaxDocView view)
    {
      if (view.DeepCopy)
      {
        _pl.AssignBurden(view._doc, _view._doc);
      }
      else
      {
        int count = 0;

        // Sized for the two setters below. SetRate returns null on every path, so only a
        // duplicate-name error from SetName can be stored.
        ContextResult[] results = new ContextResult[2];

        AddResult(results, ref count, SetName(view._doc.Type));
        AddResult(results, ref count, SetRate(view._doc.Rate));

        if (count > 0)
          return results;
      }
      return null;
    }

    #region Properties and setters (SetSomeProperty())

    public string Name
    {
      get { return _view._doc.Type; }
    }

    public ContextResult SetName(string name)
    {
      ContextResult result = null;

      if (_view._doc.Type != name)
      {
        PreChange();
        try
        {
          _view._doc.Type = name;
        }
        catch (DuplicateException e)
        {
          result = new ContextResult(ContextResult.Severity.Error, ContextResult.ErrorNumber.Duplicate, RS.PLD_ALREADY_EXISTS(GetDataTypeDisplayText(false), name), e);
        }

        // Runs even when the rename threw, so the undo entry opened by PreChange is closed in both
        // cases.
        PostChange("Burden Tax Name");
      }

      return result;
    }

    public double Rate
    {
      get { return _view._doc.Rate; }
    }

    public ContextResult SetRate(double rate)
    {
      if (_view._doc.Rate != rate)
      {
        PreChange();
        _pl.SetBurdenRate(_view._doc, rate);
        PostChange("Rate");
      }

      return null;
    }

    #endregion Properties and setters (SetSomeProperty())
  }
}
