/*
 * Presents a column formula model to its view. The base presenter gets the model, and the
 * constructor subscribes to the model's PropertyChanged. Every dimension, quantity and name
 * property passes through to the model, so a value set here is read back only from the model. The
 * casts of _model to FormulaColumnUIModel rely on _model being the model given to the constructor;
 * any other type would throw InvalidCastException.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaColumnUIPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaColumnControl.</summary>
        public FormulaColumnUIPresenter([NotNull] FormulaColumnUIModel model)
            : base(model) { model.PropertyChanged += OnChanged; }

        /// <summary>
        /// Forwards each name the model reports to the base OnChange, without filtering or
        /// renaming, so the base sees the model's own property names.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Length (inches).</summary>
        public double Length { get { return ((FormulaColumnUIModel)_model).Length; } set { ((FormulaColumnUIModel)_model).Length = value; } }

        /// <summary>Width (inches).</summary>
        public double Width { get { return ((FormulaColumnUIModel)_model).Width; } set { ((FormulaColumnUIModel)_model).Width = value; } }

        /// <summary>Thickness (inches).</summary>
        public double Thickness { get { return ((FormulaColumnUIModel)_model).Thickness; } set { ((FormulaColumnUIModel)_model).Thickness = value; } }

        /// <summary>Diameter (inches).</summary>
        public double Diameter { get { return ((FormulaColumnUIModel)_model).Diameter; } set { ((FormulaColumnUIModel)_model).Diameter = value; } }

        /// <summary>Height (inches).</summary>
        public double Height { get { return ((FormulaColumnUIModel)_model).Height; } set { ((FormulaColumnUIModel)_model).Height = value; } }

        /// <summary>Quantity [piece].</summary>
        public int Quantity { get { return ((FormulaColumnUIModel)_model).Quantity; } set { ((FormulaColumnUIModel)_model).Quantity = value; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return ((FormulaColumnUIModel)_model).Name; } set { ((FormulaColumnUIModel)_model).Name = value; } }
    }
}
