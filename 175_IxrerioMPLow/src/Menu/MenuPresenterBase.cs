/*
 * Base presenter for a menu page that holds its model and the owning dashboard presenter. MenuItem
 * reads and writes through the model, so the model given to the constructor must be non-null
 * before MenuItem or Cleanup is used. Xm8State comes from the dashboard presenter's static
 * property, and Cleanup delegates to the model.
 */
using Ixrerio.Data.Res;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;

namespace Ixrerio.MP.Low.Menu
{
    public abstract class MenuPresenterBase : PresenterBase, IDashboardNav
    {
        protected MenuModelBase _model;

        public virtual string NotFinishedMessage => RS.ADDITIONAL_FEATURES_WILL;

        public bool NotFinished { get; set; }

        public IXm8State Xm8State => DashboardPresenterBase.Xm8State;

        public DashboardPresenterBase DashboardPresenter { get; }

        public MenuItem MenuItem
        {
            get => _model.MenuItem;
            set => _model.MenuItem = value;
        }

        protected MenuPresenterBase([NotNull] MenuModelBase model, DashboardPresenterBase dashboardPresenter)
        {
            DashboardPresenter = dashboardPresenter;
            _model = model;
        }

        public virtual void Cleanup()
        {
            _model.Cleanup();
        }
    }
}
