using Core.Sys.Windows;
using DataMigrationTool.Menu;
using DataMigrationTool.Model;
using DataMigrationTool.Properties;
using DataMigrationTool.View;
using Shared;
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.UI.Login;
using Ixrerio.UI.Low;

namespace DataMigrationTool.Presenter
{
    /// <summary>
    /// MainMenu is created lazily on first access and then reused.
    /// </summary>
    public class MainPresenter : PresenterDialog<MainModel>
    {
        private TricklerMainMenu _mainMenu;
        public TricklerMainMenu MainMenu => _mainMenu ?? (_mainMenu = new TricklerMainMenu(MainMenuType.Full));
        public string SelectedInstance { get; }

        public MainPresenter(MainModel model, string instance) : base(model)
        {
            SelectedInstance = instance;
        }

        public override void Initialized()
        {
        }
    }
}
