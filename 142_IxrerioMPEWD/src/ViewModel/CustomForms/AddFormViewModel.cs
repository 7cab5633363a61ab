/*
 * Builds the list of custom forms a user can add to an estimate by merging two lists that arrive
 * asynchronously. One comes from the custom forms table, queried by profile, company type, region,
 * instance type and platform. The other comes from the JSON form template cache. Each arrival is
 * added to one master list, which is then re-sorted and re-flagged against the template ids that
 * have reached their maximum count. Callers mark ids as full or addable again, and the add command
 * passes the current selection to the supplied callback.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Core.Data;
using Core.Sys;
using Core.Sys.Windows;

using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;
using BuildOnlineEnum = Core.Data.BuildOnlineEnum;


namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
	public class AddFormViewModel : CustomFormTabViewModel
	{
	    public AddFormViewModel(EstData estData, System.Action<CustomFormGenericSelectionItem> addForm, string cultureCode, bool isReadOnlyStatus)
            : base(CustomFormTabType.Add, isReadOnlyStatus)
		{
		    var customForms = estData.Xm8State.Xm8Tables.CustomForms;
	        var applicationRegion = ApplicationRegion.GetApplicationRegion();
            // The platform sent with the query is Online when the build type is the online build,
            // and Desktop otherwise.
            var platform = BuildType.Online == BuildOnlineEnum.Online ? Platform.Online : Platform.Desktop;
		    // The state's values are cast to the project library's enum types that the query
		    // takes; results are wrapped as selection items and merged when the callback runs.
		    customForms.GetSelectionItemsAsync(estData.Xm8State.ProfileCode, (Jalterel.Core.Project.CompanyTypeEnum)estData.Xm8State.CompanyType, (Jalterel.Core.Project.ApplicationRegionEnum)applicationRegion, (Core.Sys.InstanceType)estData.Xm8State.InstanceType, platform,
		        returnedItems =>
		        {
		            AddFormsToFormsAvailable(returnedItems.Select(i => new CustomFormGenericSelectionItem(i)).ToList());
                });

		    estData.JsonFormTemplateCache.GetSelectionItemsAsync((result, returnedItems) =>
		    {
                // On failure nothing is merged; on success a null item list is merged as an empty
                // one.
                if (result)
                {
                    var jsonItems = returnedItems?.Select(i => new CustomFormGenericSelectionItem(i, cultureCode))?.ToList();
                    AddFormsToFormsAvailable(jsonItems ?? new List<CustomFormGenericSelectionItem>());
                }
            });

			// The selection is passed as it stands, so it is null if no form has arrived yet.
			AddFormCommand		= new RelayCommand(() =>
			{
				addForm(FormSelectedItem);
			});
		}


		#region attributes

		private readonly List<CustomFormGenericSelectionItem> _allFormsAvailable = new List<CustomFormGenericSelectionItem>();

	    /// <summary>
	    /// Every merge re-applies these ids, so a form stays unaddable even if it loads after its
	    /// id was recorded.
	    /// </summary>
	    private readonly List<string> _idsAtMaxCountInEstimate = new List<string>();
		#endregion

		#region Public Properties

		public RelayCommandBase AddFormCommand { get; }

		private CustomFormGenericSelectionItem _formSelectedItem;

		public CustomFormGenericSelectionItem FormSelectedItem
		{
			get { return _formSelectedItem; }
			set
			{
				if (_formSelectedItem != value)
				{
					_formSelectedItem = value;
					OnChange(nameof(FormSelectedItem));
				}
			}
		}

		public ObservableCollection<CustomFormGenericSelectionItem> FormsAvailableToAdd
		{
			// A new filtered collection is built on each read, reflecting the CanAddToEstimate
			// flags at that moment.
			get { return new ObservableCollection<CustomFormGenericSelectionItem>(_allFormsAvailable.Where(f => f.CanAddToEstimate)); }
		}

        #endregion

        private void AddFormsToFormsAvailable(List<CustomFormGenericSelectionItem> returnedItems)
        {
            if (returnedItems == null)
            {
                return;
            }
            _allFormsAvailable.AddRange(returnedItems);

            // The two sources may arrive in either order, so the whole list is re-sorted by the
            // items' default ordering after each merge.
            _allFormsAvailable.Sort();
            _allFormsAvailable.ForEach(f =>
            {
                f.CanAddToEstimate = !_idsAtMaxCountInEstimate.Contains(f.TemplateId);
            });
            //Add the default item to the combo box
            if (FormSelectedItem == null && FormsAvailableToAdd.Count > 0)
            {
                // The first addable form becomes the default only when nothing is selected, so a
                // later merge keeps the existing choice.
                FormSelectedItem = FormsAvailableToAdd[0];
            }

            // FormsAvailableToAdd raises no change of its own; this empty-name notification is the
            // only one issued after the list changes.
            OnChange(string.Empty); //FormTemplateName needs to be updated
        }

        internal void RemoveFormFromAddList(string templateId)
        {
            // The id is recorded before the lookup, so a form that arrives in a later merge is
            // still flagged unaddable.
            _idsAtMaxCountInEstimate.Add(templateId);

            var form = _allFormsAvailable.FirstOrDefault(f => f.TemplateId == templateId);
            if (form == null)
            {
                return;
            }
            // change selection if selected form has been at MaxOccurrence
            if (FormSelectedItem == form && FormsAvailableToAdd.Count > 1)
            {
                // The index is taken while the form is still addable, and so still in the filtered
                // list. With A, B and C available, removing a selected A selects B, and removing a
                // selected C also selects B; with one form left, the selection stays.
                var index = FormsAvailableToAdd.IndexOf(form);
                var newSelectedIndex = index == 0 ? 1 : index - 1;
                FormSelectedItem = FormsAvailableToAdd[newSelectedIndex];
            }
            
            form.CanAddToEstimate = false;

            OnChange(string.Empty); //FormTemplateName needs to be updated
        }

        internal void AddFormIntoAddList(string id)
        {
            var form = _allFormsAvailable.FirstOrDefault(f => f.TemplateId == id);
            if (form == null)
            {
                return;
            }
            form.CanAddToEstimate = true;
            FormSelectedItem = form;

            OnChange(string.Empty); //FormTemplateName needs to be updated
        }
    }
}
