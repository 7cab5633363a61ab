using Ixrerio.MP.Global.Model.Low;

using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.Global.Presenter.Low
    {
    /// <summary>
    /// Presenter for a label colour control. It forwards every model property change to the view.
    /// </summary>
    public class LabelColorControlPresenter : Presenter<LabelColorControlModel>
        {
        /// <summary>
        /// Method that will send the color value from the View to Model
        /// </summary>
        /// <param name="doubleVal">the double value from the slider control in the View</param>
        public delegate void SetColorValueDelegate(double doubleVal);
        /// <summary>
        /// The view sets this delegate; the presenter never calls it.
        /// </summary>
        public SetColorValueDelegate SetColorValue;

        public LabelColorControlPresenter([NotNull] LabelColorControlModel model)
            : base(model)
            {
            model.PropertyChanged += _model_PropertyChanged;
            } // constructor

        public override void Initialized()
            {
            // An empty property name tells the binding to refresh every property once the view is
            // ready.
            OnChange("");
            } // Initialized

        private void _model_PropertyChanged(string propertyName)
            {
            OnChange(propertyName);
            } // _model_PropertyChanged()

        public LabelColor.ColorEnum ColorValue
            {
            get
                {
                return _model.ColorValue;
                } // get
            set
                {
                // No change notification is raised here; the model's PropertyChanged, relayed
                // through the constructor hook, updates the view.
                _model.ColorValue = value;
                } // set
            } // ColorValue
        } // class LabelColorControlPresenter
    } // namespace Ixrerio.MP.Global.Presenter.Low
