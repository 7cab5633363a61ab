/*
 * Declares a window base typed on the main presenter and model, adding no members of its own.
 */
using Core.UI;
using DataMigrationTool.Model;
using DataMigrationTool.Presenter;

namespace DataMigrationTool.View
{
    public class MainWindowWrapper : WindowBase<MainPresenter, MainModel>
    {
        public MainWindowWrapper()
        {
        }
    }
}
