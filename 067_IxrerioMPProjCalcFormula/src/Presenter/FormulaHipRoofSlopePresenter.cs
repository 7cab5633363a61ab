/*
 * Connects a view to a hip roof slope model. It keeps no values of its own: each property reads or
 * writes the same-named member of the inherited _model, cast to FormulaHipRoofSlopeModel. Change
 * notices flow the other way. The constructor subscribes to the model's PropertyChanged, and each
 * reported property name is handed to the inherited OnChange. Initialized passes a formula string
 * straight to the model so it can load its data. Up to three roofs are described, each by a
 * length, width and rise, along with waste, bundles and two tie-in flags.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>
    /// Hip Roof Slope Formula View Presenter
    /// </summary>
    public class FormulaHipRoofSlopePresenter : BaseFormulaControlPresenter
    {
        /// <summary>
        /// The model comes in as the concrete hip roof type so the subscription below can use it.
        /// Every cast of _model in this class expects that same type and throws
        /// InvalidCastException if _model holds anything else.
        /// </summary>
        public FormulaHipRoofSlopePresenter([NotNull] FormulaHipRoofSlopeModel model)
            : base(model)
        {
            // Subscribing here forwards the model's change notices from the moment the presenter
            // is built.
            model.PropertyChanged += OnChanged;
        }

        /// <summary>
        /// Load data from formula.
        /// </summary>
        /// <param name="formula">Formula.</param>
        public void Initialized([NotNull] string formula)
        {
            ((FormulaHipRoofSlopeModel) _model).Initialized(formula);
        }

        /// <summary>
        /// Adapts the model's name-only event to the inherited OnChange and passes the property
        /// name through unchanged.
        /// </summary>
        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        /// <summary>
        /// Waste lives only in the model. The setter writes it, raises no notice itself and does no
        /// range check.
        /// </summary>
        public double Waste
        {
            get { return ((FormulaHipRoofSlopeModel) _model).Waste; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Waste = value;
            }
        }

        /// <summary>
        /// Roofs 1, 2 and 3 each have length, width and rise properties that map one-to-one onto
        /// the model, with no unit conversion or validation in between.
        /// </summary>
        public double Roof1Length
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof1Length; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof1Length = value;
            }
        }
        public double Roof1Width
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof1Width; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof1Width = value;
            }
        }
        public double Roof1Rise
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof1Rise; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof1Rise = value;
            }
        }

        public double Roof2Length
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof2Length; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof2Length = value;
            }
        }
        public double Roof2Width
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof2Width; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof2Width = value;
            }
        }
        public double Roof2Rise
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof2Rise; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof2Rise = value;
            }
        }

        public double Roof3Length
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof3Length; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof3Length = value;
            }
        }
        public double Roof3Width
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof3Width; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof3Width = value;
            }
        }
        public double Roof3Rise
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Roof3Rise; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Roof3Rise = value;
            }
        }

        /// <summary>
        /// Bundles is a double here and is passed to and from the model as is.
        /// </summary>
        public double Bundles
        {
            get { return ((FormulaHipRoofSlopeModel)_model).Bundles; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).Bundles = value;
            }
        }

        /// <summary>
        /// The two tie-in flags can be set from the view.
        /// </summary>
        public bool IsTieInRoof
        {
            get { return ((FormulaHipRoofSlopeModel)_model).IsTieInRoof; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).IsTieInRoof = value;
            }
        }

        public bool IsSecondTieInRoof
        {
            get { return ((FormulaHipRoofSlopeModel)_model).IsSecondTieInRoof; }
            set
            {
                ((FormulaHipRoofSlopeModel) _model).IsSecondTieInRoof = value;
            }
        }

        /// <summary>
        /// AreBothTieInRoofs is read-only in this class, so its value can only come from the model.
        /// </summary>
        public bool AreBothTieInRoofs
        {
            get { return ((FormulaHipRoofSlopeModel)_model).AreBothTieInRoofs; }
        }

        /// <summary>
        /// The view can read whether the model reports a default waste, but it cannot set it
        /// through this presenter.
        /// </summary>
        public bool UserDefaultWaste
        {
            get { return ((FormulaHipRoofSlopeModel)_model).UserDefaultWaste; }
        }

        /// <summary>
        /// Name goes through the untyped _model, so it needs no cast, and it may be null.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set
            {
                _model.Name = value;
            }
        }
    }
}
