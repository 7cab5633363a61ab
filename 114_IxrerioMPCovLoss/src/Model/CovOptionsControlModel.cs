using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data;
using Ixrerio.MP.CovLoss.Presenter;

namespace Ixrerio.MP.CovLoss.Model
{
  /// <summary>
  /// Holds the sub-limit and additional-coverage lists and the item presenters for one coverage's
  /// options.
  /// </summary>
  public class CovOptionsControlModel : IModel
  {
    private List<SubLimitDoc> _subLimitList;
    private List<CoverageDoc> _addlCoverageList;

    public CovOptionsControlModel([NotNull] EstData estData, int covID)
    {
      EstimateData = estData;
      CoverageID = covID;
      // Additional coverages need the optional-coverages feature, and are never offered for the
      // EcOverEfLos coverage type.
      AdditionalCoveragesAreAvailable = EstimateData.Xm8State.IsAvailable(AvailableEnum.AdditionalCoverages) &&
        EstimateData.GetCoverageTypeFromID(covID) != CovBaseType.EcOverEfLos;
    }
    
    /// <summary>
    /// Gets or sets the sub limit list.
    /// </summary>
    /// <value>The sub limit list.</value>
    public List<SubLimitDoc> SubLimitList
    {
      get
      {
        // Created on first read, so this property never returns null unless set to null.
        if (_subLimitList == null)
        {
          _subLimitList = new List<SubLimitDoc>();
        }
        return _subLimitList;
      }
      set
      {
        _subLimitList = value;
      }

    }
    /// <summary>
    /// Gets or sets the addl coverage list.
    /// </summary>
    /// <value>The addl coverage list.</value>
    public List<CoverageDoc> AddlCoverageList
    {
      get
      {
        if(_addlCoverageList == null)
        {
          _addlCoverageList = new List<CoverageDoc>();
        }
        return _addlCoverageList;
      }
      set
      {
        _addlCoverageList = value;
      }
    }
    /// <summary>
    /// Sets the coverage ID
    /// </summary>
    public int CoverageID { get; set; }

    /// <summary>
    /// Gets or sets the est data.
    /// </summary>
    /// <value>The est data.</value>
    public EstData EstimateData { get; private set; }

    /// <summary>
    /// Gets or sets the addl options items.
    /// </summary>
    /// <value>The addl options items.</value>
    public ObservableCollection<CovOptionItemPresenter> AddlOptionsItems { get; set; }

    /// <summary>
    /// Gets or sets the sublimit options items.
    /// </summary>
    /// <value>The sublimit options items.</value>
    public ObservableCollection<CovOptionItemPresenter> SublimitOptionsItems { get; set; }

    /// <summary>
    /// Returns True if additional coverages are available.
    /// </summary>
    /// <value>The additional coverages are available.</value>
    public bool AdditionalCoveragesAreAvailable { get; set; }
  }
}
