/*
 * Edits a date field whose storage depends on its format. With the DateTime format, values are
 * converted between display time and UTC in the field's time zone. Any other format stores a
 * formatted date-only value, which Answer returns unchanged.
 */
using System;
using Core.Sys.NoRes;
using Claims.Services.FormBuilder.Data.Enums;
using Shared.Forms.Interface;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.Fields;
using Ixrerio.Busi.EstimateData;

namespace Shared.Forms
{
    public class ControlDateModel : ControlBaseModel, IFormControlDateModel
    {
        private DateField _dateControl;

        public ControlDateModel([NotNull] DateField control, GroupModel parentGroup, EstData estData) : base(control, parentGroup, estData)
        {
            _dateControl = control;
        }

        public void SetAnswer_DateTime(DateTime dateTime, bool isDateNull)
        {
            // A true flag clears the field, and the dateTime argument is ignored.
            if (isDateNull)
            {
                _dateControl.Value = null;
                return;
            }

            // The kind is reset to Unspecified so the conversion gets the wall-clock value
            // whatever kind the caller passed.
            dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified);
            _dateControl.Value = ShowTimeEntry
                ? DateHelpers.ConvertDisplayToUTC(dateTime, _dateControl.TimeZone)
                : DateHelpers.GetFormattedDateOnlyValue(dateTime, FormatType);
        }

        public FormatType FormatType => _dateControl.Format;

        public bool ShowTimeEntry => FormatType == FormatType.DateTime;

        public DateTime? Answer
        {
            get
            {
                // This reverses SetAnswer_DateTime: time-entry values go from UTC back to display
                // time, and date-only values come back as stored.
                return ShowTimeEntry
                    ? DateHelpers.ConvertUTCToDisplay(_dateControl.Value, _dateControl.TimeZone)
                    : _dateControl.Value;
            }
        }
    }
}
