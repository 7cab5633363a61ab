/*
 * Date control view model: it gives the UI a DateTimeItem built from the model's nullable answer.
 * Edits come back through the OnDateSaved callback, which writes them to the model along with
 * flags for a missing date part or time part.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Global;
using System;
using Core.Interface.ITables;
using Ixrerio.Data.CustomForms.Json;
using Ixrerio.Busi.CustomForms.Models;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    public class JsonControlDateViewModel : JsonControlBaseViewModel
    {
        private readonly JsonControlDateModel _dateModel;

        public JsonControlDateViewModel([Core.Sys.NoRes.NotNull] JsonControlDateModel model, JsonGroupViewModel parentGroup, EstData estData)
            : base(model, parentGroup, estData)
        {
            _dateModel = model;
        }
        
        /// <summary>
        /// Set as the item's SaveDate callback. A null SelectedDate or a null TimeSelection reaches
        /// the model as the matching "no date" or "no time" flag.
        /// </summary>
        private void OnDateSaved(DateTimeItem dateTimeObject)
        {
            _dateModel.SetAnswer_DateTime(
                dateTimeObject.ToXWDateTime().DateTime,
                (dateTimeObject.SelectedDate == null), 
                (dateTimeObject.TimeSelection == null));
        }
        
        public DateType? DateType
        {
            get { return _dateModel.DateType; }
        }

        public bool ShowTimeEntry
        {
            get { return _dateModel.ShowTimeEntry; }
        }

        /// <summary>
        /// Builds a new item on each get, so raising DateTimeItem from CallOnChangeForAnswer reads
        /// the current answer and editability again. The same converted value feeds both the date
        /// and the time, and the item is read-only whenever editing is not allowed.
        /// </summary>
        public DateTimeItem DateTimeItem
        {
            get
            {
                var answerXwDateTime = JsonAnswerUtils.NullableDateTimeToXwDate(_dateModel.Answer);
                return new DateTimeItem(((ICoreState)_estData.Xm8State).IsAvailable(AvailableEnum.CustomFormDateTimeControl), _estData.Xm8State)
                {
                    SelectedDate = answerXwDateTime,
                    TimeSelection = answerXwDateTime,
                    SaveDate = OnDateSaved,
                    DateEnabled = IsEditingAllowed,
                    TimeEnabled = IsEditingAllowed,
                    IsAlwaysReadOnly = !IsEditingAllowed
                };
            }
        }

        internal override void CallOnChangeForAnswer()
        {
            OnChange("DateTimeItem");
        }
    }
}
