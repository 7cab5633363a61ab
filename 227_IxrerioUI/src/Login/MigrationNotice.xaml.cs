using Ixrerio.MP.Proj.Presenter.Login;

namespace Ixrerio.UI.Login
{
    /// <summary>
    /// Interaction logic for MigrationNotice.xaml
    /// </summary>
    public partial class MigrationNotice : MigrationNoticeWrapper
    {
        /// <summary>
        /// Notice view whose content and OK handling come from its presenter.
        /// </summary>
        public MigrationNotice()
        {
            InitializeComponent();
        }
    }
}
