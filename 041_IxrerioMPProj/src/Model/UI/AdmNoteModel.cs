/*
 * Holds the state and estimate data passed to the constructor, plus notes text that stays null
 * until a caller sets it.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model.UI
{
    public class AdmNoteModel : IModel
    {
        public AdmNoteModel(IXm8State state, EstData estimateData)
        {
            State = state;
            EstimateData = estimateData;
        }

        public EstData EstimateData { get; set; }

        public IXm8State State { get; set; }

        public string NotesText { get; set; }
    }
}
