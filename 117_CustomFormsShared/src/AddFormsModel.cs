/*
 * Loads the custom forms offered for a platform and adds a chosen one to an estimate. The offered
 * list is fetched once through the operations object and cached; the UI then addresses entries by
 * list index. Adding looks up the stored form record by name through a callback and builds the
 * form from its XML. It then writes the forms document back into the estimate, and the callback's
 * outcome is wrapped in a task. The max-allowed checks count the forms of one kind already held in
 * the forms data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace CustomForms.Shared
{
    public class AddFormsModel
    {
        private readonly IXm8EstimateOperations _xm8Op;
        private readonly FormsData _formsData;
        private readonly EstData _estimate;
        private readonly Platform _platform;
        /// <summary>
        /// Null until AvailableForms is first read, and never refreshed after that.
        /// </summary>
        private List<CustomFormSelectionItem> _availableForms;

        public List<CustomFormSelectionItem> AvailableForms
        {
            get
            {
                if (_availableForms == null)
                {
                    // The first read fetches the list and later reads reuse it, so forms offered
                    // afterwards do not appear for this instance.
                    _availableForms = _xm8Op.GetCustomFormSelectionItems(_platform);
                }

                return _availableForms;
            }
        }

        public AddFormsModel(IXm8EstimateOperations xm8Op, EstData estimate, FormsData formsData, Platform platform)
        {
            _xm8Op = xm8Op;
            _estimate = estimate;
            _formsData = formsData;
            _platform = platform;
        }

        /// <summary>
        /// Completes with null when the record is absent or yields no XML; otherwise it completes
        /// with the new form once the lookup callback has run.
        /// </summary>
        public Task<Form> AddFormToEstimateAsync(CustomFormSelectionItem formToAdd)
        {
            var tcs = new TaskCompletionSource<Form>();
            _xm8Op.Xm8State.Xm8Tables.CustomForms.GetAsync(formToAdd.Name, (wasFound, rec) =>
            {
                if (!wasFound && rec == null)
                {
                    tcs.SetResult(null);
                    return;
                }

                if (!rec.GetXml(out var xml))
                {
                    tcs.SetResult(null);
                    return;
                }

                // TranslationHelper is passed as a delegate, so coverage text is converted to its
                // display form while the form is built.
                var form = _formsData.AddForm(xml, _estimate.EstimateDoc.GetDOM(), _xm8Op.Xm8State,
                               TranslationHelper, formToAdd.Name);

                // Copying the whole forms document into the estimate keeps the added form in the
                // estimate's stored custom-form data.
                _estimate.EstimateDoc.CustomFormsInfo.XmlText = _formsData.XDocument.ToString();

                tcs.SetResult(form);
            });

            return tcs.Task;
        }

        public string GetAvailableFormDescriptionByIndex(int index)
        {
            CustomFormSelectionItem form = GetAvailableFormByIndex(index);
            return form != null ? form.Description : string.Empty;
        }

        private string GetAvailableFormDbCodeByIndex(int index)
        {
            CustomFormSelectionItem form = GetAvailableFormByIndex(index);
            return form != null ? form.Name : null;
        }

        private CustomFormSelectionItem GetAvailableFormByIndex(int index)
        {
            // An index outside the list, negative or too large, gives null, and callers turn that
            // into an empty description or a null code.
            return (index >= 0 && index < AvailableForms.Count) ? AvailableForms[index] : null;
        }

        public int GetMaxAllowedForFormAtIndex(int index)
        {
            IEnumerable<IForm> currentFormsAdded = GetCurrentlyAddedForms(index);
            // Returns -1 when no form of that kind has been added yet or its limit is null;
            // otherwise the limit comes from the first matching form.
            return AreFormsValid(currentFormsAdded) ? currentFormsAdded.First().MaxAllowed.Value : -1;
        }

        public bool CanAddForm(int index)
        {
            IEnumerable<IForm> currentFormsAdded = GetCurrentlyAddedForms(index);
            if (!AreFormsValid(currentFormsAdded))
                return true;
            // Only reached with at least one match and a non-null limit; with MaxAllowed 2, one
            // added form gives true and two give false.
            return currentFormsAdded.Count() < currentFormsAdded.First().MaxAllowed;
        }

        private IEnumerable<IForm> GetCurrentlyAddedForms(int index)
        {
            string formCode = GetAvailableFormDbCodeByIndex(index);
            // Matches on the selection item's Name, which is compared against each added form's
            // DbCode.
            return _formsData.Forms.Values.Where(form => form.DbCode == formCode);
        }

        private bool AreFormsValid(IEnumerable<IForm> forms)
        {
            return forms != null && forms.Count() != 0 && forms.First().MaxAllowed != null;
        }

        private string TranslationHelper(TranslateEnum type, string text)
        {
            return type == TranslateEnum.Coverage ? _estimate.Translator.CoverageDescToDisplay(text) : text;
        }
    }
}
