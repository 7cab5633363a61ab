/*
 * Exposes a conical-roof model's bundles, waste, length, diameter and name as properties, each
 * passing straight through to the model. The presenter keeps no values of its own. Model change
 * notifications are handed by property name to the base presenter's OnChange.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  public class FormulaRoofConicalPresenter : BaseFormulaControlPresenter
  {
    #region public constructors

    public FormulaRoofConicalPresenter([NotNull] FormulaRoofConicalModel model)
      : base(model)
    {
      model.PropertyChanged += OnChanged;
    }

    #endregion

    #region public properties

    public double Bundles
    {
      // _model is typed as the base model, so each accessor casts it. The cast holds because the
      // constructor only accepts a FormulaRoofConicalModel.
      get { return ((FormulaRoofConicalModel)_model).Bundles; }
      set { ((FormulaRoofConicalModel)_model).Bundles = value; }
    }

    public double Waste
    {
      get { return ((FormulaRoofConicalModel)_model).Waste; }
      set { ((FormulaRoofConicalModel)_model).Waste = value; }
    }

    public double Length
    {
      get { return ((FormulaRoofConicalModel)_model).Length; }
      set { ((FormulaRoofConicalModel)_model).Length = value; }
    }

    public double Diameter
    {
      get { return ((FormulaRoofConicalModel)_model).Diameter; }
      set { ((FormulaRoofConicalModel)_model).Diameter = value; }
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
      // Passes the model's property name on unchanged, so the base reacts to the same names the
      // model raises.
      base.OnChange(name);
    }

    #endregion
  }
}
