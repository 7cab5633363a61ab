/*
 * Holds the edit state of one company header for a view. The header fields are pass-through
 * properties over the helper given to Init, and progress, completion and errors are reported
 * through live-data streams. Until Init runs, the getters return null and the setters are ignored.
 * SaveCompanyHeaderAsync checks the code and then the data through the helper, and hands the data
 * to the report text model on a worker thread. The model's completion event is forwarded to
 * AddOrEditCompleted, and that subscription is moved on each Init and removed in OnCleared.
 */
using Android.Arch.Lifecycle;
using System;
using System.Threading.Tasks;
using Shared.Project;
using Ixdalor.Helpers;
using Shared.Data;
using EldeRex.AndroidShared.LiveData;
using Shared.Util;

namespace EldeRex.Documents.ReportText
{
    public class CompanyHeaderViewModel : ViewModel
    {
        /// <summary>
        /// Posted as true just before the model call starts and as false once the call returns.
        /// </summary>
        private readonly MutableLiveData<bool> _saveInProgress = new MutableLiveData<bool>();
        /// <summary>
        /// Carries the success flag raised by the report text model's completion event.
        /// </summary>
        private readonly SingleLiveEvent<bool> _addOrEditCompleted = new SingleLiveEvent<bool>();
        /// <summary>
        /// Receives the resource string that says why a save was refused.
        /// </summary>
        private readonly SingleLiveEvent<string> _errorMessage = new SingleLiveEvent<string>();

        public ILiveData<bool> SaveInProgress { get { return _saveInProgress; } }
        public ILiveData<bool> AddOrEditCompleted { get { return _addOrEditCompleted; } }
        public ILiveData<string> ErrorMessage { get { return _errorMessage; } }

        private ICompanyHeaderHelper _companyHeaderHelper;

        /// <summary>
        /// True until Init has supplied a helper, so the view can tell whether Init still has to
        /// run.
        /// </summary>
        public bool NeedsInit => _companyHeaderHelper == null;

        /// <summary>
        /// False while no helper is set.
        /// </summary>
        public bool CanEditHeaderCode => _companyHeaderHelper?.CanEditHeaderCode ?? false;

        /// <summary>
        /// After Init this is the header code with its custom-item indicator stripped; before Init
        /// it is the generic company header caption.
        /// </summary>
        public string Title =>
            _companyHeaderHelper != null ? ReportTextModel.RemoveCustomItemIndicator(_companyHeaderHelper.HeaderData.Code) :
            Shared.Res.RS.COMPANY_HEADER;

        public string OriginalCode
        {
            get { return _companyHeaderHelper?.HeaderData.OrigCode; }
            set { if (_companyHeaderHelper != null) _companyHeaderHelper.HeaderData.OrigCode = value; }
        }
        public string Code
        {
            // Returns the stored code, including any indicator, which Title strips.
            get { return _companyHeaderHelper?.HeaderData.Code; }
            set
            {
                // When the helper allows editing the code, the value is stored as given. Otherwise
                // it is first passed through AddCustomItemIndicator, so codes entered without that
                // right carry the indicator.
                if (_companyHeaderHelper != null)
                {
                    bool canModifyCode = _companyHeaderHelper.CanEditHeaderCode;
                    _companyHeaderHelper.HeaderData.Code = canModifyCode ? value : ReportTextModel.AddCustomItemIndicator(value);
                }
            }
        }
        public string CompanyName
        {
            get { return _companyHeaderHelper?.HeaderData.Name; }
            set { if (_companyHeaderHelper != null) _companyHeaderHelper.HeaderData.Name = value; }
        }
        public string Info
        {
            get { return _companyHeaderHelper?.HeaderData.Info; }
            set { if (_companyHeaderHelper != null) _companyHeaderHelper.HeaderData.Info = value; }
        }
        public byte[] Image
        {
            get { return _companyHeaderHelper?.HeaderData.Image; }
            set { if (_companyHeaderHelper != null) _companyHeaderHelper.HeaderData.Image = value; }
        }

        /// <summary>
        /// The helper must not be null. Any previous helper's model is unsubscribed first, so a
        /// repeated Init leaves exactly one handler, and events from the old model are no longer
        /// forwarded.
        /// </summary>
        public void Init(ICompanyHeaderHelper helper)
        {
            // remove existing listener
            if (_companyHeaderHelper != null)
                _companyHeaderHelper.ReportTextModel.OnAddUpdateCompanyHeaderComplete -= OnAddOrEditCompleted;

            _companyHeaderHelper = helper;
            _companyHeaderHelper.ReportTextModel.OnAddUpdateCompanyHeaderComplete += OnAddOrEditCompleted;
        }

        /// <summary>
        /// Save header data to the Model.
        /// </summary>
        /// <param name="originalCode">Editing an existing header? then originalCode will be a string, otherwise null.</param>
        public async void SaveCompanyHeaderAsync(string originalCode)
        {
            // Without Init there is nothing to save, so only an error is posted and SaveInProgress
            // is never raised.
            if (_companyHeaderHelper == null)
            {
                _errorMessage.PostValue(Shared.Res.RS.COMPANY_HEADER_CANNOT_SAVE);
                return;
            }

            CompanyHeaderData data = _companyHeaderHelper.HeaderData;
            // The code check runs first, so an unusable code reports CODE_REQUIRED even when the
            // rest of the data would also fail.
            if (!_companyHeaderHelper.IsValidHeaderCode(data.Code))
            {
                _errorMessage.PostValue(Shared.Res.RS.CODE_REQUIRED);
                return;
            }
            // IsValidData receives originalCode, which is null for a new header. A false result is
            // reported as a company code that already exists.
            if (_companyHeaderHelper.IsValidData(originalCode, data))
            {
                _saveInProgress.PostValue(true);
                // The model call runs on a thread-pool thread, and SaveInProgress is cleared when
                // that call returns. Success or failure arrives separately through
                // OnAddOrEditCompleted.
                await Task.Run(() =>
                {
                    _companyHeaderHelper.ReportTextModel.AddUpdateCompanyHeaderAsync(data);
                });
                _saveInProgress.PostValue(false);
            }
            else
                _errorMessage.PostValue(Shared.Res.RS.COMPANY_CODE_EXISTS);
        }

        /// <summary>
        /// Only re-posts the model's flag to AddOrEditCompleted.
        /// </summary>
        private void OnAddOrEditCompleted(Boolean success)
        {
            _addOrEditCompleted.PostValue(success);
        }

        /// <summary>
        /// Drops the event subscription when the view model is cleared, so the model no longer
        /// holds this handler.
        /// </summary>
        protected override void OnCleared()
        {
            base.OnCleared();
            if (_companyHeaderHelper != null)
                _companyHeaderHelper.ReportTextModel.OnAddUpdateCompanyHeaderComplete -= OnAddOrEditCompleted;
        }
    }
}
