/*
 * Passes the metric flag and translator to OptionEditorModel and adds no behavior of its own.
 */
using Core.Interface.ITables;
using Core.Sys;

namespace Core.MP.Model
{
    public class SketchOptionEditorModel : OptionEditorModel
    {
        public SketchOptionEditorModel(bool useMetric, Translator translator)
            : base(useMetric, translator)
        {
        }
    }
}
