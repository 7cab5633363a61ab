/*
 * Wraps an IFormList for FormsListFragment: nearly every method forwards to the list, and one
 * live-data flag reports when available forms are being loaded. The nested Factory lets the
 * lifecycle ViewModelProvider build the model with that list.
 */
using Android.Arch.Lifecycle;
using Shared.Forms.Interface;
using System.Threading.Tasks;
using System.Collections.Generic;
using EldeRex.AndroidShared.LiveData;

namespace EldeRex.Forms
{
    public class FormsListViewModel : ViewModel
    {
        public class Factory : Java.Lang.Object, ViewModelProvider.IFactory
        {
            private IFormList _formsList;

            public Factory(IFormList formsList)
            {
                _formsList = formsList;
            }

            /// <summary>
            /// The requested class is not checked; this factory always returns a FormsListViewModel
            /// over the list given to its constructor.
            /// </summary>
            public Java.Lang.Object Create(Java.Lang.Class p0)
            {
                return new FormsListViewModel(_formsList);
            }
        }

        private readonly SingleLiveEvent<bool> _isLoadingAvailableForms = new SingleLiveEvent<bool>();
        /// <summary>
        /// Exposed only as ILiveData so observers cannot set it; the fragment observes it to show
        /// and hide its progress dialog and then open the pick list.
        /// </summary>
        public ILiveData<bool> IsDownloadingAvailableTemplates => _isLoadingAvailableForms;

        #region Properties

        public IFormList FormsList { get; set; }
        /// <summary>
        /// Both lists are read from FormsList on each access, so replacing FormsList changes what
        /// they return.
        /// </summary>
        public List<IAddedFormSelectionItem> AddedForms => FormsList.AddedForms;
        public List<IAvailableFormSelectionItem> AvailableForms => FormsList.AvailableForms;

        #endregion

        #region Constructors

        public FormsListViewModel(IFormList formsList)
        {
            FormsList = formsList;
        }

        #endregion

        #region Methods

        /// <summary>
        /// async void because the fragment calls it fire-and-forget; if the load throws, the error is
        /// caught here and false is still published so the progress dialog is hidden.
        /// </summary>
        public async void LoadAvailableFormsIfNeeded()
        {
            // Published before the await so observers see the loading state start; the finally
            // block always publishes false afterwards.
            _isLoadingAvailableForms.SetValue(true);
            try
            {
                // Whether or not this call loads anything, the flag goes true then false, and that
                // false is what opens the pick list in the fragment.
                await FormsList.LoadAvailableFormsIfNeededAsync();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                _isLoadingAvailableForms.SetValue(false);
            }
        }
        /// <summary>
        /// The fragment calls this from a thread-pool task only to test that the form loads.
        /// </summary>
        public IFormModel LoadForm(IAddedFormSelectionItem item)
        {
            return FormsList.LoadForm(item);
        }
        public Task<IAddedFormSelectionItem> AddFormAsync(IAvailableFormSelectionItem item, string title)
        {
            return FormsList.AddFormAsync(item, title);
        }
        public void RemoveForm(IAddedFormSelectionItem item)
        {
            FormsList.RemoveForm(item);
        }
        public void SaveForm(IAddedFormSelectionItem item)
        {
            FormsList.SaveForm(item);
        }
        public bool HasReachedMaxAllowedLimit(IAvailableFormSelectionItem availableItem)
        {
            return FormsList.HasReachedMaxAllowedLimit(availableItem);
        }
        public bool IsTitleInUse(string title)
        {
            return FormsList.IsTitleInUse(title);
        }
        public bool IsFormTemplateCached(IAddedFormSelectionItem item)
        {
            return FormsList.IsFormTemplateCached(item);
        }
        public Task<bool> DownloadFormTemplate(IAddedFormSelectionItem item)
        {
            return FormsList.DownloadFormTemplate(item);
        }
        public bool CanHandleFormCompatibilityNumber(IAddedFormSelectionItem addedItem)
        {
            return FormsList.CanHandleFormCompatibilityNumber(addedItem);
        }
        /// <summary>
        /// Overload for forms not yet added; the fragment calls it before AddFormAsync.
        /// </summary>
        public bool CanHandleFormCompatibilityNumber(IAvailableFormSelectionItem availableItem)
        {
            return FormsList.CanHandleFormCompatibilityNumber(availableItem);
        }
        #endregion
    }
}
