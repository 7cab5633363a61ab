/*
 * Connects a view to a mansard roof model. Each property reads or writes the matching member of
 * FormulaMansardRoofModel through a cast of the inherited _model, and the presenter keeps no
 * state. Changes reported by the model's PropertyChanged, subscribed in the constructor, are
 * forwarded by name to the inherited OnChange. The values cover the overall footprint, the upper
 * roof, the rafter length, bundles and waste.
 */
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>
    /// Mansard Roof Formula View Presenter
    /// </summary>
    public class FormulaMansardRoofPresenter : BaseFormulaControlPresenter
    {
        public FormulaMansardRoofPresenter([NotNull] FormulaMansardRoofModel model)
            : base(model)
        {
            // Forwards the model's change notices from construction onward.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        public double Length
        {
            get { return ((FormulaMansardRoofModel) _model).Length; }
            set
            {
                ((FormulaMansardRoofModel) _model).Length = value;
            }
        }

        public double Width
        {
            get { return ((FormulaMansardRoofModel)_model).Width; }
            set
            {
                ((FormulaMansardRoofModel) _model).Width = value;
            }
        }

        /// <summary>
        /// Upper roof length and width are separate model members from Length and Width, and each
        /// is passed through on its own.
        /// </summary>
        public double UpperRoofLength
        {
            get { return ((FormulaMansardRoofModel)_model).UpperRoofLength; }
            set
            {
                ((FormulaMansardRoofModel) _model).UpperRoofLength = value;
            }
        }

        public double UpperRoofWidth
        {
            get { return ((FormulaMansardRoofModel)_model).UpperRoofWidth; }
            set
            {
                ((FormulaMansardRoofModel) _model).UpperRoofWidth = value;
            }
        }

        /// <summary>
        /// RafterLength here maps to the model member of the same name.
        /// </summary>
        public double RafterLength
        {
            get { return ((FormulaMansardRoofModel)_model).RafterLength; }
            set
            {
                ((FormulaMansardRoofModel) _model).RafterLength = value;
            }
        }

        /// <summary>
        /// Bundles is an int here, unlike the double in the hip roof presenter, so only whole
        /// counts pass through.
        /// </summary>
        public int Bundles
        {
            get { return ((FormulaMansardRoofModel)_model).Bundles; }
            set
            {
                ((FormulaMansardRoofModel) _model).Bundles = value;
            }
        }

        /// <summary>
        /// Waste is stored only in the model and is written without any range check.
        /// </summary>
        public double Waste
        {
            get { return ((FormulaMansardRoofModel) _model).Waste; }
            set
            {
                ((FormulaMansardRoofModel) _model).Waste = value;
            }
        }

        /// <summary>
        /// Name needs no cast and may be null.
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
