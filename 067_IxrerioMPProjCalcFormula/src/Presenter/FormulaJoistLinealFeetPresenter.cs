/*
 * Connects a view to a joist lineal-feet model. Every property reads or writes
 * FormulaJoistLinealFeetModel and holds nothing in the presenter. As in the board-feet presenter,
 * RoofLength maps to the model's Length, RafterLength to Width and the RafterCenter pair to
 * JoistCenter. The constructor subscribes to the model's PropertyChanged, and each reported name
 * is passed on to the inherited OnChange.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>
    /// Joist Lineal Feet Formula Control Presenter
    /// </summary>
    public class FormulaJoistLinealFeetPresenter : BaseFormulaControlPresenter
    {
        public FormulaJoistLinealFeetPresenter([NotNull] FormulaJoistLinealFeetModel model)
            : base(model)
        {
            // Subscribing in the constructor links the model's notices to this presenter for as
            // long as the model raises them.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// Maps to the model's Length.
        /// </summary>
        public double RoofLength
        {
            [NotNull]
            get { return ((FormulaJoistLinealFeetModel) _model).Length; }
            [NotNull]
            set { ((FormulaJoistLinealFeetModel)_model).Length = value; }
        }

        /// <summary>
        /// Maps to the model's Width.
        /// </summary>
        public double RafterLength
        {
            [NotNull]
            get { return ((FormulaJoistLinealFeetModel)_model).Width; }
            [NotNull]
            set { ((FormulaJoistLinealFeetModel)_model).Width = value; }
        }

        public int Quantity
        {
            [NotNull]
            get { return ((FormulaJoistLinealFeetModel)_model).Quantity; }
            [NotNull]
            set { ((FormulaJoistLinealFeetModel)_model).Quantity = value; }
        }

        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        /// <summary>
        /// Returns the model's list without copying it. Unlike the board-feet presenter, this one
        /// offers no joist width list.
        /// </summary>
        public List<XPertItemsSource> RafterCenterCBSource
        {
            [NotNull]
            get { return ((FormulaJoistLinealFeetModel) _model).JoistCenterCBSource; }
            [NotNull]
            set { ((FormulaJoistLinealFeetModel)_model).JoistCenterCBSource = value; }
        }

        public double RafterCenterCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaJoistLinealFeetModel) _model).JoistCenterCBSelectedValue; }
            [NotNull]
            set
            {
                ((FormulaJoistLinealFeetModel)_model).JoistCenterCBSelectedValue = value;
            }
        }
    }
}
