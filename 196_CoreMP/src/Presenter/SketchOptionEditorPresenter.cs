/*
 * Presenter for sketch options that only passes its model to OptionEditorPresenter.
 */
using Core.Data;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
    public class SketchOptionEditorPresenter : OptionEditorPresenter
    {
        public SketchOptionEditorPresenter(SketchOptionEditorModel model) : base(model) { }
    }
}
