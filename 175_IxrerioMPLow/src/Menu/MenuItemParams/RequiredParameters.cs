using Core.Sys.Windows;

namespace Ixrerio.MP.Low.Menu.MenuItemParams
{
    /// <summary>
    /// Gives the required-items section the estimate writer presenter.
    /// </summary>
    public class RequiredParameters
    {
        // Core.Sys.IPresenter: the estimate writer presenter (Ixrerio.MP.EW) derives from Core.Sys.Presenter, not from
        // Core.Sys.Windows.PresenterBase; both implement IPresenter, and the menu items cast it back.
        public Core.Sys.IPresenter EstWriterPresenter { get; set; }
    }
}
