/*
 * Manages the custom form tabs of an estimate. XML forms are read from the estimate's saved XML
 * text, and JSON forms from its JSON text plus a template cache; each is wrapped in a tab view
 * model, and an Add tab is appended while the estimate is editable. Tabs call back here to dedupe
 * titles, save and ask for removal, and every save writes text back into CustomFormsInfo and sets
 * Changed. AddForm fetches a template, a record handler builds the tab, and AddNewFormViewModel
 * inserts it and clears the busy flag. Afterwards the Add tab's list is trimmed or refilled
 * against each template's instance maximum.
 */
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.Sys.XactDocs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.CustomForms;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json.Enums;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;
using TranslateEnum = Ixrerio.Data.CustomForms.TranslateEnum;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class CustomFormsViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        private readonly ICustomForms _customFormsTable;

        private readonly EstData _estData;
        private readonly FormsData _formsData;
        private readonly JsonFormsData _jsonFormsData;
        /// <summary>
        /// The single Add tab. It is created once, read-only refreshes move it in and out of the
        /// list, and new form tabs are inserted just before it.
        /// </summary>
        private AddFormViewModel _AddFormTab;
        private ObservableCollection<CustomFormTabViewModel> _allAddedformViewModels =
            new ObservableCollection<CustomFormTabViewModel>();
        private readonly string _cultureCode;
        public Action<string, Action<string, bool?>> ShowFormNamePrompt;

        /// <summary>
        /// True while an add is in flight, so a second selection is ignored. Every exit from the
        /// add path resets it to false.
        /// </summary>
        private bool _isBusyAddingForm;
        private CustomFormTabViewModel _currentFormViewModel;

        public CustomFormsViewModel(EDPL estDataPricelist)
        {
            _estData = estDataPricelist.ED;
            var xm8State = estDataPricelist.ED.Xm8State;
            _cultureCode = xm8State.CultureCode;
            _customFormsTable = xm8State.Xm8Tables.CustomForms;
            // Both form stores are parsed from the text saved in the estimate document. The XML
            // store also gets the estimate DOM, the state and TranslationHelper so it can resolve
            // and display values.
            _formsData = new FormsData(
                _estData.EstimateDoc.CustomFormsInfo.XmlText,
                _estData.EstimateDoc.GetDOM(),
                _estData.Xm8State,
                TranslationHelper);
            _jsonFormsData = new JsonFormsData(_estData.EstimateDoc.CustomFormsInfo.JsonText);

            InitFormViewModels();

            // XML tabs and the Add tab are added synchronously, but JSON tabs arrive through
            // dispatched callbacks and may not be in the list yet. The first tab present is
            // selected.
            if (AllAddedFormViewModels != null && AllAddedFormViewModels.Count > 0)
            {
                CurrentFormViewModel = CurrentFormViewModel ?? AllAddedFormViewModels[0];
            }

            RefreshReadOnlyStatusCommand = new RelayCommand(RefreshReadOnlyStatus);
            IsBusyAddingForm = false;
        }

        public RelayCommandBase RefreshReadOnlyStatusCommand { get; }

        public bool IsBusyAddingForm
        {
            get
            {
                return _isBusyAddingForm;
            }
            set
            {
                _isBusyAddingForm = value;
                OnChange(nameof(IsBusyAddingForm));
            }
        }

        public ObservableCollection<CustomFormTabViewModel> AllAddedFormViewModels
        {
            get
            {
                return _allAddedformViewModels;
            }
            set
            {
                _allAddedformViewModels = value;
                OnChange(nameof(AllAddedFormViewModels));
            }
        }

        public CustomFormTabViewModel CurrentFormViewModel
        {
            get
            {
                return _currentFormViewModel;
            }
            set
            {
                _currentFormViewModel = value;
                OnChange(nameof(CurrentFormViewModel));
            }
        }

        /// <summary>
        /// Only coverage text is converted to its display form; every other kind passes through
        /// unchanged.
        /// </summary>
        private string TranslationHelper(TranslateEnum type, string text)
        {
            if (type == TranslateEnum.Coverage)
                return _estData.Translator.CoverageDescToDisplay(text);

            return text;
        }

        /// <summary>
        /// Replaces the tab collection and rebuilds it from both stores. The estimate's read-only
        /// state is read once here and applied to every tab built during loading.
        /// </summary>
        private void InitFormViewModels()
        {
            AllAddedFormViewModels = new ObservableCollection<CustomFormTabViewModel>();
            var isReadOnlyStatus = _estData.IsReadOnlyStatus();

            _AddFormTab = new AddFormViewModel(
            _estData,
            new Action<CustomFormGenericSelectionItem>(AddForm),
            _cultureCode,
            isReadOnlyStatus);

            // Each JSON form is resolved from the template cache by its published version id. The
            // tab is built inside a dispatched callback, so it is added after this method returns.
            foreach (var formData in _jsonFormsData.Data.FormsEstData.Values)
            {
                var versionId = formData.PublishedId;
                _estData.JsonFormTemplateCache.GetByVersionIdAsync(
                    versionId, 
                    formData.FormTemplateId,
                    (bool retrievedSuccessfully, CustomFormJsonRecord record) =>
                                    DispatcherManager.BeginInvoke(() =>
                                    {
                                        var selectionItem = new CustomFormGenericSelectionItem(
                                            formData.FormTemplateId,
                                            versionId,
                                            formData.Title,
                                            CustomFormSourceType.Json);

                                        // When the lookup fails, no description is set, and
                                        // AddFormFromJsonRecord shows an error and adds no tab.
                                        if (retrievedSuccessfully)
                                        {
                                            selectionItem.Description = (string)(record.Metadata?.Description?.ToString(_cultureCode)) ?? "";
                                            selectionItem.JsonMetaData = record.Metadata;
                                        }
                                        // Focus is not moved during loading. The saved IdInEst is
                                        // reused, so the tab stays bound to its existing entry in
                                        // the JSON data.
                                        AddFormFromJsonRecord(
                                            formData.IdInEst,
                                            retrievedSuccessfully,
                                            record,
                                            selectionItem,
                                            false,
                                            isReadOnlyStatus);
                                        RemoveFormFromAddListIfMaxReached(selectionItem);
                                    }));
            }

            // XML tabs are created synchronously and subscribe to title checks, saving and
            // removal. Each one may remove its template from the Add list once the maximum is
            // reached.
            foreach (var formObj in _formsData.Forms.Values)
            {
                var form = (Form)formObj;

                AllAddedFormViewModels.Add(new FormViewModel(form, _estData, isReadOnlyStatus)
                {
                    CheckTitleOnChange = CheckTitle,
                    SaveXml = SaveXmlToEstData,
                    CloseForm = RemoveForm,
                });

                var selectionItem = new CustomFormGenericSelectionItem(
                    form.DbCode,
                    null,
                    form.Title,
                    CustomFormSourceType.Xml);
                RemoveFormFromAddListIfMaxReached(selectionItem);
            }

            // The Add tab is appended last, so AddNewFormViewModel can insert later JSON tabs
            // before it. When the estimate is read-only there is no Add tab and tabs are appended
            // instead.
            if (!isReadOnlyStatus)
                AllAddedFormViewModels.Add(_AddFormTab);
        }

        /// <summary>
        /// Asks for confirmation and removes the tab only when the user answers Yes. The tab's
        /// index is captured before the dialog opens and is used to choose the next selection.
        /// </summary>
        private void RemoveForm(CustomFormTabViewModel formViewModel)
        {
            var currentIndex = AllAddedFormViewModels.IndexOf(formViewModel);

            if (currentIndex < 0)
                return;

            MessageBoxInfo msgBoxInfo = new MessageBoxInfo
            {
                ClosedEvent = (result, model) =>
                              {
                                  if (result == Core.Sys.Windows.Result.Yes)
                                  {
                                      // formId holds the template code, the XML DbCode or the JSON
                                      // Id, and is handed back to the Add tab so that template can
                                      // be offered again.
                                      var formId = "";
                                      var xmlFormViewModel = formViewModel as FormViewModel;
                                      if (xmlFormViewModel != null)
                                      {
                                          formId = xmlFormViewModel.DbCode;
                                          _formsData.RemoveForm(xmlFormViewModel.Id);
                                          SaveXmlToEstData();
                                      }

                                      var jsonFormViewModel = formViewModel as JsonFormViewModel;
                                      if (jsonFormViewModel != null)
                                      {
                                          formId = jsonFormViewModel.Id;
                                          _jsonFormsData.RemoveForm(jsonFormViewModel.IdInEst);
                                          SaveJsonToEstData();
                                      }

                                      AllAddedFormViewModels.Remove(formViewModel);
                                      OnChange(nameof(AllAddedFormViewModels));
                                      _AddFormTab?.AddFormIntoAddList(formId);

                                      // The selection moves to the tab before the removed one. For
                                      // example, removing B at index 1 from [A, B, C] selects A.
                                      // Removing index 0 selects the tab that slid into index 0,
                                      // and selects null if the list is now empty.
                                      if (formViewModel == CurrentFormViewModel)
                                      {
                                          if (currentIndex > 0)
                                              CurrentFormViewModel = AllAddedFormViewModels[currentIndex - 1];
                                          else
                                              CurrentFormViewModel = (currentIndex == 0 && AllAddedFormViewModels.Count > 0) ?
                                                                             AllAddedFormViewModels[currentIndex] : null;
                                          OnChange(nameof(CurrentFormViewModel));
                                      }
                                  }
                              }
            };

            ShowMessageBox(MessageType.Info, Ixrerio.Data.Res.RS.ARE_YOU_SURE_YOU_WISH_TO_REMOVE_THIS_FORM, msgBoxInfo, default(MessageBoxAutoId));
        }

        /// <summary>
        /// Refreshes image counts on every form tab after the image browser closes, then saves the
        /// JSON data, since JSON tabs may have changed it.
        /// </summary>
        public void UpdateOnImageBrowserClose()
        {
            foreach (var viewModel in AllAddedFormViewModels)
            {
                (viewModel as FormViewModel)?.RefreshImageCounts();
                (viewModel as JsonFormViewModel)?.UpdateOnImageBrowserClose();
            }
            SaveJsonToEstData();
        }

        public void SaveXmlToEstData()
        {
            // Serializes the whole XML store without formatting into the estimate document and
            // marks the estimate changed. Tabs call this after any edit.
            var xmlForms = _formsData.XDocument.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
            _estData.EstimateDoc.CustomFormsInfo.XmlText = xmlForms;
            _estData.Changed = true;
        }

        public void SaveJsonToEstData()
        {
            var jsonForms = _jsonFormsData.GetFormsEstDataAsString();
            _estData.EstimateDoc.CustomFormsInfo.JsonText = jsonForms;
            _estData.Changed = true;
        }

        /// <summary>
        /// Cleans up the XML store, then detaches the handlers this class attached to each form tab
        /// and lets each tab clean itself up.
        /// </summary>
        public void CleanUp()
        {
            _formsData.CleanUp();

            foreach (var tabViewModel in AllAddedFormViewModels)
            {
                var formViewModel = tabViewModel as FormViewModel;
                if (formViewModel != null)
                {
                    formViewModel.CheckTitleOnChange -= CheckTitle;
                    formViewModel.SaveXml -= SaveXmlToEstData;
                    formViewModel.CloseForm -= RemoveForm;
                    formViewModel.CleanUp();
                }

                var jsonFormViewModel = tabViewModel as JsonFormViewModel;
                if (jsonFormViewModel != null)
                {
                    jsonFormViewModel.CheckTitleOnChange -= CheckTitle;
                    jsonFormViewModel.SaveXml -= SaveXmlToEstData;
                    jsonFormViewModel.CloseForm -= RemoveForm;
                    jsonFormViewModel.CleanUp();
                }
            }
        }

        /// <summary>
        /// Re-reads the read-only state, pushes it to the Add command and every form tab, then
        /// removes or re-appends the Add tab. When the estimate becomes editable again, the Add tab
        /// goes back to the end of the list.
        /// </summary>
        private void RefreshReadOnlyStatus()
        {
            var isReadOnlyStatus = _estData.IsReadOnlyStatus();
            _AddFormTab.AddFormCommand.IsEnabled = !isReadOnlyStatus;
            foreach (var tabViewModel in AllAddedFormViewModels)
            {
                (tabViewModel as FormViewModel)?.RefreshReadOnlyStatus(isReadOnlyStatus);
                (tabViewModel as JsonFormViewModel)?.RefreshReadOnlyStatus(isReadOnlyStatus);
            }
            if (isReadOnlyStatus)
                AllAddedFormViewModels.Remove(_AddFormTab);
            else if (!AllAddedFormViewModels.Contains(_AddFormTab))
                AllAddedFormViewModels.Add(_AddFormTab);

            OnChange(nameof(AllAddedFormViewModels));
        }

        /// <summary>
        /// Returns a title not used by any tab by appending " (n)". It rescans until a pass changes
        /// nothing, since a suffixed name can itself collide. With tabs "Form (1)" then "Form" and
        /// input "Form", pass one yields "Form (1)", pass two "Form (2)", and pass three finds no
        /// match. The result is delivered synchronously through onComplete.
        /// </summary>
        private void CheckTitle(string curFormTitle, Action<string> onComplete)
        {
            bool needRecheck = true;
            string titleVal = curFormTitle;
            int suffix = 1;
            while (needRecheck)
            {
                needRecheck = false;
                int original = suffix;
                foreach (var formViewModel in AllAddedFormViewModels)
                {
                    if (formViewModel.Title == titleVal)
                    {
                        titleVal = curFormTitle + " (" + Convert.ToString(suffix++) + ")";
                    }
                }
                if (original != suffix)
                {
                    needRecheck = true;
                }
            }
            onComplete.Invoke(titleVal);
        }

        /// <summary>
        /// Starts adding the form chosen on the Add tab. It ignores the call unless the Add tab is
        /// selected and no other add is running.
        /// </summary>
        private void AddForm(CustomFormGenericSelectionItem selectedItem)
        {
            if (IsBusyAddingForm || !(CurrentFormViewModel is AddFormViewModel))
            {
                return;
            }
            IsBusyAddingForm = true;

            if (selectedItem == null)
            {
                ShowMessageBox(MessageType.Error, RS.ECS_ERR_UNABLE_TO_RETRIEVE_FILE, null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }

            // XML templates come from the custom forms table and JSON templates from the template
            // cache. Both return through callbacks.
            if (selectedItem.SourceType == CustomFormSourceType.Xml)
                _customFormsTable.GetAsync(selectedItem.TemplateId, (result, rec) => 
                    {
                        AddFormFromRecord(result, rec, selectedItem, false); 
                    });
            else
                _estData.JsonFormTemplateCache.GetByTemplateIdAsync(
                    selectedItem.TemplateId, 
                    (retrievedSuccessfully, record) => 
                        { 
                            // A new form gets a fresh id in the estimate and takes focus.
                            // Read-only is false because adding is only reachable through the Add
                            // tab, which exists only while the estimate is editable.
                            AddFormFromJsonRecord(Guid.NewGuid(), retrievedSuccessfully, record, selectedItem, true, false);
                        });
        }

        /// <summary>
        /// Builds a JSON tab from a fetched template. It is used both when loading saved forms and
        /// when adding new ones. Each failure shows an error and resets the busy flag without
        /// adding a tab.
        /// </summary>
        private void AddFormFromJsonRecord(
            Guid idInEst, 
            bool retrievedSuccessfully, 
            CustomFormJsonRecord record,
            CustomFormGenericSelectionItem selectedItem, 
            bool changeFocusToNewForm,
            bool isReadOnlyStatus
            )
        {
            if (!retrievedSuccessfully)
            {
                ShowMessageBox(MessageType.Error, RS.ECS_ERR_UNABLE_TO_RETRIEVE_FILE, null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }

            // The store registers the form's data under idInEst and returns the parsed template
            // with it. A null template means the record could not be used.
            var addFormResult = 
                _jsonFormsData.AddForm(
                    idInEst,
                    record);

            var template = addFormResult.Template;
            var data = addFormResult.Data;

            if (template == null)
            {
                ShowMessageBox(MessageType.Error, Core.Data.Res.RS.COULD_NOT_LOAD_INFORMATION_FROM_DB(selectedItem.Name), null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }

            var formTitle = JsonFormUtils.GetFormTitle(selectedItem.Name, template.Name, _cultureCode);
            // CheckTitle calls back synchronously, so formTitle already holds the deduplicated
            // title when the view model below is built.
            CheckTitle(formTitle, (titleVal) =>
            {
                formTitle = titleVal;
            });

            try
            {
                var model = new JsonFormModel(
                    template,
                    data,
                    record.Settings as CustomFormSettings,
                    _estData,
                    _cultureCode);

                var newJsonFormViewModel = new JsonFormViewModel(
                    model,
                    _estData,
                    SaveJsonToEstData,
                    isReadOnlyStatus)
                {
                    CheckTitleOnChange = CheckTitle,
                    Title = formTitle,
                    CloseForm = RemoveForm,
                };

                // The insertion and the max check are dispatched, so the tab list changes only
                // inside the dispatcher callback.
                DispatcherManager.BeginInvoke(() =>
                {
                    AddNewFormViewModel(newJsonFormViewModel, changeFocusToNewForm);
                    RemoveFormFromAddListIfMaxReached(selectedItem);
                });
            } 
            catch(Exception exc)
            {
                ShowMessageBox(MessageType.Error, Core.Data.Res.RS.COULD_NOT_DISPLAY_FORM(formTitle), null, default(MessageBoxAutoId));
                Log.LogException(exc);
                IsBusyAddingForm = false;
                return;
            }
        }

        /// <summary>
        /// Counts the open tabs built from the same template and of the same source type. The limit
        /// is taken from the last matching tab. For example, with two matching tabs and MaxAllowed
        /// 2, 2 &gt;= 2 returns true. A limit that is null or 0 never counts as reached.
        /// </summary>
        private bool CustomFormMaxReached(CustomFormGenericSelectionItem selectedItem, out int? maxAllowed)
        {
            var numberOfCurrentFormInstances = 0;
            maxAllowed = 0;
            foreach (var viewModel in AllAddedFormViewModels)
            {
                var xmlFormViewModel = viewModel as FormViewModel;
                if (selectedItem.SourceType == CustomFormSourceType.Xml && xmlFormViewModel != null)
                    if(xmlFormViewModel.DbCode == selectedItem.TemplateId)
                    {
                        numberOfCurrentFormInstances++;
                        maxAllowed = xmlFormViewModel.MaxAllowed;
                    }

                var jsonFormViewModel = viewModel as JsonFormViewModel;
                if (selectedItem.SourceType == CustomFormSourceType.Json && jsonFormViewModel != null)
                    if (jsonFormViewModel.Id == selectedItem.TemplateId)
                    {
                        numberOfCurrentFormInstances++;
                        maxAllowed = jsonFormViewModel.MaxAllowed;
                    }
            }

            if (maxAllowed.HasValue && maxAllowed > 0 && numberOfCurrentFormInstances >= maxAllowed.Value)
                return true;

            return false;
        }

        /// <summary>
        /// Builds an XML tab from a table record. It fails with an error if the fetch failed, the
        /// record has no bytes, the XML cannot be extracted, or the store rejects it.
        /// </summary>
        private void AddFormFromRecord(bool result, CustomFormRecord rec, CustomFormGenericSelectionItem selectedItem, bool isReadOnlyStatus)
        {
            if (!result || rec?.DocBytes == null)
            {
                ShowMessageBox(MessageType.Error, RS.ECS_ERR_UNABLE_TO_RETRIEVE_FILE, null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }

            string xmlStr;
            if (!rec.GetXml(out xmlStr))
            {
                ShowMessageBox(MessageType.Error, Core.Data.Res.RS.COULD_NOT_LOAD_XML_FROM_FILE(string.Empty), null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }

            var formObj = _formsData.AddForm(
                xmlStr,
                _estData.EstimateDoc.GetDOM(),
                _estData.Xm8State,
                TranslationHelper,
                selectedItem.TemplateId);

            if (formObj == null)
            {
                ShowMessageBox(MessageType.Error, Core.Data.Res.RS.COULD_NOT_LOAD_INFORMATION_FROM_DB(selectedItem.Name), null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }

            // The selection item's name is used as the title, falling back to the form's
            // description when the name is empty.
            var formTitle = selectedItem.Name;
            if (string.IsNullOrEmpty(formTitle))
                formTitle = formObj.Description;
            try
            {
                var newFormViewModel = new FormViewModel((Form)formObj, _estData, isReadOnlyStatus)
                {
                    CheckTitleOnChange = CheckTitle,
                    SaveXml = SaveXmlToEstData,
                    Title = formTitle,
                    CloseForm = RemoveForm,
                };

                AddNewFormViewModel(newFormViewModel, true);
                RemoveFormFromAddListIfMaxReached(selectedItem);
            }
            catch
            {
                ShowMessageBox(MessageType.Error, Core.Data.Res.RS.COULD_NOT_DISPLAY_FORM(formTitle), null, default(MessageBoxAutoId));
                IsBusyAddingForm = false;
                return;
            }
        }

        /// <summary>
        /// Hides the template from the Add tab's list once its instance limit is reached.
        /// RemoveForm adds it back.
        /// </summary>
        private void RemoveFormFromAddListIfMaxReached(CustomFormGenericSelectionItem selectedItem)
        {
            if (CustomFormMaxReached(selectedItem, out int? maxAllowed))
                _AddFormTab?.RemoveFormFromAddList(selectedItem.TemplateId);
        }

        private void AddNewFormViewModel(CustomFormTabViewModel newForm, bool changeFocusToNewForm)
        {
            if (changeFocusToNewForm)
                CurrentFormViewModel = newForm;

            // New tabs go just before the Add tab so it stays last. When the Add tab is absent
            // (read-only), IndexOf returns -1 and the tab is appended.
            var indexOf = AllAddedFormViewModels.IndexOf(_AddFormTab);

            if (indexOf == -1)
                AllAddedFormViewModels.Add(newForm);
            else
                AllAddedFormViewModels.Insert(indexOf, newForm);

            OnChange(nameof(AllAddedFormViewModels));

            if (changeFocusToNewForm)
                OnChange(nameof(CurrentFormViewModel));

            // Reaching this point ends a successful add, so the busy flag is cleared here.
            IsBusyAddingForm = false;
        }
    }
}
