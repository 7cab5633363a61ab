/*
 * Shows and checks the region properties page: the page takes its data from a presenter, and
 * before any save it checks the region name and the start and end ZIP or postal codes. Initialize
 * must run first, because it stores the presenter that every later call uses. Saving comes in two
 * forms, an async one and a blocking one. Each form runs its own check, which reads the country
 * combo box and the trimmed start and end texts and passes them to the presenter. When the check
 * fails, the failure mode picks the message to show and the field that gets focus. Only a passing
 * check goes on to the presenter's save.
 */
using System;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;

namespace Ixrerio.UI.Setup {
   /// <summary>
   /// Interaction logic for RegionProperties.xaml
   /// </summary>
   public partial class RegionPropertiesNew : ControlBase, IPreferencePageView<RegionPropertiesPresenter, RegionPropertiesModel> {
      /// <summary>
      /// Assigned only in Initialize. SaveData, SaveDataAsync and both check methods dereference
      /// it, so calling any of them before Initialize throws a NullReferenceException.
      /// </summary>
      RegionPropertiesPresenter _presenter;

      public RegionPropertiesNew() {
         InitializeComponent();
      }

      #region IPreferencePageView Members
      /// <summary>
      /// The presenter also becomes the DataContext, so the XAML bindings resolve against it.
      /// </summary>
      public void Initialize(RegionPropertiesPresenter presenter) {
         this.DataContext = presenter;
         // _presenter is assigned only after presenter.Initialized() returns, so the field is
         // still null during that call.
         presenter.Initialized();
         _presenter = presenter;
      }

      /// <summary>
      /// Call the Presenter to save any pending edits/changes.
      /// </summary>
      /// <remarks>
      /// The region properties are validated first; nothing is saved when they are not valid.
      /// </remarks>
      public void SaveDataAsync(Action<bool, bool> onComplete) {
         // The check runs first. An invalid result reports (false, false) to onComplete, meaning
         // nothing was saved or modified. A valid one passes the presenter's own success and
         // modified flags through unchanged.
         ValidateRegionPropertiesAsync(delegate(bool valid) {
            if (!valid) {
               SysAction.RunAction(onComplete, false, false);
            } else {
               _presenter.SaveDataAsync((success, modified) => SysAction.RunAction(onComplete, success, modified));
            }
         });
      }

      void ValidateRegionPropertiesAsync(Action<bool> onComplete) {
         // The country is found by comparing the combo box's displayed text with each country's
         // display name. If the text matches neither, both flags are false. Messages below use ZIP
         // wording only when isUSA is true and postal wording otherwise. For example, a Canada
         // selection gets PL_UI_START_POSTAL_INCOMPLETE rather than PL_UI_START_ZIP_INCOMPLETE.
         var isUSA = _countryCbx.Text == Core.Data.Country.GetName(CountryType.USA);
         var isCanada = _countryCbx.Text == Core.Data.Country.GetName(CountryType.CANADA);
         // Trimming removes leading and trailing whitespace only. Blanks inside the code still
         // reach the presenter, which can report START_ZIP_BLANK_SPACE or END_ZIP_BLANK_SPACE.
         var start = _startMev.Text.Trim();
         var end = _endMev.Text.Trim();
         _presenter.ValidateRegionPropertiesAsync(
            isUSA,
            isCanada,
            start,
            end,
            (valid, failMode, regionSettingsDoc) => {
               if (!valid) {
                  // A failure mode without a case here shows no message and moves no focus, but
                  // the result still reports invalid.
                  switch (failMode) {
                     case RegionPropertiesPresenter.FAILINGMODE.EMPTY_NAME:
                        MessageBoxNew.Warning(this, RS.WO_UI_NAME_CANNOT_BE_BLANK);
                        _nameTbx.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.DUPLICATE_NAME:
                        // The duplicate-name message is built from the name label's text and the
                        // presenter's current RegionName.
                        MessageBoxNew.Warning(this, RS.IXRERIO_ALREADY_EXISTS(_nameLbl.Text, _presenter.RegionName));
                        _nameTbx.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.INCOMPLETE_START_ZIP:
                        MessageBoxNew.Info(this, isUSA ? RS.PL_UI_START_ZIP_INCOMPLETE : RS.PL_UI_START_POSTAL_INCOMPLETE);
                        _startMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.INCOMPLETE_END_ZIP:
                        MessageBoxNew.Info(this, isUSA ? RS.PL_UI_END_ZIP_INCOMPLETE : RS.PL_UI_END_POSTAL_INCOMPLETE);
                        _endMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.START_ZIP_BLANK_SPACE:
                        MessageBoxNew.Info(this, RS.PL_UI_POSTAL_CANNOT_CONTAIN_BLANKS);
                        _startMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.END_ZIP_BLANK_SPACE:
                        MessageBoxNew.Info(this, RS.PL_UI_POSTAL_CANNOT_CONTAIN_BLANKS);
                        _endMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.END_ZIP_PRECEEDS_START_ZIP:
                        MessageBoxNew.Info(this, isUSA ? RS.PL_UI_END_ZIP_CANNOT_PRECEED_START : RS.PL_UI_END_POSTAL_CANNOT_PRECEED_START);
                        _endMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.START_ZIP_ANOTHER_RANGE:
                        // Unlike the end-range message, the start-range message also includes the
                        // presenter's StartZipCode along with the conflicting range.
                        MessageBoxNew.Info(this, isUSA ? RS.PL_UI_START_ZIP_IN_EXISTING_RANGE(_presenter.StartZipCode, regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd) :
                                                         RS.PL_UI_START_POSTAL_IN_EXISTING_RANGE(_presenter.StartZipCode, regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd));
                        _startMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.END_ZIP_ANOTHER_RANGE:
                        MessageBoxNew.Info(this, isUSA ? RS.PL_UI_END_ZIP_IN_EXISTING_RANGE(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd) :
                                                         RS.PL_UI_END_POSTAL_IN_EXISTING_RANGE(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd));
                        _endMev.Focus();
                        break;
                     case RegionPropertiesPresenter.FAILINGMODE.ANOTHER_RANGE_IN_THIS_RANGE:
                        MessageBoxNew.Info(this, isUSA ? RS.REGION_ZIP_CODE_RANGE_OVERLAP(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd) :
                                                         RS.REGION_POSTAL_CODE_RANGE_OVERLAP(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd));
                        // An existing range that lies inside the entered one sends focus to the
                        // start field.
                        _startMev.Focus();
                        break;
                  }
               }
               // onComplete is called on both outcomes, after any message has been shown.
               SysAction.RunAction(onComplete, valid);
            });
      }

