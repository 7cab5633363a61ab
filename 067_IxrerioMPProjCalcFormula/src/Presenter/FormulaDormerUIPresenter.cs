/*
 * Presents a dormer formula model: walls, ridge, fascia, rafters, header, quantity and name, plus
 * combo-box source lists and selected values for rafter, header and stud sizes and spacing. The
 * constructor subscribes to the model's change event first and then writes minimum values from
 * FormulaDRMProperties into the model, so a new presenter resets those fields. Every property is a
 * pass-through that casts _model to FormulaDormerUIModel, and nothing is stored in the presenter
 * itself.
 */
namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    using System.Collections.Generic;
    using Core.Sys;
    using Data.ProjCalcFormula;
    using Model;

    /// <summary>Presentation logic, layer between view & model.</summary>
    public class FormulaDormerUIPresenter : BaseFormulaControlPresenter {
        /// <summary>Presenter: presentation logic for FormulaDormerControl.</summary>
        public FormulaDormerUIPresenter([NotNull] FormulaDormerUIModel model)
            : base(model) {
            // Subscribed before the defaults below are assigned, so any change notification the
            // model raises for them already reaches OnChanged.
            model.PropertyChanged += OnChanged;

            // Each default goes through the presenter's setter into the model, overwriting
            // whatever value the model held when it was passed in.
            RidgeLength = FormulaDRMProperties.MinRidgeLengthProperty;
            FasciaLength = FormulaDRMProperties.MinFasciaLengthProperty;
            // Rafter width and rafter centers are seeded through their combo-box selected values,
            // not through plain dimension properties.
            RafterWidthCBSelectedValue = FormulaDRMProperties.MinRafterWidthProperty;
            RafterLength = FormulaDRMProperties.MinRafterLengthProperty;
            RafterCenterCBSelectedValue = FormulaDRMProperties.MinRafterCenterProperty;
            WallWidth = FormulaDRMProperties.MinDormerWidthProperty;
            WallHeight = FormulaDRMProperties.MinDormerHeightProperty;
            // Stud width and stud centers are likewise seeded through their selected values; the
            // header's selected value is not set here and keeps the model's value.
            StudWidthCBSelectedValue = FormulaDRMProperties.MinStudWidthProperty;
            StudCentersCBSelectedValue = FormulaDRMProperties.MinStudCenterProperty;
            // HeaderWidth takes the minimum header length value as it stands.
            HeaderWidth = FormulaDRMProperties.MinHeaderLengthProperty;
        }

        /// <summary>
        /// Forwards each name from the model's change event unchanged to the base OnChange.
        /// </summary>
        private void OnChanged([NotNull] string name) { base.OnChange(name); }

        /// <summary>Wall Height (inches).</summary>
        [NotNull]
        public double WallHeight { 
            // Reads the wall height stored in the model; the cast throws InvalidCastException if
            // _model holds another model type.
            get { return ((FormulaDormerUIModel)_model).WallHeight; }
            // Writes straight into the model; any change event comes from the model, not from this
            // setter.
            set { ((FormulaDormerUIModel)_model).WallHeight = value; }
        }

        /// <summary>Wall Width (inches).</summary>
        [NotNull]
        public double WallWidth {
            get { return ((FormulaDormerUIModel)_model).WallWidth; }
            set { ((FormulaDormerUIModel)_model).WallWidth = value; }
        }

        /// <summary>Ridge Length (inches).</summary>
        [NotNull]
        public double RidgeLength {
            get { return ((FormulaDormerUIModel)_model).RidgeLength; }
            set { ((FormulaDormerUIModel)_model).RidgeLength = value; }
        }

        /// <summary>Fascia Length (inches).</summary>
        [NotNull]
        public double FasciaLength {
            get { return ((FormulaDormerUIModel)_model).FasciaLength; }
            set { ((FormulaDormerUIModel)_model).FasciaLength = value; }
        }

        /// <summary>Rafter Length (inches).</summary>
        [NotNull]
        public double RafterLength {
            get { return ((FormulaDormerUIModel)_model).RafterLength; }
            set { ((FormulaDormerUIModel)_model).RafterLength = value; }
        }

        /// <summary>Header Width (inches).</summary>
        [NotNull]
        public double HeaderWidth {
            // HeaderWidth is a plain dimension, separate from HeaderWidthCBSelectedValue; the two
            // are distinct model properties.
            get { return ((FormulaDormerUIModel)_model).HeaderWidth; }
            set { ((FormulaDormerUIModel)_model).HeaderWidth = value; }
        }

        /// <summary>Quantity [piece].</summary>
        [NotNull]
        public int Quantity {
            // Quantity is an int, so fractional counts cannot be entered here.
            get { return ((FormulaDormerUIModel)_model).Quantity; }
            set { ((FormulaDormerUIModel)_model).Quantity = value; }
        }

        /// <summary>Catalog number.</summary>
        [CanBeNull] public string Name { get { return _model.Name; } set { _model.Name = value; } }

        /// <summary>Rafter Centers ComboBox source list.</summary>
        [NotNull]
        public List<XPertItemsSource> RafterCenterCBSource {
            get { return ((FormulaDormerUIModel)_model).RafterCenterCBSource; }
            set { ((FormulaDormerUIModel)_model).RafterCenterCBSource = value; }
        }

        /// <summary>Rafter Centers ComboBox selected value.</summary>
        [NotNull]
        public double RafterCenterCBSelectedValue {
            // The setter does not check that the value appears in RafterCenterCBSource.
            get { return ((FormulaDormerUIModel)_model).RafterCenterCBSelectedValue; }
            set { ((FormulaDormerUIModel)_model).RafterCenterCBSelectedValue = value; }
        }

        /// <summary>Rafter Width ComboBox source list.</summary>
        [NotNull]
        public List<XPertItemsSource> RafterWidthCBSource {
            get { return ((FormulaDormerUIModel)_model).RafterWidthCBSource; }
            set { ((FormulaDormerUIModel)_model).RafterWidthCBSource = value; }
        }

        /// <summary>Rafter Width ComboBox selected value.</summary>
        [NotNull]
        public double RafterWidthCBSelectedValue {
            // Seeded by the constructor with the minimum rafter width value; the setter does not
            // check it against RafterWidthCBSource.
            get { return ((FormulaDormerUIModel)_model).RafterWidthCBSelectedValue; }
            set { ((FormulaDormerUIModel)_model).RafterWidthCBSelectedValue = value; }
        }

        /// <summary>Header Width ComboBox source list.</summary>
        [NotNull]
        public List<XPertItemsSource> HeaderWidthCBSource {
            get { return ((FormulaDormerUIModel)_model).HeaderWidthCBSource; }
            set { ((FormulaDormerUIModel)_model).HeaderWidthCBSource = value; }
        }

        /// <summary>Header Width ComboBox selected value.</summary>
        [NotNull]
        public double HeaderWidthCBSelectedValue {
            // Unlike the other selected values, this one gets no default in the constructor.
            get { return ((FormulaDormerUIModel)_model).HeaderWidthCBSelectedValue; }
            set { ((FormulaDormerUIModel)_model).HeaderWidthCBSelectedValue = value; }
        }

        /// <summary>Stud Width ComboBox source list.</summary>
        [NotNull]
        public List<XPertItemsSource> StudWidthCBSource {
            get { return ((FormulaDormerUIModel)_model).StudWidthCBSource; }
            set { ((FormulaDormerUIModel)_model).StudWidthCBSource = value; }
        }

        /// <summary>Stud Width ComboBox selected value.</summary>
        [NotNull]
        public double StudWidthCBSelectedValue {
            get { return ((FormulaDormerUIModel)_model).StudWidthCBSelectedValue; }
            set { ((FormulaDormerUIModel)_model).StudWidthCBSelectedValue = value; }
        }

        /// <summary>Stud Centers ComboBox source list.</summary>
        [NotNull]
        public List<XPertItemsSource> StudCentersCBSource {
            get { return ((FormulaDormerUIModel)_model).StudCentersCBSource; }
            set { ((FormulaDormerUIModel)_model).StudCentersCBSource = value; }
        }

        /// <summary>Stud Centers ComboBox selected value.</summary>
        [NotNull]
        public double StudCentersCBSelectedValue {
            // Seeded in the constructor with the minimum stud center value; later writes go
            // straight to the model.
            get { return ((FormulaDormerUIModel)_model).StudCentersCBSelectedValue; }
            set { ((FormulaDormerUIModel)_model).StudCentersCBSelectedValue = value; }
        }
    }
}
