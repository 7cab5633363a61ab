/*
 * Presents a board-feet formula model to its view. The constructor hands the model to the base
 * presenter and subscribes to the model's PropertyChanged. Each property reads or writes straight
 * through to the model, so the presenter keeps no values of its own. Every accessor casts the
 * base's _model to FormulaBoardFeetUIModel, which holds as long as _model is the model passed in.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using Core.Sys;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaBoardFeetUIPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaBoardFeetControl.</summary>
        public FormulaBoardFeetUIPresenter([NotNull] FormulaBoardFeetUIModel model)
            : base(model) { model.PropertyChanged += OnChanged; }

        /// <summary>
        /// Receives a changed property's name from the model and passes it unchanged to the base
        /// OnChange.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Length (inches).</summary>
        public double Length { get { return ((FormulaBoardFeetUIModel)_model).Length; } set { ((FormulaBoardFeetUIModel)_model).Length = value; } }

        /// <summary>Width (inches).</summary>
        public double Width { get { return ((FormulaBoardFeetUIModel)_model).Width; } set { ((FormulaBoardFeetUIModel)_model).Width = value; } }

        /// <summary>Thickness (inches).</summary>
        public double Thickness { get { return ((FormulaBoardFeetUIModel)_model).Thickness; } set { ((FormulaBoardFeetUIModel)_model).Thickness = value; } }

        /// <summary>Quantity [piece].</summary>
        public int Quantity { get { return ((FormulaBoardFeetUIModel)_model).Quantity; } set { ((FormulaBoardFeetUIModel)_model).Quantity = value; } }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return ((FormulaBoardFeetUIModel)_model).Name; } set { ((FormulaBoardFeetUIModel)_model).Name = value; } }
    }
}
