using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
  /// <summary>
  /// Generic Formula Presenter
  /// </summary>
  public abstract class GenericFormulaPresenter : BaseFormulaControlPresenter
  {
    #region private fields

    private IList<FormulaVariableItem> _formulaItems;

    #endregion

    /// <summary>
    /// GenericFormulaPresenter
    /// </summary>
    /// <param name="model"></param>
    protected GenericFormulaPresenter([NotNull] BaseFormulaControlModel model)
      : base(model)
    {
      // Two grid columns by default; derived panels may change this.
      Columns = 2;
    }

    #region public virtual methods

    /// <summary>
    /// Focus changed
    /// </summary>
    /// <param name="item"></param>
    public virtual void FocusedItemChanged([CanBeNull] FormulaVariableItem item)
    {
      if (item == null)
      {
        // With no field focused, three empty lines clear the diagram guides and the status text is
        // cleared.
        Lines = new List<LineDefinition> { new LineDefinition(), new LineDefinition(), new LineDefinition() };
        StatusBar = string.Empty;
      }
    }

    #endregion

    #region public properties

    /// <summary>
    /// Title
    /// </summary>
    [NotNull]
    public abstract string Title { get; }

    /// <summary>
    /// Name
    /// </summary>
    [NotNull]
    public string Name { get { return _model.Name; } set { _model.Name = value; } }

    /// <summary>
    /// Col Count
    /// </summary>
    public int Columns { get; protected set; }

    /// <summary>
    ///   Information about the Formula
    /// </summary>
    [NotNull]
    public IList<FormulaVariableItem> FormulaItems
    {
      get { return _formulaItems; }
      protected set { _formulaItems = value; }
    }

    #endregion
  }
}
