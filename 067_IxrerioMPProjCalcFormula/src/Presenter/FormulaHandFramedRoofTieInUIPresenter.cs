/*
 * Wraps a FormulaHandFramedRoofTieInUIModel so a view can edit two roofs side by side: a first
 * roof with RoofLength, RafterLength and Quantity, and a second roof with Roof2Length,
 * Roof2FasciaLength, Roof2RafterLength and Quantity2. Each roof has its own pair of
 * list-and-selected-value properties for rafter width and rafter centres. The constructor gives
 * the model to the base presenter and subscribes to PropertyChanged, so every named change the
 * model raises goes to the inherited OnChange. All properties read or write the model on each
 * access and keep no state here.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    public class FormulaHandFramedRoofTieInUIPresenter : BaseFormulaControlPresenter
    {
        public FormulaHandFramedRoofTieInUIPresenter([NotNull] FormulaHandFramedRoofTieInUIModel model)
            : base(model)
        {
            // The handler is attached right after the base constructor runs, so changes the model
            // raises from then on reach OnChange.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            // The name is forwarded as the model gives it, so it is a model property name.
            OnChange(name);
        }

        /// <summary>
        /// Every property below casts _model to FormulaHandFramedRoofTieInUIModel on each get and
        /// set; the cast throws InvalidCastException if _model holds another type.
        /// </summary>
        public double Roof2Length
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2Length; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2Length = value; }
        }
        public double RoofLength
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).RoofLength; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).RoofLength = value; }
        }
        /// <summary>
        /// Only the second roof has a fascia length here; the first roof has none.
        /// </summary>
        public double Roof2FasciaLength
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2FasciaLength; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2FasciaLength = value; }
        }
        public double RafterLength
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).RafterLength; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).RafterLength = value; }
        }
        public double Roof2RafterLength
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterLength; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterLength = value; }
        }

        /// <summary>
        /// Quantity goes with the first roof's values and Quantity2 with the second's; both are
        /// whole numbers.
        /// </summary>
        public int Quantity
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Quantity; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Quantity = value; }
        }

        public int Quantity2
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Quantity2; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Quantity2 = value; }
        }
        /// <summary>
        /// Name uses _model directly, without the cast the other properties need.
        /// </summary>
        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        /// <summary>
        /// The list and its selected value are separate model properties, so setting one does
        /// nothing to the other here.
        /// </summary>
        public List<XPertItemsSource> RafterCenterCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).RafterCenterCBSource; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).RafterCenterCBSource = value; }
        }

        public double RafterCenterCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).RafterCenterCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).RafterCenterCBSelectedValue = value; }
        }

        /// <summary>
        /// The first roof's width list, kept apart from Roof2RafterWidthCBSource below.
        /// </summary>
        public List<XPertItemsSource> RafterWidthCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).RafterWidthCBSource; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).RafterWidthCBSource = value; }
        }

        public double RafterWidthCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).RafterWidthCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).RafterWidthCBSelectedValue = value; }
        }

        /// <summary>
        /// This list and its selected value belong to the second roof and are stored apart from
        /// RafterWidthCBSource and RafterWidthCBSelectedValue.
        /// </summary>
        public List<XPertItemsSource> Roof2RafterWidthCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterWidthCBSource; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterWidthCBSource = value; }
        }

        public double Roof2RafterWidthCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterWidthCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterWidthCBSelectedValue = value; }
        }

        /// <summary>
        /// This property name uses "Centers", unlike the first roof's RafterCenterCBSource, so a
        /// binding must spell each one exactly.
        /// </summary>
        public List<XPertItemsSource> Roof2RafterCentersCBSource
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterCentersCBSource; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterCentersCBSource = value; }
        }

        public double Roof2RafterCentersCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterCentersCBSelectedValue; }
            [NotNull]
            set { ((FormulaHandFramedRoofTieInUIModel)_model).Roof2RafterCentersCBSelectedValue = value; }
        }
    }
}
