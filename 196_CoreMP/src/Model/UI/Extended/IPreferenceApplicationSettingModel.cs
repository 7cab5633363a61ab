/*
 * Model for choosing a joined profile and a settings user set. It lists profile records and
 * user-set options, tracks the selected and last-used profile, and raises ResetUserSetDropdown.
 * OnSelectedUserSetWillChange takes a callback with a bool argument.
 */
using System.Collections.ObjectModel;
using Core.Sys;


namespace Core.MP.Model.UI.Extended
{
    public interface IPreferenceApplicationSettingModel : IModel
    {
        event System.Action ResetUserSetDropdown;
        ObservableCollection<JoinedProfileSelectionItem> ProfileRecords { get; }
        JoinedProfileSelectionItem SelectedProfileRecord { get; set; }
        JoinedProfileSelectionItem LastUsedProfileRecord { get; }
        ObservableCollection<UserSetSelectionItem> UserSetSelectionOptions { get; }
        SettingsUserSet SelectedUserSet { get; set; }

        void OnSelectedUserSetWillChange(System.Action<bool> OnCompleteTrueToCancel);
    }
}
