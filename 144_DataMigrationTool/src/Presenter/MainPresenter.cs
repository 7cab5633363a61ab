using Core.Sys.Windows;
using DataMigrationTool.Menu;
using DataMigrationTool.Model;
using DataMigrationTool.View;
using Shared;
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.UI.Low;

namespace DataMigrationTool.Presenter
{
    /// <summary>
    /// MainMenu is created lazily on first access and then reused.
    /// </summary>
    public class MainPresenter : Core.Sys.PresenterDialog<MainModel>
    {
        private TricklerMainMenu _mainMenu;
        // The root's path id (MainMenuType.Full in another version; no part holds MainMenuType): 0, as 103's Control Center root.
        public TricklerMainMenu MainMenu => _mainMenu ?? (_mainMenu = new TricklerMainMenu(0));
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
