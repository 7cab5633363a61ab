/*
 * Code-behind for the tags dialog. It connects the navigation bar and shows presenter messages in
 * info boxes owned by the dialog. Once its own wiring is done, it passes the presenter to the base
 * dialog.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.GlobalChanges.Presenter;

namespace Ixrerio.UI.GlobalChanges
{
    /// <summary>
    /// Interaction logic for PVTagsView.xaml
    /// </summary>
    public partial class PVTagsView : PVDialogBase
    {
        #region Constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public PVTagsView()
        {
            InitializeComponent();

            // This is set after InitializeComponent, so it overrides any value in the XAML. The
            // window then resizes to fit its content in both width and height.
            SizeToContent = SizeToContent.WidthAndHeight;
        }
        #endregion

        #region Override
        /// <summary>
        /// <see cref="PVDialogBase.OnInitialize"/>
        /// </summary>
        protected override void OnInitialize(PVBasePresenter presenter)
        {
            _pvNavigation.Initialize(presenter.PVNavigationPresenter);
            // This reads the _presenter field, so the field must be non-null before this override
            // runs.
            _presenter.ShowMessage += msg => MessageBoxNew.Info(this, msg, null);

            base.OnInitialize(presenter);
        }

        /// <summary>
        /// <see cref="PVDialogBase.OnPVDialogLoaded"/>
        /// </summary>
        protected override void OnPVDialogLoaded()
        {
            if (!_presenter.IsPV)
                return;
        }
        #endregion
    }
}
