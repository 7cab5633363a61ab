/*
 * Connects a view to a joist board-feet model. Each property is passed through to
 * FormulaJoistBoardFeetModel, and the presenter itself stores nothing and checks nothing. The
 * names shown to the view differ from the model's: RoofLength maps to Length, RafterLength maps to
 * Width, and the RafterCenter pair maps to the JoistCenter pair. Model change notices arrive
 * through PropertyChanged, subscribed in the constructor, and their property names go to the
 * inherited OnChange.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>
    /// Joist Board Feet Formula Control Presenter
    /// </summary>
    public class FormulaJoistBoardFeetPresenter : BaseFormulaControlPresenter
    {
        public FormulaJoistBoardFeetPresenter([NotNull] FormulaJoistBoardFeetModel model)
            : base(model)
        {
            // Forwards the model's changes from construction onward. The handler receives only the
            // name of the changed property.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// Reads and writes the model's Length, so RoofLength and the model's Length are always the
        /// same value.
        /// </summary>
        public double RoofLength
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel) _model).Length; }
            [NotNull]
            set { ((FormulaJoistBoardFeetModel)_model).Length = value; }
        }

        /// <summary>
        /// Reads and writes the model's Width, not a member named RafterLength.
        /// </summary>
        public double RafterLength
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel)_model).Width; }
            [NotNull]
            set { ((FormulaJoistBoardFeetModel)_model).Width = value; }
        }

        public int Quantity
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel)_model).Quantity; }
            [NotNull]
            set { ((FormulaJoistBoardFeetModel)_model).Quantity = value; }
        }

        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        /// <summary>
        /// Returns the list the model's getter returns, without copying it, and assigns a new list
        /// straight to the model.
        /// </summary>
        public List<XPertItemsSource> RafterCenterCBSource
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel)_model).JoistCenterCBSource; }
            [NotNull]
            set { ((FormulaJoistBoardFeetModel)_model).JoistCenterCBSource = value; }
        }

        /// <summary>
        /// This is the model's JoistCenterCBSelectedValue. It is a double and is not checked here
        /// against the entries of the source list.
        /// </summary>
        public double RafterCenterCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel) _model).JoistCenterCBSelectedValue; }
            [NotNull]
            set
            {
                ((FormulaJoistBoardFeetModel)_model).JoistCenterCBSelectedValue = value;
            }
        }

        /// <summary>
        /// The joist width list and its selected value pass straight through under the model's own
        /// names.
        /// </summary>
        public List<XPertItemsSource> JoistWidthCBSource
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel)_model).JoistWidthCBSource; }
            [NotNull]
            set { ((FormulaJoistBoardFeetModel)_model).JoistWidthCBSource = value; }
        }

        public double JoistWidthCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaJoistBoardFeetModel)_model).JoistWidthCBSelectedValue; }
            [NotNull]
            set
            {
                ((FormulaJoistBoardFeetModel)_model).JoistWidthCBSelectedValue = value;
            }
        }
    }
}
