/*
 * Shows a recycle-bin error log dialog. Text and title are read from the model, and the Empty
 * button is forwarded to the model. Each model property change is re-raised under the same name,
 * so views bound to ErrorText or Title refresh.
 */
using Ixrerio.MP.Proj.Model.UI;
using Core.Sys;
using Core.Data;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class RecycleBinErrorLogPresenter : PresenterDialog<RecycleBinErrorLogModel>
    {
        public string ErrorText //R1751
        { get { return _model.ErrorText; } } //this string is the errors that display in the textbox

        public string Title //R1752
        { get { return _model.Title; } }

        public RecycleBinErrorLogPresenter(RecycleBinErrorLogModel model)
            : base(model)
        {
            _model.PropertyChanged += new System.Action<string>(_model_PropertyChanged);
        }

        public override void Initialized()
        {}

        public void EmptyButtonClicked() //R1743
        {
            _model._btnEmpty_Click();
        }

        public void ClosePressed() //R1806
        {
            CloseWindow();
        }

        /// <summary>
        /// Passes the name through unchanged. Model and presenter property names must therefore
        /// match for the binding to update.
        /// </summary>
        void _model_PropertyChanged(string propertyName)
        {
            OnChange(propertyName);
        }
    }
}
