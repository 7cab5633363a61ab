/*
 * Wraps a FormulaGableWithWasteModel so a view can read and edit its lengths, widths, bundle count
 * and tie-in flags through a presenter derived from BaseFormulaControlPresenter. The constructor
 * hands the model to the base class and subscribes to the model's PropertyChanged, so each change
 * the model reports is passed by name to the inherited OnChange. Every property goes straight to
 * the model on each access and keeps no copy of its own. The two tie-in flags can be set here,
 * while AreBothTieInRoofs can only be read.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    public class FormulaGableWithWastePresenter : BaseFormulaControlPresenter
    {
        public FormulaGableWithWastePresenter([NotNull] FormulaGableWithWasteModel model)
            : base(model)
        {
            // Nothing in this class unsubscribes, so the model's event keeps a reference to this
            // presenter for as long as the model keeps the handler.
            model.PropertyChanged += OnChanged;
        }

        /// <summary>
        /// Passes the model's property name, unchanged, to the inherited OnChange.
        /// </summary>
        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// Each property below casts _model to FormulaGableWithWasteModel on every access, so a
        /// read always shows the model's current value; the cast throws InvalidCastException if
        /// _model holds any other type.
        /// </summary>
        public double Roof1Length
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof1Length; }
            set { ((FormulaGableWithWasteModel)_model).Roof1Length = value; }
        }

        public double Rafter1Length
        {
            get { return ((FormulaGableWithWasteModel)_model).Rafter1Length; }
            set { ((FormulaGableWithWasteModel)_model).Rafter1Length = value; }
        }

        public double Rafter2Length
        {
            get { return ((FormulaGableWithWasteModel)_model).Rafter2Length; }
            set { ((FormulaGableWithWasteModel)_model).Rafter2Length = value; }
        }

        public double Roof2Length
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof2Length; }
            set { ((FormulaGableWithWasteModel)_model).Roof2Length = value; }
        }

        public double Roof2Width
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof2Width; }
            set { ((FormulaGableWithWasteModel)_model).Roof2Width = value; }
        }


        public double Roof2RafterLength
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof2RafterLength; }
            set { ((FormulaGableWithWasteModel)_model).Roof2RafterLength = value; }
        }

        public double Roof3Length
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof3Length; }
            set { ((FormulaGableWithWasteModel)_model).Roof3Length = value; }
        }

        public double Roof3Width
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof3Width; }
            set { ((FormulaGableWithWasteModel)_model).Roof3Width = value; }
        }

        public double Roof3RafterLength
        {
            get { return ((FormulaGableWithWasteModel)_model).Roof3RafterLength; }
            set { ((FormulaGableWithWasteModel)_model).Roof3RafterLength = value; }
        }

        public double Bundles
        {
            get { return ((FormulaGableWithWasteModel)_model).Bundles; }
            set { ((FormulaGableWithWasteModel)_model).Bundles = value; }
        }

        public bool IsTieInRoof
        {
            get { return ((FormulaGableWithWasteModel)_model).IsTieInRoof; }
            set { ((FormulaGableWithWasteModel)_model).IsTieInRoof = value; }
        }

        public bool IsSecondTieInRoof
        {
            get { return ((FormulaGableWithWasteModel)_model).IsSecondTieInRoof; }
            set { ((FormulaGableWithWasteModel)_model).IsSecondTieInRoof = value; }
        }

        /// <summary>
        /// There is no setter, so the presenter cannot change this value; it comes entirely from
        /// the model.
        /// </summary>
        public bool AreBothTieInRoofs
        {
            get { return ((FormulaGableWithWasteModel)_model).AreBothTieInRoofs; }
        }

        /// <summary>
        /// Name uses _model without a cast, so it needs only the declared type of _model and not
        /// FormulaGableWithWasteModel.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }
    }
}
