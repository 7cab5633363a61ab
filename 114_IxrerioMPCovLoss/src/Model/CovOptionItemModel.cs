using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Model
{
  /// <summary>
  /// Edits one option item, either a sub-limit or an additional coverage. The amount and feature
  /// setters write through to whichever document is attached, with the sub-limit taking priority.
  /// </summary>
  public class CovOptionItemModel : IModel
  {
    private SubLimitDoc _subLimit;
    private CoverageDoc _addlCoverage;
    private CovOptionItemType _type;
    private int _coverageID;
    private int _id;
    private string _feature;
    private double _single;
    private double _aggAmt;

    public EstData EstData { get; private set; }

    public CovOptionItemModel(EstData estData)
    {
      EstData = estData;
    }
      
    /// <summary>
    /// Gets or sets the coverageID
    /// </summary>
    /// <value>The coverageID</value>
    public int CoverageID
    {
      get
      {
        return _coverageID;
      }
      set
      {
        _coverageID = value;
      }
    }

    /// <summary>
    /// Gets or sets the id.
    /// </summary>
    /// <value>The id.</value>
    public int ID
    {
      get
      {
        return _id;
      }
      set
      {
        _id = value;
      }
    }

    /// <summary>
    /// Gets or sets the type.
    /// </summary>
    /// <value>The type.</value>
    public CovOptionItemType CovOptItemType
    {
      get
      {
        return _type;
      }
      set
      {
        _type = value;
      }
    }

    /// <summary>
    /// Gets or sets the sub limit.
    /// </summary>
    /// <value>The sub limit.</value>
    public SubLimitDoc SubLimit
    {
      get
      {
        if (_subLimit == null)
        {
          // Reading the property creates a document if none exists. After that, setters write to
          // it, and AddlCoverage is never updated.
          _subLimit = new SubLimitDoc();
        }
        return _subLimit;
      }
      set
      {
        _subLimit = value;
        // The getter creates a document when value is null, so ID and the amounts are always
        // copied, here from a new empty document.
        if(SubLimit != null)
        {
          ID = SubLimit.ID;
          AggAmt = SubLimit.AggregateAmount;
          Single = SubLimit.SingleAmount;
          Feature = SubLimit.Feature;
        }
      }
    }

    /// <summary>
    /// Gets or sets the addl coverage.
    /// </summary>
    /// <value>The addl coverage.</value>
    public CoverageDoc AddlCoverage
    {
      get
      {
        if(_addlCoverage == null)
        {
          _addlCoverage = new CoverageDoc();
        }
        return _addlCoverage;
      }
      set
      {
        _addlCoverage = value;
        // Like the sub-limit setter, a null value is replaced by a new document. Setting this also
        // changes the profile's last-used subject-to-primary-limit setting.
        var covDoc = AddlCoverage;
        // The aggregate amount is taken from EstData, not straight from the document, and is then
        // written back to PolicyLimit.
        AggAmt = EstData.GetPolicyLimitAmount(covDoc);
        Single = covDoc.AdditionalCoverageSingleItemLimit;
        AdditionalCoverageType = covDoc.AdditionalCoverageType;
        Feature = covDoc.Name;
        EstData.Xm8State.ProfileLastUsed.AdditionalCoverageSubjectToPrimaryCoverageLimit = covDoc.AdditionalCoverageSubjectToPrimaryCoverageLimit;
      }
    }

    /// <summary>
    /// Gets or sets the single.
    /// </summary>
    /// <value>The single.</value>
    public double Single
    {
      get
      {
        return _single;
      }
      set
      {
        _single = value;
        if(_subLimit != null)
        {
          _subLimit.SingleAmount = _single;
        }
        else if(_addlCoverage != null)
        {
          _addlCoverage.AdditionalCoverageSingleItemLimit = _single;
        }
      }
    }

    /// <summary>
    /// Gets or sets the agg amt.
    /// </summary>
    /// <value>The agg amt.</value>
    public double AggAmt
    {
      get
      {
        return _aggAmt;
      }
      set
      {
        _aggAmt = value;
        if(_subLimit != null)
        {
          _subLimit.AggregateAmount = _aggAmt;
        }
        else if(_addlCoverage != null)
        {
          _addlCoverage.PolicyLimit = _aggAmt;
        }
      }
    }

    /// <summary>
    /// Gets the feature untranslated.
    /// </summary>
    /// <value>The feature untranslated.</value>
    public string FeatureUntranslated
    {
      get
      {
        return _feature;
      }
    }

    /// <summary>
    /// Gets or sets the feature.
    /// </summary>
    /// <value>The feature.</value>
    public string Feature
    {
      // The feature is stored untranslated and is translated on every read. The setter translates
      // display text back before storing it.
      get
      {
        return EstData.Translator.CoverageDescToDisplay(_feature);
      }
      set
      {
        _feature = EstData.Translator.CoverageDescFromDisplay(value);
        if(_subLimit != null)
        {
          _subLimit.Feature = _feature;
        }
        else if(_addlCoverage != null)
        {
          _addlCoverage.Name = _feature;
        }
      }
    }

    /// <summary>
    /// Gets or sets the type of the additional coverage.
    /// </summary>
    /// <value>The type of the additional coverage.</value>
    public AdditionalCovType AdditionalCoverageType
    {
      get
      {
        // This reads the field directly with no lazy creation, so it needs an additional coverage
        // to be attached first.
        return _addlCoverage.AdditionalCoverageType;
      }
      set
      {
        _addlCoverage.AdditionalCoverageType = value;
      }
    }

    /// <summary>
    /// Returns True if this model instance shows Additional Amount of Insurance.
    /// </summary>
    public bool ShowAdditionalAmountOfInsurance
    {
      get
      {
        return CovOptItemType == CovOptionItemType.AdditionalCoverage;
      }
    }

    /// <summary>
    /// Gets or sets the est data coverage option types.
    /// </summary>
    /// <value>The est data coverage option types.</value>
    public ObservableCollection<string> EstDataCoverageOptionTypes { get; set; }

    /// <summary>
    /// Gets or sets the label option item.
    /// </summary>
    /// <value>The label option item.</value>
    public string LabelOptionItem { get; set; }
  }
}
