using System.Collections.Generic;
using System.Windows;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjCalcFormula.Model;
using Core.Sys;

namespace Ixrerio.MP.ProjCalcFormula.Presenter {
  /// <summary>
  /// Presenter for the non-bearing stud wall screen. It mirrors the load-bearing presenter but has
  /// no UseHeaders or header lists, and every property passes straight through to the model.
  /// </summary>
  public class FormulaStudNonBearingPresenter : BaseFormulaControlPresenter {
    #region Constructor
    /// <summary>
    /// The model must be a FormulaStudNonBearingModel, because every property casts _model to that
    /// type.
    /// </summary>
    public FormulaStudNonBearingPresenter([NotNull] FormulaStudNonBearingModel model)
      : base(model) {
      // Model changes are sent on to the base OnChange, and this presenter does not unsubscribe.
      model.PropertyChanged += this.OnChanged;
    }
    /// <summary>
    /// Handler that forwards the changed property name to the base class unchanged.
    /// </summary>
    private void OnChanged([NotNull] string name) {
      base.OnChange ( name );
    }

    #endregion

    #region Properties
    ///<summary>
    /// Gets or sets integer that determines number of top plates in walls
    /// </summary>
    public int TopPlates {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).TopPlates; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).TopPlates = value; }
    }
    /// <summary>
    /// Wall length
    /// </summary>
    public double WallLength {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).WallLength; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).WallLength = value; }
    }
    ///<summary>
    /// Gets or sets a double that defines stud length
    /// </summary>
    public double StudLength {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).StudLength; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).StudLength = value; }
    }
    ///<summary>
    /// Gets or sets Quantity
    /// </summary>
    public int Quantity {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).Quantity; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).Quantity = value; }
    }
    /// <summary>
    /// Name
    /// </summary>
    [CanBeNull]
    public string Name {
      get { return _model.Name; }
      set { _model.Name = value; }
    }
    ///<summary>
    /// List of Stud Centers
    /// </summary>
    public List<XPertItemsSource> StudCentersCBSource {
      // The list and its selected value come from the model, so the selected value should stay one
      // of the list's items.
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).StudCentersCBSource; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).StudCentersCBSource = value; }
    }

    ///<summary>
    /// Selected value for current Stud Center
    /// </summary>
    public double StudCentersCBSelectedValue {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).StudCentersCBSelectedValue; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).StudCentersCBSelectedValue = value; }
    }
    ///<summary>
    /// List of Stud Widths
    /// </summary>
    public List<XPertItemsSource> StudWidthCBSource {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).StudWidthCBSource; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).StudWidthCBSource = value; }
    }

    ///<summary>
    /// Selected value for current Stud Width
    /// </summary>
    public double StudWidthCBSelectedValue {
      [NotNull]
      get { return ( ( FormulaStudNonBearingModel ) _model ).StudWidthCBSelectedValue; }
      [NotNull]
      set { ( ( FormulaStudNonBearingModel ) _model ).StudWidthCBSelectedValue = value; }
    }
    #endregion
  }
}
