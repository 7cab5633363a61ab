/*
 * Ties the preferences window to its presenter and model types through WindowBase, and adds
 * nothing else.
 */
using Core.UI;
using Sketch.MP.Model;
using Sketch.MP.Presenter;

namespace Sketch.UI
{
    public class PreferencesFormWrapper : WindowBase<PreferencesFormPresenter, PreferencesFormModel>
    {
        public PreferencesFormWrapper()
        {
        }
    }
}