      /// <summary>
      /// Call the Presenter to save any pending edits/changes.
      /// Returns "true" if successfull; "false" otherwise.
      /// </summary>
      /// <param name="modified"></param>
      /// <returns></returns>
      public bool SaveData(out bool modified) {
         // The out parameter has to be assigned before the early return. It stays false when the
         // check fails, so callers see an unmodified, unsaved page.
         modified = false;
         if (!ValidateRegionProperties())
            return false;

         // Reached only after a passing check. Both the result and modified come straight from the
         // presenter.
         return _presenter.SaveData(out modified);
      }

      /// <summary>
      /// Blocking version of ValidateRegionPropertiesAsync, with the same inputs and the same
      /// mapping from failure mode to message and focus. When a failure mode is added or changed,
      /// both switches need the same edit.
      /// </summary>
      bool ValidateRegionProperties() {
         var isUSA = _countryCbx.Text == Core.Data.Country.GetName(CountryType.USA);
         var isCanada = _countryCbx.Text == Core.Data.Country.GetName(CountryType.CANADA);
         var start = _startMev.Text.Trim();
         var end = _endMev.Text.Trim();
         RegionPropertiesPresenter.FAILINGMODE failMode;
         RegionSettingsDoc regionSettingsDoc;
         // failMode and regionSettingsDoc are read only when valid is false.
         var valid = _presenter.ValidateRegionProperties(isUSA, isCanada, start, end, out failMode, out regionSettingsDoc);
         if (!valid) {
            switch (failMode) {
               case RegionPropertiesPresenter.FAILINGMODE.EMPTY_NAME:
                  MessageBoxNew.Warning(this, RS.WO_UI_NAME_CANNOT_BE_BLANK);
                  _nameTbx.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.DUPLICATE_NAME:
                  MessageBoxNew.Warning(this, RS.IXRERIO_ALREADY_EXISTS(_nameLbl.Text, _presenter.RegionName));
                  _nameTbx.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.INCOMPLETE_START_ZIP:
                  MessageBoxNew.Info(this, isUSA ? RS.PL_UI_START_ZIP_INCOMPLETE : RS.PL_UI_START_POSTAL_INCOMPLETE);
                  _startMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.INCOMPLETE_END_ZIP:
                  MessageBoxNew.Info(this, isUSA ? RS.PL_UI_END_ZIP_INCOMPLETE : RS.PL_UI_END_POSTAL_INCOMPLETE);
                  _endMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.START_ZIP_BLANK_SPACE:
                  MessageBoxNew.Info(this, RS.PL_UI_POSTAL_CANNOT_CONTAIN_BLANKS);
                  _startMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.END_ZIP_BLANK_SPACE:
                  MessageBoxNew.Info(this, RS.PL_UI_POSTAL_CANNOT_CONTAIN_BLANKS);
                  _endMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.END_ZIP_PRECEEDS_START_ZIP:
                  MessageBoxNew.Info(this, isUSA ? RS.PL_UI_END_ZIP_CANNOT_PRECEED_START : RS.PL_UI_END_POSTAL_CANNOT_PRECEED_START);
                  _endMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.START_ZIP_ANOTHER_RANGE:
                  MessageBoxNew.Info(this, isUSA ? RS.PL_UI_START_ZIP_IN_EXISTING_RANGE(_presenter.StartZipCode, regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd) :
                                                    RS.PL_UI_START_POSTAL_IN_EXISTING_RANGE(_presenter.StartZipCode, regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd));
                  _startMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.END_ZIP_ANOTHER_RANGE:
                  MessageBoxNew.Info(this, isUSA ? RS.PL_UI_END_ZIP_IN_EXISTING_RANGE(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd) :
                                                   RS.PL_UI_END_POSTAL_IN_EXISTING_RANGE(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd));
                  _endMev.Focus();
                  break;
               case RegionPropertiesPresenter.FAILINGMODE.ANOTHER_RANGE_IN_THIS_RANGE:
                  MessageBoxNew.Info(this, isUSA ? RS.REGION_ZIP_CODE_RANGE_OVERLAP(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd) :
                                                   RS.REGION_POSTAL_CODE_RANGE_OVERLAP(regionSettingsDoc.ZipStart, regionSettingsDoc.ZipEnd));
                  _startMev.Focus();
                  break;
            }
         }
         // Any message has already been shown by this point, so callers only decide whether to go
         // on with the save.
         return valid;
      }
      #endregion
   }
}
