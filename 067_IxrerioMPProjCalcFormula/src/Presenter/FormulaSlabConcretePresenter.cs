/*
 * Exposes a concrete-slab model's length, width, thickness and name as properties, each reading
 * and writing straight through to the model. The presenter holds no values itself. Model change
 * notifications are handed by property name to the base presenter's OnChange.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  public class FormulaSlabConcretePresenter : BaseFormulaControlPresenter
  {
    #region public constructors

    public FormulaSlabConcretePresenter([NotNull] FormulaSlabConcreteModel model)
      : base(model)
    {
      model.PropertyChanged += OnChanged;
    }

    #endregion

    #region public properties

    public double Length
    {
      // Each accessor casts the base-typed _model. The cast succeeds because the constructor
      // accepts only a FormulaSlabConcreteModel.
      get { return ((FormulaSlabConcreteModel)_model).Length; }
      set { ((FormulaSlabConcreteModel)_model).Length = value; }
    }

    public double Width
    {
      get { return ((FormulaSlabConcreteModel)_model).Width; }
      set { ((FormulaSlabConcreteModel)_model).Width = value; }
    }

    public double Thickness
    {
      get { return ((FormulaSlabConcreteModel)_model).Thickness; }
      set { ((FormulaSlabConcreteModel)_model).Thickness = value; }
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
      base.OnChange(name);
    }

    #endregion
  }
}
