using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Model container for the modify supporting event dialog.
    /// </summary>
    public class ModifySupportingEventInfoModel : Core.Sys.IModel
    {
        private string _desc;
        private double _origRate;
        private bool _descEdited;

        /// <summary>
        /// Reads the description and rate for the given labor efficiency type at once; nothing is
        /// written back until FinishedEditing accepts.
        /// </summary>
        public ModifySupportingEventInfoModel(IXm8State xm8State, SuppEventDoc suppEvent,
            LaborEfficienciesType laborEfficienciesType, bool isReadOnly)
        {
            IsReadOnly = isReadOnly;

            State = xm8State;
            SupportingEventDoc = suppEvent;
            LaborEfficiencyType = laborEfficienciesType;

            // Rate input is limited to 0 through 99.999 with three decimals, matching five digits
            // in all.
            RateModel = new Core.MP.Model.CalcBoxModel
            {
                Format = Core.MP.Model.CalcBoxFormat.Number,
                HideButtonWhenReadOnly = true,
                MinValue = 0.0,
                MaxValue = 99.999,
                NumDecimalPlaces = 3,
                NumDigits = 5
            };

            SetFieldData();
        }

        /// <summary>
        /// Process the changes to the SuppEventDoc contained in this object.
        /// </summary>
        /// <param name="accepted">true == process, false == nothing</param>
        internal void FinishedEditing(bool accepted)
        {
            DialogAccepted = accepted;

            if (accepted)
                CommitDataToDoc();
        }

        /// <summary>
        /// The rate is written only if it differs from the value loaded, and the description only
        /// if Description was assigned, even to the same text. The description is turned from
        /// display text back to a code before storing.
        /// </summary>
        private void CommitDataToDoc()
        {
            if (_origRate != RateModel.DoubleVal)
                SupportingEventDoc.PutRate(LaborEfficiencyType, RateModel.DoubleVal);

            if (_descEdited)
                SupportingEventDoc.PutDesc(LaborEfficiencyType,
                    State.Translator.SptCodeFromDisplay(SupportingEventDoc.Div, Description));
        }

        /// <summary>
        /// Grab the data from the SuppEventDoc and populate this object 
        /// with it.
        /// </summary>
        private void SetFieldData()
        {
            var xlat = State.Translator;

            Description = xlat.SptDescToDisplay(SupportingEventDoc.Div, SupportingEventDoc.Code,
                SupportingEventDoc.GetDesc(LaborEfficiencyType));

            // Keeps the loaded rate so an unchanged value is not written back.
            RateModel.DoubleVal = _origRate = SupportingEventDoc.GetRate(LaborEfficiencyType);

            // Reset after Description is assigned above, since that setter marks it edited.
            _descEdited = false;
        }

        internal bool IsReadOnly { get; private set; }

        internal Core.MP.Model.CalcBoxModel RateModel { get; private set; }

        /// <summary>
        /// The description for this supporting event, in the language of the current state.
        /// </summary>
        internal string Description
        {
            get { return _desc; }
            set
            {
                _desc = value;
                _descEdited = true;
            }
        }

        // Not using internal b/c the calling function will already be inside the MP.Proj assembly.
        public bool DialogAccepted { get; internal set; }

        internal IXm8State State { get; set; }

        /// <summary>
        /// The original, unedited supporting event
        /// </summary>
        public SuppEventDoc SupportingEventDoc { get; private set; }

        /// <summary>
        /// To determine if we are using the standard labor efficiency or
        /// if we are using the metric labor efficiency.
        /// </summary>
        internal LaborEfficienciesType LaborEfficiencyType { get; private set; }
    }
}
