/*
 * Exposes a smart-list presenter, declared never null, and a macro refresh.
 */
using Core.MP.Presenter;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public interface IMacroSLPresenter
    {
        [Core.Sys.NotNull]
        SmartListPresenter GetSLPresenter();
        void RefreshMacro();
    }
}
