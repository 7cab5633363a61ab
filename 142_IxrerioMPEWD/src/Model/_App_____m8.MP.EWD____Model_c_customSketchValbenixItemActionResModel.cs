/*
 * Holds mass-change state for selected sketch objects: the option list, chosen index and question
 * name. MassChangeMsg is rebuilt from the resource on every read, using NumOfSelectedObjs.
 * SendSketchMessage forwards to the workspace and does nothing when it is null.
 */
using System.Collections.Generic;
using Core.Sys.Windows;
using Sketch.Interface;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model
{
    public class SketchValbenixItemActionResModel : IModel
    {
        private ISketchWorkspace _sketchWorkspace;

        public int NumOfSelectedObjs { get; set; }

        public string MassChangeMsg => RS.VALBENIX_ITEMS_MASS_CHANGE(NumOfSelectedObjs);

        public List<ValbenixItemActionItemQuestionChoice> MassChangeOptions { get; set; }

        public int MassChangeOptionIndex { get; set; }

        public string QuestionName { get; set; }

        public SketchValbenixItemActionResModel(ISketchWorkspace sketchWorkspace)
        {
            this._sketchWorkspace = sketchWorkspace;
        }

        public void SendSketchMessage(MESSAGE_ID msg, List<object> data)
        {
            this._sketchWorkspace?.SendSketchMessage(msg, data);
        }
    }
}
