using Core.Sys.Windows;

namespace Ixrerio.MP.Low.Menu.MenuItemParams
{
    /// <summary>
    /// Gives the required-items section the estimate writer presenter.
    /// </summary>
    public class RequiredParameters
    {
        public PresenterBase EstWriterPresenter { get; set; }
    }
}
