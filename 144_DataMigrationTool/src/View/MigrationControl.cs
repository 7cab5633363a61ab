using DataMigrationTool.Data;
using DataMigrationTool.Menu;
using DataMigrationTool.Model;
using DataMigrationTool.Presenter;
using Ixrerio.MP.Low.Data;
using Ixrerio.UI.Low;

namespace DataMigrationTool.View
{
    /// <summary>
    /// Base for the migration grid views. Key handling is passed to the presenter; navigation
    /// requests are never accepted, since NavigateTo always returns false.
    /// </summary>
    public abstract class MigrationControl : NotifyControl
    {
        private IMigrationPresenter _migPres;

        /// <summary>
        /// The page gets its presenter from the side bar (AddDataContextToControl): its grid's columns follow the
        /// presenter's profiles, and the presenter makes its action items.
        /// </summary>
        protected MigrationControl()
        {
            DataContextChanged += (sender, args) =>
            {
                _migPres = DataContext as IMigrationPresenter;
                if (_migPres == null)
                    return;
                _migPres.UpdateLayout = UpdateGridLayout;
                InitializeColumns(_migPres.MultipleProfiles);
                _migPres.Initialized();
            };
        }
        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            return false;
        }
        public override bool ProcessKey(Ixrerio.MP.Low.Model.KeyPressedData data)
        {
            // Returns false when no presenter is set, so the key falls through to other handlers.
            return _migPres?.ProcessKey(data) ?? false;
        }

        protected abstract void InitializeColumns(bool addProfile);

        protected virtual void UpdateGridLayout() {}
    }
}
