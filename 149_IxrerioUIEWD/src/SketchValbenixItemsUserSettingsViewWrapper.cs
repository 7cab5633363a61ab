/*
 * Closes the generic WindowBase over the settings presenter and model, which gives the XAML
 * settings window a non-generic base class.
 */
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    public class SketchValbenixItemsUserSettingsViewWrapper :
        WindowBase<SketchValbenixItemsUserSettingsPresenter,
            SketchValbenixItemsUserSettingsModel>
    {
        public SketchValbenixItemsUserSettingsViewWrapper()
        {
        }
    }
}
