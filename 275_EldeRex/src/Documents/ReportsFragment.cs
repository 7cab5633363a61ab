/*
 * Reports screen built on BaseDocumentsFragment, backed by the current project's Reports model.
 * Its options menu shows either a report language chooser or a resequence command, depending on
 * IsAvailableDocumentsVisible. The chosen language is stored as a culture code in Preferences; the
 * choice dialog's handler is attached when shown, re-attached in OnResume, detached in OnPause,
 * and removes itself after one choice. Resequencing asks for confirmation first, and FEMA flood
 * projects get a FEMA sort prompt that reorders items before renumbering them.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Shared.Logging;
using Shared.Models;
using Shared.Project.Documents;
using Shared.Res;
using EldeRex.AndroidShared;

namespace EldeRex.Documents
{
    public class ReportsFragment : BaseDocumentsFragment
    {
        private DocumentsModel _documentsModel;
        public const string FragmentTag = "EldeRex.reports.ReportsFragment";

        private const string LanguageChooserFragmentTag = "EldeRex.reports.ReportsFragment.LanguageChooserFragment";

        /// <summary>
        /// Filled from the project model in LoadData.
        /// </summary>
        public override DocumentsModel DocumentModel => _documentsModel;

        public override string Tag => FragmentTag;

        public override string Title => RS.LBL_REPORTS_TITLE;

        public override int ContentDescriptionResId => Resource.String.app_description_reports_home_screen;

        /// <summary>
        /// Recreated on every LoadData; maps between the chooser's indexes, display names and
        /// culture codes.
        /// </summary>
        private LangChooserModel _reportLangModel;

        protected override void LoadData()
        {
            _reportLangModel = new LangChooserModel();

            // An already loaded model is kept, and only the first load takes it from the project.
            if (_documentsModel == null)
            {
                _documentsModel = ModelManager.CurrentProjectModel.Reports;
            }
            base.LoadData();
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            base.OnPrepareOptionsMenu(menu);
            var item = menu.FindItem(Resource.Id.choose_report_language_item);

            item?.SetTitle(RS.CHOOSE_REPORT_LANGUAGE);

            // The two items are shown in opposite cases, so only one of them is visible at a time.
            item?.SetVisible(IsAvailableDocumentsVisible);

            var item2 = menu.FindItem(Resource.Id.resequence_line_items_item);
            item2?.SetTitle(RS.RESEQUENCE_LINE_ITEMS);
            item2?.SetVisible(!IsAvailableDocumentsVisible);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.choose_report_language_item)
            {
                var savedCultureCode = Preferences.Instance.ReportsCultureCode;
                // The saved culture's index becomes the preselected entry in the chooser.
                var savedCultureIndex = _reportLangModel.GetIndexFromCultureCode(savedCultureCode);

                var dlg = AndroidShared.Dialogs.XactChoiceDialogFragment.Create(RS.LBL_SETTINGS_SELECTED_LANGUAGE, _reportLangModel.DisplayNameArray, savedCultureIndex);
                dlg.OnXactChoiceSelected += HandleOnLanguageChosen;
                dlg.Show(FragmentManager, LanguageChooserFragmentTag);
                return true;
            }

            if (item.ItemId == Resource.Id.resequence_line_items_item)
            {
                OnResequenceLineItemsClicked();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        public override void OnResume()
        {
            base.OnResume();

            // A chooser still open from before the pause gets the handler back that OnPause
            // removed.
            var languageChooserDialog = FragmentManager.FindFragmentByTag(LanguageChooserFragmentTag);
            if (languageChooserDialog != null)
            {
                ((AndroidShared.Dialogs.XactChoiceDialogFragment)languageChooserDialog).OnXactChoiceSelected += HandleOnLanguageChosen;
            }

            
            // The resequence prompt's positive action is a lambda that is not restored with the
            // dialog, so it is set again on resume. Both prompts share MessageDialogTag, so the
            // action is chosen the same way the prompt was.
            var messageDialog = FragmentManager.FindFragmentByTag(MessageDialogTag) as AndroidShared.Dialogs.XactMessageDialogFragment;
            // The prompt is chosen the same way as in OnResequenceLineItemsClicked, so FEMA flood
            // projects get the FEMA resequence.
            if (messageDialog != null)
            {
                messageDialog.OnPositiveButton = (bundle) =>
                {
                    if (DocumentModel.IsFEMAFloodProject)
                    {
                        OnFemaResequenceItems();
                        return;
                    }
                    OnResequenceItems();
                };
            }
        }

        public override void OnPause()
        {
            // Pairs with the subscription in OnResume, so the handler is never attached twice to
            // the same dialog.
            var frag = FragmentManager.FindFragmentByTag(LanguageChooserFragmentTag);
            if (frag != null)
            {
                ((AndroidShared.Dialogs.XactChoiceDialogFragment)frag).OnXactChoiceSelected -= HandleOnLanguageChosen;
            }
            
            base.OnPause();
        }

        protected override IEnumerable<string> GetMenuOptions()
        {
            // Menu order is Print, then Upload for assignments only, then Delete.
            yield return RS.PRINT;
            if (DocumentModel.IsAssignment)
            {
                yield return RS.UPLOAD_LBL;
            }
            yield return RS.DELETE;
        }

        private void OnResequenceLineItemsClicked()
        {
            // FEMA flood projects are offered the FEMA sort instead of plain resequencing.
            if (DocumentModel.IsFEMAFloodProject)
            {
                ShowFemaSortDialog();
                return;
            }

            ShowResequenceLineItemsDialog();
        }

        private void ShowResequenceLineItemsDialog()
        {
            var dlg = AndroidShared.Dialogs.XactMessageDialogFragment.CreateDismissing(string.Empty, RS.RESEQUENCE_LINE_ITEMS_PROMPT, RS.YES, RS.NO);
            dlg.Show(FragmentManager, MessageDialogTag);

            // The positive action is set after Show, and OnResume sets it again if the dialog is
            // recreated.
            dlg.OnPositiveButton = (bundle) =>
            {
                OnResequenceItems();
            };
        }

        private void ShowFemaSortDialog()
        {
            var dlg = AndroidShared.Dialogs.XactMessageDialogFragment.CreateDismissing(string.Empty, RS.SORT_BY_FEMA_PROMPT, RS.YES, RS.NO);
            dlg.Show(FragmentManager, MessageDialogTag);

            dlg.OnPositiveButton = (bundle) =>
            {
                OnFemaResequenceItems();
            };
        }

        private void HandleOnLanguageChosen(AndroidShared.Dialogs.XactChoiceDialogFragment sender, int selectedIndex, string selectedValue)
        {
            // The handler detaches itself, so each chooser reports at most one choice to this
            // fragment.
            sender.OnXactChoiceSelected -= HandleOnLanguageChosen;
            // An index of -1 leaves the saved culture code unchanged.
            if (selectedIndex != -1)
            {
                string newCulture = _reportLangModel.GetCultureCode(selectedIndex);
                Preferences.Instance.ReportsCultureCode = newCulture;
            }
        }

        private void OnResequenceItems()
        {
            DocumentsLogger.ResequencedLineItems(ResequenceMode.Resequence);
            DocumentModel.ResequenceLineNumbers();
        }

        private void OnFemaResequenceItems()
        {
            DocumentsLogger.ResequencedLineItems(ResequenceMode.FEMASort);
            // The FEMA reorder runs first, then line numbers are renumbered to follow the new
            // order.
            DocumentModel.ResequenceFEMAFloodProject();
            DocumentModel.ResequenceLineNumbers();
        }
    }
}
