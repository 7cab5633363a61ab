using System.Collections.Generic;
using System.Windows;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.MP.ProjCalcFormula.Model;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjCalcFormula.Presenter {
  /// <summary>
  /// Presenter for the load-bearing stud wall screen: every property reads and writes straight
  /// through to the FormulaStudLoadBearingModel, so the model stays the only store of these values.
  /// </summary>
  public class FormulaStudLoadBearingPresenter : BaseFormulaControlPresenter {
    #region Constructor
    /// <summary>
    /// The model must be a FormulaStudLoadBearingModel, because each property casts _model to that
    /// type and would throw InvalidCastException for any other model.
    /// </summary>
    public FormulaStudLoadBearingPresenter([NotNull] FormulaStudLoadBearingModel model)
      : base(model) {
      // Model changes are routed to the base OnChange so bound views refresh; the subscription is
      // never removed, so the model keeps this presenter alive as long as the model lives.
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
    /// Gets or sets boolean that determines whether headers are to be used on wall
    /// </summary>
    public bool UseHeaders {
      // Setting this writes to the model, and any refresh comes back through the model's
      // PropertyChanged event, not from this setter.
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).UseHeaders; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).UseHeaders = value; }
    }
    ///<summary>
    /// Gets or sets integer that determines number of top plates in walls
    /// </summary>
    public int TopPlates {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).TopPlates; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).TopPlates = value; }
    }
    /// <summary>
    /// Wall length
    /// </summary>
    public double WallLength {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).WallLength; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).WallLength = value; }
    }
    ///<summary>
    /// Gets or sets a double that defines stud length
    /// </summary>
    public double StudLength {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).StudLength; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).StudLength = value; }
    }
    ///<summary>
    /// Gets or sets Quantity
    /// </summary>
    public int Quantity {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).Quantity; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).Quantity = value; }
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
      // The list comes from the model; replacing it here replaces the model's list, so the
      // selected value should stay one of its items.
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).StudCentersCBSource; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).StudCentersCBSource = value; }
    }

    ///<summary>
    /// Selected value for current Stud Center
    /// </summary>
    public double StudCentersCBSelectedValue {
      // This value is kept as a double taken from the list items, so it should match an entry in
      // StudCentersCBSource.
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).StudCentersCBSelectedValue; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).StudCentersCBSelectedValue = value; }
    }
    ///<summary>
    /// List of Stud Widths
    /// </summary>
    public List<XPertItemsSource> StudWidthCBSource {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).StudWidthCBSource; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).StudWidthCBSource = value; }
    }

    ///<summary>
    /// Selected value for current Stud Width
    /// </summary>
    public double StudWidthCBSelectedValue {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).StudWidthCBSelectedValue; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).StudWidthCBSelectedValue = value; }
    }

    ///<summary>
    /// List of Header Widths
    /// </summary>
    public List<XPertItemsSource> HeaderWidthCBSource {
      // The header lists and values here exist only on the load-bearing screen; the non-bearing
      // presenter has no headers.
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).HeaderWidthCBSource; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).HeaderWidthCBSource = value; }
    }

    ///<summary>
    /// Selected value for current Header Width
    /// </summary>
    public double HeaderWidthCBSelectedValue {
      // This value should match an entry in HeaderWidthCBSource, in the same way as the stud
      // selections.
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).HeaderWidthCBSelectedValue; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).HeaderWidthCBSelectedValue = value; }
    }

    ///<summary>
    /// List of Header Thicknesses
    /// </summary>
    public List<XPertItemsSource> HeaderThicknessCBSource {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).HeaderThicknessCBSource; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).HeaderThicknessCBSource = value; }
    }

    ///<summary>
    /// Selected value for current Header Thickness
    /// </summary>
    public double HeaderThicknessCBSelectedValue {
      [NotNull]
      get { return ( ( FormulaStudLoadBearingModel ) _model ).HeaderThicknessCBSelectedValue; }
      [NotNull]
      set { ( ( FormulaStudLoadBearingModel ) _model ).HeaderThicknessCBSelectedValue = value; }
    }
    #endregion
  }
}
