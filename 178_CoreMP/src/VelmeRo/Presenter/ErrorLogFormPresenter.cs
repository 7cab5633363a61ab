/*
 * Backs a dialog that shows error log text held in its ErrorLogFormModel and closes on an OK
 * command. ErrorLogText reads and writes the model directly and raises a change notification on
 * set, so bound views refresh.
 */
#region

using System.Windows.Input;
using Core.Data.Res;
using Core.MP.VelmeRo.Model;
using Core.Sys;

#endregion

namespace Core.MP.VelmeRo.Presenter
{
    public class ErrorLogFormPresenter : PresenterDialog<ErrorLogFormModel>
    {
        private ICommand _okClick;

        [NotNull]
        public ICommand OkClick
        {
            get
            {
                return _okClick;
            }             
            [NotNull]
            set
            {
                _okClick = value;
            }
        }

        [NotNull]
        public string ErrorLogText
        {
            get
            {
                return _model.ErrorLogText;                
            }
            [NotNull]
            set
            {
                _model.ErrorLogText = value;
                OnChange("ErrorLogText");
            }
        }	

        public ErrorLogFormPresenter([NotNull] ErrorLogFormModel model)
            : base(model)
        {
            // The OK command only closes the window; it sets no DialogResult.
            OkClick = new RelayCommand(new System.Action(CloseWindow));
        }

        public override void Initialized()
        {
        }
    }
}
