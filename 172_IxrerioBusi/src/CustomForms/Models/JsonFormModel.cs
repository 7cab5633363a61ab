/*
 * Turns a form template plus its saved responses into a list of group models: each template group,
 * in GroupOrder, contributes one JsonGroupModel per saved instance, and all of them share one
 * JsonFormHelper created here. The model tracks a selected group and validates required controls
 * of the group being left. Duplicating and removing instances keep the Groups list and the
 * helper's stored data in step, and read-only changes and expression recalculation are pushed down
 * to every group.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.NoRes;

using Jalterel.Core.Project.CustomForms.Json;

using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.CustomForms.Models
{

    /// <summary>
    /// Viewmodel for CustomForms.json which contains a string dump of the formId and formEstData elements
    /// It combines FormEstData element data with this specific representation of the .json to drive the form
    /// <remarks>This is a per-caller representation of the form and data so it should not be stored with the estimate</remarks>
    /// </summary>
    public class JsonFormModel
    {
        private readonly EstimateData.EstData _estData;
        private readonly JsonFormTemplate _form;
        private readonly CustomFormSettings _formSettings;
        /// <summary>
        /// Ordered by the template's GroupOrder and then by each group's saved instance order;
        /// duplicates are inserted right after their source.
        /// </summary>
        public readonly List<JsonGroupModel> Groups = new List<JsonGroupModel>();

        private JsonGroupModel _groupSelectedItem;

        public JsonFormModel(
            [NotNull] JsonFormTemplate form,
            JsonFormEstData formEstData, 
            CustomFormSettings settings, 
            EstimateData.EstData estData, 

            string cultureCode
            )
        {
            _form = form;
            _formSettings = settings;
            _estData = estData;
            // Created before InitGroups because every group and control model receives this same
            // helper.
            FormHelper = new JsonFormHelper(_form, formEstData, cultureCode);

            InitGroups();
        }

        public JsonFormHelper FormHelper { get; }
        public JsonGroupModel GroupSelectedItem
        {
            get
            {
                return _groupSelectedItem;
            }
            set
            {
                // Validation runs on the group being left, not the new one; when nothing was
                // selected before, the null check skips it.
                if (_groupSelectedItem != value)
                {
                    //Validate required controls for the group as long as the group is not actually new
                    _groupSelectedItem?.ValidateRequiredControls();
                    _groupSelectedItem = value;
                }
            }
        }
        public System.Guid IdInEst => _form.IdInEst;
        public string Id => _form.FormTemplateId;
        public int MaxAllowed => _formSettings.MaxAllowed;

        public string Title
        {
            get => FormHelper.FormEstData.Title;
            set
            {
                // Writes only on a real change, so assigning the same title leaves the estimate
                // data untouched.
                if (FormHelper.FormEstData.Title != value)
                {
                    FormHelper.FormEstData.Title = value;
                }
            }
        }
        public string Description => _form.Description?.ToString(FormHelper.CultureCode);

        public bool HasRequiredControls => Groups.Any(g => g.Controls.Any(c => c.IsRequired));
        public bool HasControlWithRequiredAlert => Groups.Any(g => g.HasControlWithRequiredAlert);


        private void InitGroups()
        {
            foreach (var groupId in _form.GroupOrder)
            {
                // Each group id in GroupOrder is looked up in both the template and the saved
                // responses.
                var groupInFormTemplate = _form.Groups[groupId];
                var groupInFormEst = FormHelper.FormEstData.Responses.Groups[groupId];

                // A group with three saved instances yields three models that share one template
                // group but have different instance ids.
                foreach (var instanceId in groupInFormEst.GroupInstanceOrder)
                {
                    Groups.Add(new JsonGroupModel(instanceId, (JsonFormGroup) groupInFormTemplate, FormHelper, _estData));
                }
            }

            if (Groups.Count > 0)
            {
                // Assigned to the field rather than the property, so selecting the first group
                // triggers no validation.
                _groupSelectedItem = Groups[0];
            }

            // Required controls are validated on open only when the form data already existed in
            // the estimate at creation.
            if (FormHelper.InEstDataAtCreation)
            {
                SetRequiredValidation();
            }
        }

        public void UpdateCalculatedResponses()
        {
            Groups.ForEach(group => group.UpdateCalculatedResponses());
        }

        public void UpdateDataOnImageBrowserClose()
        {
            FormHelper.FormEstData.RecordAttachedImageAnswers(_estData.EstimateDoc.GetDOM(), _estData.EstimateDoc.GetDOMForExtFiles());
        }

        /// <summary>
        /// Returns null for a null or non-duplicatable group, so callers must check the result.
        /// </summary>
        public JsonGroupModel DuplicateGroupModel(JsonGroupModel groupToDuplicate)
        {
            if (groupToDuplicate == null || !groupToDuplicate.Duplicatable)
            {
                return null;
            }
            JsonGroupModel newGroupModel = groupToDuplicate.CreateNewInstance();

            int indexOfOriginal = Groups.IndexOf(groupToDuplicate);

            // For Groups [A1, B1, B2], duplicating B1 gives [A1, B1, Bnew, B2].
            Groups.Insert(indexOfOriginal + 1, newGroupModel);
            return newGroupModel;
        }

        public void RemoveGroupModel(JsonGroupModel groupToRemove)
        {
            // Only instances of duplicatable groups can be removed.
            if (groupToRemove == null || !groupToRemove.Duplicatable)
            {
                return;
            }

            string instanceIdOfGroupToRemove = groupToRemove.InstanceId;
            string groupIdOfGroupToRemove = groupToRemove.GroupId;
			//Never allow the last instance of a duplicatable group to be removed
			var countOfInstancesOfGroup = Groups.Where(g => g.Duplicatable && g.GroupId == groupIdOfGroupToRemove).Count();
			// With Groups [A1, B1, B2], removing B1 is allowed, but after that B2 is the only
			// instance and removing it is refused.
			if (countOfInstancesOfGroup == 1)
			{
				return;
			}

            // The model leaves the list first, then the helper drops that instance's data.
            Groups.Remove(groupToRemove);
            FormHelper.RemoveGroupInstance(groupIdOfGroupToRemove, instanceIdOfGroupToRemove);
        }


        public void UpdateForReadOnlyStatusChange(bool isReadOnlyStatus)
        {
            Groups.ForEach(group => group.SetReadOnlyStatus(isReadOnlyStatus));
            // Re-validation follows the status change so that required alerts match the new state.
            SetRequiredValidation();
        }

        private void SetRequiredValidation()
        {
            // Only groups whose ShowGroup is currently true are validated.
            Groups.Where(g => g.ShowGroup).ForEach(group => group.ValidateRequiredControls());
        }
    }
}
