/*
 * Lifecycle-scoped holder that loads one added form of the current project's estimate and keeps it
 * across configuration changes. The nested Factory passes the form index to the constructor. The
 * constructor builds the combined list, picks the form and wraps it in a FormViewModel. SaveForm
 * writes the form back and saves the estimate, and OnCleared runs it when the ViewModel is
 * cleared.
 */
using System;
using Android.App;
using Android.Arch.Lifecycle;
using Java.Lang;
using Shared.Forms;
using Shared.Forms.Interface;
using EldeRex.AndroidShared;

namespace EldeRex.Forms
{
    public class FormModelProviderViewModel : ViewModel
    {
        public CombinedFormList CombinedFormList { get; }
        public FormViewModel FormViewModel { get; }
        public IAddedFormSelectionItem AddedFormSelectionItem { get; }
        public Action SaveForm { get; }

        public FormModelProviderViewModel(int formIndex)
        {
            CombinedFormList = new CombinedFormList(ModelManager.CurrentProjectModel.EstimateData, Jalterel.Core.Project.Platform.MobileAndroid);
            // formIndex must be a valid index into AddedForms.
            AddedFormSelectionItem = CombinedFormList.AddedForms[formIndex];
            FormViewModel = new FormViewModel(CombinedFormList.LoadForm(AddedFormSelectionItem));
            SaveForm = () =>
            {
                CombinedFormList.SaveForm(AddedFormSelectionItem);
                ModelManager.CurrentProjectModel.SaveEstimate();
            };
        }

        protected override void OnCleared()
        {
            base.OnCleared();
            SaveForm?.Invoke();
        }

        public class Factory : Java.Lang.Object, ViewModelProvider.IFactory
	    {
	        private readonly int _formIndex;

	        public Factory(int formIndex)
	        {
	            _formIndex = formIndex;
	        }

	        /// <summary>
	        /// Ignores the requested class and always builds this ViewModel for the stored index.
	        /// </summary>
	        public Java.Lang.Object Create(Class p0) => new FormModelProviderViewModel(_formIndex);
	    }
    }
}
