/*
 * Builds and caches the side-menu page for the required-steps item of the estimate writer.
 * GetControl checks the shared _menuControls cache first and builds a page only on a miss, so each
 * menu item is set up once, and later requests return the same header control or null. The
 * required view is created on first use and reused, and its status-change callback goes through
 * the presenter's ChangeStatusPresenter. Cleanup runs the base cleanup and then drops the view,
 * presenter and document references.
 */
using Jalterel.Core.Project;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EW.Menu.Required;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;
using Ixrerio.UI.EW.Menu.Required;
using Ixrerio.UI.Low;
using Ixrerio.UI.Low.Menu;

namespace Ixrerio.UI.EW.Menu.Creators
{
    internal class RequiredMenuCreator : BaseMenuCreator
    {
        #region Variables
        /// <summary>
        /// The required view
        /// </summary>
        private RequiredView _requiredView;
        private EstimateWriterPresenter _writerPresenter;
        private EstimateDoc _doc;
        #endregion
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sideBar">The side menu being used</param>
        public RequiredMenuCreator(SideBarControl sideBar, EstimateWriterPresenter estWriterPresenter)
            : base(sideBar)
        {
            _writerPresenter = estWriterPresenter;
            _doc = estWriterPresenter.EstData.EstimateDoc;
        }

        #endregion Constructors

        #region Private Propeties

        private ChangeStatusPresenter StatusChanger => _writerPresenter.ChangeStatusPresenter;

        public bool IsCompleted => _doc.Info.Status == Ixrerio.Data.ProjDoc.ProjectStatus.Completed;

        #endregion Private Propeties

        #region Internal Methods

        /// <summary>
        /// Returns the registered Control, if it exists.
        /// </summary>
        /// <param name="menuItem">The menu item to return the Control for.</param>
        /// <returns>Returns the registered Control, if it exists.</returns>
        public NotifyControl GetControl(MenuItemBase menuItem)
        {
            NotifyControl menuControl;
            // A cached entry, including a cached null, is returned here, which also keeps the Add
            // calls below from meeting a key that is already present.
            if (_menuControls.TryGetValue(menuItem, out menuControl))
                return menuControl;

            // Matches on the exact runtime type name; any other type falls through to the cached
            // null result.
            switch (menuItem?.GetType().Name)
            {
                case ("RequiredMenuItem"):
                {
                    // Must run before the view is touched below, because it creates _requiredView
                    // on first use.
                    SetupCompleteButton();

                    // The type check guards the cast, so the view link and warning subscription
                    // happen only for an actual RequiredMenuItem instance.
                    if (menuItem is RequiredMenuItem requiredMenuItem)
                    {
                        _requiredView.RequiredMenuItem = requiredMenuItem;
                        // A warning change on the item then re-runs the view's reset.
                        requiredMenuItem.WarningUpdated += _requiredView.ResetRequired;
                    }

                    menuItem.Enter += (s, e) =>
                    {
                        _requiredView.SetRequiredState(null);
                        _requiredView.ResetRequired();
                    };

                    var requiredHeader = GetNavHeader(menuItem, _writerPresenter, _requiredView);
                    _menuControls.Add(menuItem, requiredHeader);
                    return requiredHeader;
                }
            }

            // Caching null for unhandled items means the name switch runs only once per item.
            _menuControls.Add(menuItem, null);
            return null;
        }

        /// <summary>
        /// Creates the required menu item parameters.
        /// </summary>
        /// <returns></returns>
        internal RequiredParameters CreateRequiredParameters()
        {
            return new RequiredParameters { EstWriterPresenter = _writerPresenter };
        }

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Setup the required menu, one time creation
        /// </summary>
        private void SetupCompleteButton()
        {
            // One view is shared by every required item; later calls only install the status
            // callback again.
            if (_requiredView == null)
            {
                _requiredView = new RequiredView
                {
                    ExitEstimate = _writerPresenter.ExitCommand
                };
            }

            _requiredView.SetRequiredState(status =>
            {
                // StatusChanger is read when the callback runs, so it uses whatever
                // ChangeStatusPresenter the presenter holds at that moment.
                StatusChanger.ChangeStatus(status, null);
            });
        }
        #endregion

        public override void Cleanup()
        {
            base.Cleanup();
            _requiredView = null;
            _writerPresenter = null;
            _doc = null;
        }
    }
}
