using Ixrerio.MP.ControlCenter.Menu;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Low.Menu;
using CC = Ixrerio.MP.ControlCenter.Data;

namespace Ixrerio.MP.ControlCenter.Presenter
{
    /// <summary>
    /// Base for a presenter of a menu in a dashboard
    /// </summary>
    public class CCMenuPresenterBase : MenuPresenterBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">The menu model</param>
        /// <param name="dType">The dashboard type</param>
        public CCMenuPresenterBase(MenuModelBase model, CC.DashboardType dType)
            : base(model, new DashboardPresenter(dType, null, CCMainMenu.UserButtonPresenter, CCMainMenu.NotificationsPresenter))
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">The menu model</param>
        /// <param name="dashboardPresenter">The dashboard presenter</param>
        public CCMenuPresenterBase(MenuModelBase model, DashboardPresenterBase dashboardPresenter) : base(model, dashboardPresenter)
        {
        }

        /// <summary>
        /// Null when the base presenter is not a DashboardPresenter, as can happen with the second
        /// constructor.
        /// </summary>
        public DashboardPresenter DashboardPresenter
        {
            get { return base.DashboardPresenter as DashboardPresenter; }
        }
    }
}
