/*
 * Binds the custom roof dialog presenter and model into a window type.
 */
using Sketch.MP.Model;
using Sketch.MP.Presenter;

namespace Sketch.UI
{
    public class CustomRoofDlgWrapper : Core.UI.WindowBase<CustomRoofDlgPresenter, CustomRoofDlgModel>
    {
    }
}
