/*
 * Supplies the Android lifecycle ViewModel provider with FormGroupViewModel instances, built from
 * the form list, form view model, added-form item and group container id captured at construction.
 */
using System;
using Android.Arch.Lifecycle;
using Java.Lang;
using Java.Lang.Annotation;
using Shared.Forms;
using Shared.Forms.Interface;

namespace EldeRex.Forms
{
	public class FormGroupViewModelFactory : Java.Lang.Object, ViewModelProvider.IFactory
	{
        private readonly CombinedFormList _combinedFormList;
        private readonly FormViewModel _formViewModel;
        private readonly IAddedFormSelectionItem _addedFormSelectionItem;
        private readonly string _groupContainerId;

        public FormGroupViewModelFactory(CombinedFormList combinedFormList, FormViewModel formViewModel, IAddedFormSelectionItem addedFormSelectionItem, string groupContainerId)
        {
            _combinedFormList = combinedFormList;
            _formViewModel = formViewModel;
            _addedFormSelectionItem = addedFormSelectionItem;
            _groupContainerId = groupContainerId;
        }


        /// <summary>
        /// Ignores the requested class p0 and always builds a FormGroupViewModel, so this factory
        /// only suits requests for that type; each call makes a new instance over the same captured
        /// objects.
        /// </summary>
        public Java.Lang.Object Create(Class p0) => new FormGroupViewModel(_combinedFormList, _formViewModel, _addedFormSelectionItem, _groupContainerId);
	}
}
