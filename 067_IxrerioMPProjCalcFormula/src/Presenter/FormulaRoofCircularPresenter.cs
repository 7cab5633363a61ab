/*
 * Exposes a circular-roof model's bundles, waste, diameter and name as properties, each reading
 * and writing straight through to the model. The presenter adds no state of its own. Model change
 * notifications are passed by property name to the base presenter's OnChange.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  public class FormulaRoofCircularPresenter : BaseFormulaControlPresenter
  {
    #region public constructors

    public FormulaRoofCircularPresenter([NotNull] FormulaRoofCircularModel model)
      : base(model)
    {
      model.PropertyChanged += OnChanged;
    }

    #endregion

    #region public properties

    public double Bundles
    {
      // _model is held as the base type, so every accessor casts it. The constructor's parameter
      // type is what makes this cast succeed.
      get { return ((FormulaRoofCircularModel)_model).Bundles; }
      set { ((FormulaRoofCircularModel)_model).Bundles = value; }
    }

    public double Waste
    {
      // The presenter's Waste maps onto the model's RcirWaste property, so a binding to Waste
      // edits RcirWaste.
      get { return ((FormulaRoofCircularModel)_model).RcirWaste; }
      set { ((FormulaRoofCircularModel)_model).RcirWaste = value; }
    }

    public double Diameter
    {
      get { return ((FormulaRoofCircularModel)_model).Diameter; }
      set { ((FormulaRoofCircularModel)_model).Diameter = value; }
    }

    /// <summary>
    /// Name
    /// </summary>
    [CanBeNull]
    public string Name
    {
      get { return _model.Name; }
      set { _model.Name = value; }
    }

    #endregion

    #region private methods

    private void OnChanged([NotNull] string name)
    {
      // Forwards the changed property's name unchanged, so the base sees the model's own property
      // names.
      base.OnChange(name);
    }

    #endregion
  }
}
