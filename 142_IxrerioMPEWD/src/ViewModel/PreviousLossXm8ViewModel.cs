/*
 * Base for view models that show a previous loss document of type T; each subclass supplies the
 * header text and the loading step. Header calls GetHeaderTitle on every read.
 */
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.ViewModel
{
    public interface IPreviousLossXm8ViewModel
    {
        string GetHeaderTitle();
        void InitializeDataFromPreviousLoss();

        /// <summary>
        /// The header title
        /// Format:  Amount of previous claim - Insurance Company
        /// </summary>
        string Header { get; }
        string Test { get; set; }
    }

    public abstract class PreviousLossXm8ViewModel<T> : ViewModelBase<ViewModelBaseEventArgs>, IPreviousLossXm8ViewModel where T : XactDoc
    {
        protected T PreviousLoss { get; set; }

        public abstract string GetHeaderTitle();

        public abstract void InitializeDataFromPreviousLoss();

        /// <summary>
        /// Only stores the loss; InitializeDataFromPreviousLoss is not called here.
        /// </summary>
        protected PreviousLossXm8ViewModel(T previousLoss)
        {
            this.PreviousLoss = previousLoss;
        }


        public string Header
        {
            get
            {
                // Nothing is cached, so the header always reflects the subclass's current title.
                return this.GetHeaderTitle();
            }
        }
            
        #region Test Data


        private string _test;
        /// <summary>
        /// A plain stored value with no change notification.
        /// </summary>
        public string Test
        {
            get
            {
                return _test;
            }
            set
            {
                _test = value;
            }
        }
        #endregion
    }
}
