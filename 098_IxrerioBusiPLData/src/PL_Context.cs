/*
 * Wraps the single price list being edited and acts as the root of the context tree. It has no
 * parent, siblings or next item, so the upward walks in GetDataPath and GetPLContext stop here.
 * Each setter compares the new value with the one in the price list's info or item tree document.
 * Only on a change does it bracket the write with PreChange and PostChange, so the edit goes to
 * the undo list at once, or is held for EndChanges while a batch is open. SetFromView replays a
 * saved view field by field, which is how EndChanges discards a batch.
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
  /// Represents a context for a single price list.
  /// </summary>
  [ClassCertified(NoMonetaryCalculations=true)]
  public class PL_Context : BaseContext
  {
    /// <summary>
    /// The view holds the PriceList whose PLDoc carries both the PLInfo and ItemTree documents that
    /// every property below reads. SetFromView's deep-copy branch can replace that PriceList.
    /// </summary>
    [NotNull]
    private PlDocView _view;

    /// <summary>
    /// No parent is taken. The PLDataType.PL passed to the base class is the value EndChanges
    /// switches on to route a rollback to this class's SetFromView.
    /// </summary>
    internal PL_Context([NotNull] PriceList pl, [NotNull] PlDocView view, UndoList undoList) : base(pl, PLDataType.PL, undoList)
    {
      _view = view;
    }

    [NotNull]
    public override DocView GetView()
    {
      return _view;
    }

    /// <summary>
    /// PreChange and PostChange call this with deepCopy false, so ordinary edits store shallow
    /// snapshots of this view on the undo list.
    /// </summary>
    public override DocView CloneView(bool deepCopy)
    {
      return new PlDocView(_view, deepCopy);
    }

    public override int GetSiblingCount()
    {
      return 0;
    }

    public override BaseContext GetParent()
    {
      // A null parent ends GetPLContext's upward walk at this context. It also makes GetDataPath
      // start a fresh path holding only this element.
      return null;
    }

    /// <summary>Because there can be only one price list, there's always no next.</summary>
    public override BaseContext GetNext(out ContextResult result, ProgressInfo progInfo)
    {
      result = null;
      return null;
    }

    /// <summary>The price list itself cannot be deleted through its context.</summary>
    public override bool DeleteCurrent()
    {
      return false;
    }

    internal ContextResult[] SetFromView([NotNull] PlDocView view)
    {
      if (view.DeepCopy)
      {
        // A deep-copy view is restored by building a new PriceList around the saved document and
        // swapping it into the view. This bypasses the setters, so no undo entry or changed-field
        // name is recorded.
        _view._pl = new PriceList(view._pl.PLDoc);
      }
      else
      {
        PLInfoDoc plInfo = view._pl.PLDoc.PLInfo;
        ItemTreeDoc itemTree = view._pl.PLDoc.ItemTree;
        // During an EndChanges rollback _beginView is still set. Each setter below therefore only
        // adds its field name and writes no undo entry of its own.
        int count = 0;

        ContextResult[] results = new ContextResult[11];

        AddResult(results, ref count, SetName(plInfo.Name));
        AddResult(results, ref count, SetDesc(plInfo.Desc));
        AddResult(results, ref count, SetFendanexPricing(plInfo.FendanexPricing));
        AddResult(results, ref count, SetProtectModify(plInfo.ProtectModify));
        AddResult(results, ref count, SetProtectDuplicate(plInfo.ProtectDuplicate));
        AddResult(results, ref count, SetProtectDelete(plInfo.ProtectDelete));
        AddResult(results, ref count, SetPassword(plInfo.Password));
        AddResult(results, ref count, SetNote(plInfo.Note));
        AddResult(results, ref count, SetCreated(plInfo.Created));
        // The user code comes back together with the timestamp. SetModified writes both, but only
        // when the timestamp differs.
        AddResult(results, ref count, SetModified(plInfo.Modified, plInfo.User));
        AddResult(results, ref count, SetSalesTaxesModified(plInfo.SalesTaxesModified));
        AddResult(results, ref count, SetCurrency(plInfo.Currency));
        AddResult(results, ref count, SetOrigCurrency(plInfo.OrigCurrency));
        AddResult(results, ref count, SetProfileCode(plInfo.ProfileCode));

        // Each of the four inheritable settings is restored in one of two ways. A source that was
        // inheriting gets its IsDefault flag set back to true. A source with its own value has
        // that value written through the explicit setter.
        if (itemTree.DefaultActivityIsDefault)
          AddResult(results, ref count, SetDefActIsDefault(true));
        else
          AddResult(results, ref count, SetDefAct(itemTree.DefaultActivity));

        if (itemTree.TaxableIsDefault)
          AddResult(results, ref count, SetTaxableIsDefault(true));
        else
          AddResult(results, ref count, SetTaxable(itemTree.Taxable));

        if (itemTree.OPableIsDefault)
          AddResult(results, ref count, SetOPableIsDefault(true));
        else
          AddResult(results, ref count, SetOPable(itemTree.OPable));

        if (itemTree.CoverageIsDefault)
          AddResult(results, ref count, SetCoverageIsDefault(true));
        else
          AddResult(results, ref count, SetCoverage(itemTree.Coverage));

        if (count > 0)
          return results;
      }
      return null;
    }

    #region Properties and setters (SetSomeProperty())

    #region Properties from PLInfo

    public string Name
    {
      get { return _view._pl.PLDoc.PLInfo.Name; }
    }

    public ContextResult SetName(string name)
    {
      // Strings compare by value. If the name is already "X", SetName("X") returns null and
      // records neither an undo entry nor a changed field. Every setter in this region returns
      // null on all paths.
      if (_view._pl.PLDoc.PLInfo.Name != name)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Name = name;
        PostChange("Price List Name");
      }

      return null;
    }

    public string Desc
    {
      get { return _view._pl.PLDoc.PLInfo.Desc; }
    }

    public ContextResult SetDesc(string desc)
    {
      if (_view._pl.PLDoc.PLInfo.Desc != desc)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Desc = desc;
        PostChange("Price List Description");
      }

      return null;
    }

    public bool FendanexPricing
    {
      get { return _view._pl.PLDoc.PLInfo.FendanexPricing; }
    }

    public ContextResult SetFendanexPricing(bool fendanexPricing)
    {
      if (_view._pl.PLDoc.PLInfo.FendanexPricing != fendanexPricing)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.FendanexPricing = fendanexPricing;
        PostChange("FendanexPricing");
      }

      return null;
    }

    public bool ProtectModify
    {
      get { return _view._pl.PLDoc.PLInfo.ProtectModify; }
    }

    public ContextResult SetProtectModify(bool protectModify)
    {
      if (_view._pl.PLDoc.PLInfo.ProtectModify != protectModify)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.ProtectModify = protectModify;
        PostChange("ProtectModify");
      }

      return null;
    }

    public bool ProtectDuplicate
    {
      get { return _view._pl.PLDoc.PLInfo.ProtectDuplicate; }
    }

    public ContextResult SetProtectDuplicate(bool protectDuplicate)
    {
      if (_view._pl.PLDoc.PLInfo.ProtectDuplicate != protectDuplicate)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.ProtectDuplicate = protectDuplicate;
        PostChange("ProtectDuplicate");
      }

      return null;
    }

    public bool ProtectDelete
    {
      get { return _view._pl.PLDoc.PLInfo.ProtectDelete; }
    }

    public ContextResult SetProtectDelete(bool protectDelete)
    {
      if (_view._pl.PLDoc.PLInfo.ProtectDelete != protectDelete)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.ProtectDelete = protectDelete;
        PostChange("ProtectDelete");
      }

      return null;
    }

    public string Password
    {
      get { return _view._pl.PLDoc.PLInfo.Password; }
    }

    public ContextResult SetPassword(string password)
    {
      if (_view._pl.PLDoc.PLInfo.Password != password)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Password = password;
        PostChange("Password");
      }

      return null;
    }

    public XWDateTime Created
    {
      get { return _view._pl.PLDoc.PLInfo.Created; }
    }

    public ContextResult SetCreated(XWDateTime created)
    {
      if (_view._pl.PLDoc.PLInfo.Created != created)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Created = created;
        PostChange("Created");
      }

      return null;
    }

    public XWDateTime Modified
    {
      get { return _view._pl.PLDoc.PLInfo.Modified; }
    }

    public ContextResult SetModified(XWDateTime modified, string userCode)
    {
      // Only the timestamp is compared. SetModified(sameTime, otherUser) leaves User unchanged. A
      // new timestamp rewrites both and records them under the single field name "Modified".
      if (_view._pl.PLDoc.PLInfo.Modified != modified)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Modified = modified;
        _view._pl.PLDoc.PLInfo.User = userCode;
        PostChange("Modified");
      }

      return null;
    }

    /// <summary>Accessor for a read-only property.</summary>
    public string ModifiedBy
    {
      // Within this class, only SetModified writes User, and it does so together with the Modified
      // timestamp.
      get { return _view._pl.PLDoc.PLInfo.User; }
    }

    /// <summary>Accessor for a read-only property.</summary>
    public string CreationType
    {
      // Turned into display text by PLInfoDoc from the stored creation type. This class offers no
      // setter for it.
      get { return PLInfoDoc.GetCreationTypeDesc(_view._pl.PLDoc.PLInfo.CreationType); }
    }

    /// <summary>Accessor for a read-only property.</summary>
    public string OriginalCopyName
    {
      get
      {
        Ixrerio.Data.PLDoc.PLDoc originalCopy;
        // When GetOriginalCopy reports no original copy, the property returns an empty string.
        if ( _view._pl.PLDoc.PLInfo.GetOriginalCopy( out originalCopy ) )
          return originalCopy.PLInfo.Name;

        return string.Empty;
      }
    }

    public XWDateTime SalesTaxesModified
    {
      get { return _view._pl.PLDoc.PLInfo.SalesTaxesModified; }
    }

    public ContextResult SetSalesTaxesModified(XWDateTime salesTaxesModified)
    {
      if (_view._pl.PLDoc.PLInfo.SalesTaxesModified != salesTaxesModified)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.SalesTaxesModified = salesTaxesModified;
        PostChange("SalesTaxesModified");
      }

      return null;
    }

    public string Note
    {
      get { return _view._pl.PLDoc.PLInfo.Note; }
    }

    public ContextResult SetNote(string note)
    {
      if (_view._pl.PLDoc.PLInfo.Note != note)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Note = note;
        PostChange("Note");
      }

      return null;
    }

    public LaborEfficienciesType LaborEfficienciesType
    {
      get { return _view._pl.PLDoc.LaborEfficienciesType; }
    }

    /// <summary>
    /// Setter that must always be called within a pre-post change pair of calls. 
    /// </summary>
    public ContextResult SetLaborEfficiencyType( LaborEfficienciesType type )
    {
      // No PreChange or PostChange runs here, so no field name is added. EndChanges commits a
      // batch only when at least one field name was recorded, so this change on its own produces
      // no undo entry.
      if( _view._pl.PLDoc.LaborEfficienciesType != type )
        _view._pl.PLDoc.LaborEfficienciesType = type;
      return null;
    }

    public int Currency
    {
      get { return _view._pl.PLDoc.PLInfo.Currency; }
    }

    public ContextResult SetCurrency(int currency)
    {
      // The currency is stored as given with no range check, so zero or a negative number is
      // written like any other value.
      if (_view._pl.PLDoc.PLInfo.Currency != currency)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.Currency = currency;
        PostChange("Currency");
      }

      return null;
    }

    public int OrigCurrency
    {
      get { return _view._pl.PLDoc.PLInfo.OrigCurrency; }
    }

    public ContextResult SetOrigCurrency(int currency)
    {
      if (_view._pl.PLDoc.PLInfo.OrigCurrency != currency)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.OrigCurrency = currency;
        PostChange("OriginalCurrency");
      }

      return null;
    }

    public string ProfileCode
    {
      get { return _view._pl.PLDoc.PLInfo.ProfileCode; }
    }

    public ContextResult SetProfileCode(string profileCode)
    {
      if (_view._pl.PLDoc.PLInfo.ProfileCode != profileCode)
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.ProfileCode = profileCode;
        PostChange("ProfileCode");
      }

      return null;
    }

    public CustomGraphics CustomGraphics
    {
      get { return _view._pl.PLDoc.PLInfo.CustomGraphics; }
      // Unlike the setter methods, this property has no equality check. Assigning the current
      // value still records "CustomGraphics" as changed, with an undo entry when no batch is open.
      set
      {
        PreChange();
        _view._pl.PLDoc.PLInfo.CustomGraphics = value;
        PostChange("CustomGraphics");
      }
    }

    #endregion Properties from PLInfo

    #region Properties from ItemTree found in activities, items...

    public bool DefActIsDefault
    {
      get { return _view._pl.PLDoc.ItemTree.DefaultActivityIsDefault; }
    }

    public ContextResult SetDefActIsDefault(bool defActIsDefault)
    {
      if (_view._pl.PLDoc.ItemTree.DefaultActivityIsDefault != defActIsDefault)
      {
        PreChange();
        _view._pl.PLDoc.ItemTree.DefaultActivityIsDefault = defActIsDefault;
        PostChange("DefActIsDefault");
      }

      return null;
    }

    public string DefActDefault
    {
      get { return _view._pl.PLDoc.ItemTree.DefaultActivityDefault; }
    }

    public string DefAct
    {
      get { return _view._pl.PLDoc.ItemTree.DefaultActivity; }
    }

    /// <summary>
    /// Setting this property to the same value that currently exists will in fact set this custom property value.
    /// Setting the custom property value back will cause the default to flow down the hierarchy.
    /// </summary>
    public ContextResult SetDefAct(string defAct)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      // The IsDefault test lets a value equal to the current one still be written. Suppose
      // DefaultActivity is "A" and the flag is true: SetDefAct("A") writes and records the change.
      // With the flag false and the value already "A", the same call does nothing.
      if ((itemTree.DefaultActivity != defAct) || itemTree.DefaultActivityIsDefault)
      {
        PreChange();
        itemTree.DefaultActivity = defAct;
        PostChange("DefAct");
      }

      return null;
    }

    public bool TaxableIsDefault
    {
      get { return _view._pl.PLDoc.ItemTree.TaxableIsDefault; }
    }

    public ContextResult SetTaxableIsDefault(bool taxableIsDefault)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      // Only the flag is compared. Turning it on or off records a change under "TaxableIsDefault"
      // whatever the Taxable value is.
      if (itemTree.TaxableIsDefault != taxableIsDefault)
      {
        PreChange();
        itemTree.TaxableIsDefault = taxableIsDefault;
        PostChange("TaxableIsDefault");
      }

      return null;
    }

    public bool TaxableDefault
    {
      get { return _view._pl.PLDoc.ItemTree.TaxableDefault; }
    }

    public bool Taxable
    {
      get { return _view._pl.PLDoc.ItemTree.Taxable; }
    }

    /// <summary>
    /// Setting this property to the same value that currently exists will in fact set this custom property value.
    /// Setting the custom property value back will cause the default to flow down the hierarchy.
    /// </summary>
    public ContextResult SetTaxable(bool taxable)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      // Same rule as SetDefAct. A true TaxableIsDefault forces the write even when Taxable already
      // equals the argument.
      if ((itemTree.Taxable != taxable) || itemTree.TaxableIsDefault)
      {
        PreChange();
        itemTree.Taxable = taxable;
        PostChange("Taxable");
      }

      return null;
    }

    public bool OPableIsDefault
    {
      get { return _view._pl.PLDoc.ItemTree.OPableIsDefault; }
    }

    public ContextResult SetOPableIsDefault(bool oPableIsDefault)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      if (itemTree.OPableIsDefault != oPableIsDefault)
      {
        PreChange();
        itemTree.OPableIsDefault = oPableIsDefault;
        PostChange("OPableIsDefault");
      }

      return null;
    }

    public bool OPableDefault
    {
      get { return _view._pl.PLDoc.ItemTree.OPableDefault; }
    }

    public bool OPable
    {
      get { return _view._pl.PLDoc.ItemTree.OPable; }
    }

    /// <summary>
    /// Setting this property to the same value that currently exists will in fact set this custom property value.
    /// Setting the custom property value back will cause the default to flow down the hierarchy.
    /// </summary>
    public ContextResult SetOPable(bool oPable)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      // Same rule as SetDefAct. A true OPableIsDefault forces the write even when OPable already
      // equals the argument.
      if ((itemTree.OPable != oPable) || itemTree.OPableIsDefault)
      {
        PreChange();
        itemTree.OPable = oPable;
        PostChange("OPable");
      }

      return null;
    }

    public bool CoverageIsDefault
    {
      get { return _view._pl.PLDoc.ItemTree.CoverageIsDefault; }
    }

    public ContextResult SetCoverageIsDefault(bool coverageIsDefault)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      // Only the flag is compared. Flipping it records a change whatever the Coverage value is.
      if (itemTree.CoverageIsDefault != coverageIsDefault)
      {
        PreChange();
        itemTree.CoverageIsDefault = coverageIsDefault;
        PostChange("CoverageIsDefault");
      }

      return null;
    }

    public CovBaseType CoverageDefault
    {
      get { return _view._pl.PLDoc.ItemTree.CoverageDefault; }
    }

    public CovBaseType Coverage
    {
      get { return _view._pl.PLDoc.ItemTree.Coverage; }
    }

    /// <summary>
    /// Setting this property to the same value that currently exists will in fact set this custom property value.
    /// Setting the custom property value back will cause the default to flow down the hierarchy.
    /// </summary>
    public ContextResult SetCoverage(CovBaseType coverage)
    {
      ItemTreeDoc itemTree = _view._pl.PLDoc.ItemTree;
      // Same rule as SetDefAct. A true CoverageIsDefault forces the write even when Coverage
      // already equals the argument.
      if ((itemTree.Coverage != coverage) || itemTree.CoverageIsDefault)
      {
        PreChange();
        itemTree.Coverage = coverage;
        PostChange("CoverageIsDefault");
      }

      return null;
    }

    #endregion Properties from ItemTree found in activities, items...

    #endregion Properties and setters (SetSomeProperty())
  }
}
