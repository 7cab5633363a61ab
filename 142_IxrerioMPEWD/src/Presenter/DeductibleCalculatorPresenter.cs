using System.Collections.ObjectModel;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.Features;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
  public class DeductibleCalculatorPresenter : Core.Sys.PresenterDialog<IDeductibleCalculatorModel>
  {
    public DeductibleCalculatorPresenter([NotNull] IDeductibleCalculatorModel model, [NotNull] DeductibleFeatures deductibleFeatures) : base(model)
    {
      DeductibleFeatures = deductibleFeatures;
      FillDeductibleComboBox();
      // Only without both the lawsuit-release feature and available credit does the effective
      // deductible simply follow the policy deductible.
      _noDeductibleCreditFeaturesInUse = !_model.ED.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.JalterelLawsuitRelease) && !_model.ShouldShowAvailableDeductibleCredit();
    }

    public override void Initialized()
    {
    }

    public override bool OnClosing()
    {
      // The model is updated before the base close handling runs, which decides whether closing
      // goes ahead.
      _model.UpdateAfterDeductibleCalculatorCloses();
      return base.OnClosing();
    }

    public double PolicyDeductible
    {
      get
      {
        return _model.PolicyDeductibleValue;
      }
      set
      {
        _model.PolicyDeductibleValue = value;
        // When credit features are in use, the effective deductible is left to the model to derive
        // from the policy amount and credit.
        if (_noDeductibleCreditFeaturesInUse)
        {
          _model.DeductibleValue = value;
        }

        OnChange("PolicyDeductible");
        OnChange("EffectiveDeductible");
      }
    }

    public double AvailableDeductibleCredit
    {
      get
      {
        return _model.AvailableDeductibleCreditValue;
      }
    }

    public double AppliedDeductibleCredit
    {
      get
      {
        return _model.DeductibleCreditValue;
      }

      set
      {
        _model.DeductibleCreditValue = value;
        OnChange("AppliedDeductibleCredit");
        OnChange("EffectiveDeductible");
      }
    }

    public double EffectiveDeductible
    {
      get
      {
        return _model.DeductibleValue;
      }

      set
      {
        _model.DeductibleValue = value;
        OnChange("EffectiveDeductible");
      }
    }

#if false // No caller; 124's DeductibleLabel takes a Jalterel IGeneralDataProvider, which EstData does not give (063's Xm8GeneralDataProvider stays out).
    public string DeductibleCreditDisplayString
    {
      get
      {
        return DeductibleLabel.GetDeductibleCreditLabel(_model.ED.GetGeneralDataProvider(), false);
      }
    }

    public string DeductibleCreditAvailableDisplayString
    {
      get
      {
        return DeductibleLabel.GetDeductibleCreditAvailableLabel(_model.ED.GetGeneralDataProvider());
      }
    }
#endif

    [NotNull]
    public DeductibleFeatures DeductibleFeatures { get; }

    public bool ShowAvailableCredit
    {
      get
      {
        return DeductibleFeatures == DeductibleFeatures.DeductibleCreditWithAvailable;
      }
    }

    public bool ShowDeductibleCredit
    {
      get
      {
        return DeductibleFeatures != DeductibleFeatures.Default;
      }
    }

    public bool IsDeductibleChoicesVisible
    {
      get
      {
        return _model.ED.EstimateDoc.Adm.CoverageLossInfo.DeductChoices.Count > 0;
      }
    }

    [NotNull]
    public ObservableCollection<DeductibleChoice> DeductibleChoices
    {
      get
      {
        return _model.DeductibleChoices;
      }

      set
      {
        _model.DeductibleChoices = value;
        OnChange(() => DeductibleChoices);
      }
    }

    public int DeductibleChoicesSelectedIndex
    {
      get
      {
        return _model.DeductibleChoicesSelectedIndex;
      }

      set
      {
        _model.DeductibleChoicesSelectedIndex = value;

        OnChange(() => DeductibleChoicesSelectedIndex);
        // Index changes made while the list is being built are not treated as a user's choice and
        // leave the deductible unchanged.
        if (_buildingDeductibleChoicesList == false)
        {
          HandleDeductibleChoicesSelectionChanged();
        }
      }
    }

    /// <summary>
    /// Each preset choice from the coverage info is listed, followed by one extra "specify amount"
    /// entry with amount 0 and the custom flag set; e.g. two presets give three items. The list
    /// then starts with no selection.
    /// </summary>
    private void FillDeductibleComboBox()
    {
      _buildingDeductibleChoicesList = true;
      DeductChoicesDoc deductChoices = _model.ED.EstimateDoc.Adm.CoverageLossInfo.DeductChoices;

      DeductibleChoices = new ObservableCollection<DeductibleChoice>();
      foreach (DeductChoiceDoc nextDeductChoice in deductChoices)
      {
        DeductibleChoices.Add(new DeductibleChoice(nextDeductChoice.Description, nextDeductChoice.Amount, false));
      }

      DeductibleChoices.Add(new DeductibleChoice(RS.SPECIFY_AMOUNT, 0.0, true));

      OnChange(() => IsDeductibleChoicesVisible);

      DeductibleChoicesSelectedIndex = -1;

      _buildingDeductibleChoicesList = false;
    }

    private void HandleDeductibleChoicesSelectionChanged()
    {
      if (DeductibleChoices != null && DeductibleChoicesSelectedIndex >= 0 && (DeductibleChoices.Count > DeductibleChoicesSelectedIndex))
      {
        // The policy deductible is set only when the chosen amount differs from the current
        // effective deductible, as judged by SysMath.CompareDoubles.
        int compareResult = Jalterel.Core.Calculations.SysMath.CompareDoubles(EffectiveDeductible, DeductibleChoices[DeductibleChoicesSelectedIndex].Amount);
        if (compareResult != 0)
        {
          PolicyDeductible = DeductibleChoices[DeductibleChoicesSelectedIndex].Amount;
        }
      }
    }

    private bool _buildingDeductibleChoicesList;
    private readonly bool _noDeductibleCreditFeaturesInUse;
  }
}
