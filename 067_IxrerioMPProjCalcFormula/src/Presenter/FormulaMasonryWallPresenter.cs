/*
 * Connects a view to a masonry wall model. Length, height, quantity, name and a thickness choice
 * are each read from or written to FormulaMasonryWallModel, and the presenter holds no values
 * itself. The constructor subscribes to the model's PropertyChanged, and each notice's property
 * name is forwarded to the inherited OnChange.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter
{
    /// <summary>
    /// Masonry Wall Formula Control Presenter
    /// </summary>
    public class FormulaMasonryWallPresenter : BaseFormulaControlPresenter
    {
        public FormulaMasonryWallPresenter([NotNull] FormulaMasonryWallModel model)
            : base(model)
        {
            // Subscribing here forwards every change the model reports from the moment the
            // presenter is built.
            model.PropertyChanged += OnChanged;
        }

        private void OnChanged([NotNull] string name)
        {
            OnChange(name);
        }

        public double Length
        {
            [NotNull]
            get { return ((FormulaMasonryWallModel) _model).Length; }
            [NotNull]
            set
            {
                ((FormulaMasonryWallModel) _model).Length = value;
            }
        }

        public double Height
        {
            [NotNull]
            get { return ((FormulaMasonryWallModel) _model).Height; }
            [NotNull]
            set
            {
                ((FormulaMasonryWallModel) _model).Height = value;
            }
        }

        /// <summary>
        /// Quantity is an int, so only whole counts reach the model.
        /// </summary>
        public int Quantity
        {
            [NotNull]
            get { return ((FormulaMasonryWallModel)_model).Quantity; }
            [NotNull]
            set
            {
                ((FormulaMasonryWallModel) _model).Quantity = value;
            }
        }

        [CanBeNull]
        public string Name
        {
            get { return _model.Name; }
            set { _model.Name = value; }
        }

        /// <summary>
        /// Returns the model's thickness list without copying it and hands a newly assigned list
        /// straight to the model.
        /// </summary>
        public List<XPertItemsSource> ThicknessCBSource
        {
            [NotNull]
            get { return ((FormulaMasonryWallModel) _model).ThicknessCBSource; }
            [NotNull]
            set { ((FormulaMasonryWallModel) _model).ThicknessCBSource = value; }
        }

        /// <summary>
        /// The selected thickness is a double and is not checked here against the entries of
        /// ThicknessCBSource.
        /// </summary>
        public double ThicknessCBSelectedValue
        {
            [NotNull]
            get { return ((FormulaMasonryWallModel) _model).ThicknessCBSelectedValue; }
            [NotNull]
            set
            {
                ((FormulaMasonryWallModel) _model).ThicknessCBSelectedValue = value;
            }
        }
    }
}
