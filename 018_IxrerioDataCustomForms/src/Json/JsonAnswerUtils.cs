/*
 * Maps JSON form controls to answer kinds and moves answer values between response answers and an
 * estimate document, which is read and written through EstPathInterface paths. The getters replace
 * an answer's stored value with the bound estimate value when the control has a binding path, then
 * return it. The setters write to the estimate only for two-way bindings and then store the value
 * on the answer. Date-times are stored in UTC as en-US strings and shifted to or from the client
 * property's time zone when a postal code is present, otherwise the server's local zone.
 * Selections come from per-option boolean bindings or, for dropdowns, from matching bound text to
 * option names, with earlier choices kept for options that have no binding.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using NodaTime;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Data.CustomForms.Json.Enums;
using CountryCode = Jalterel.Core.Project.Busi.CountryCode;

namespace Ixrerio.Data.CustomForms.Json
{
    public static class JsonAnswerUtils
    {
        /// <summary>
        /// Used both to format stored date strings and to parse them back, so writes and reads
        /// agree on field order; a different culture here would read earlier values with the wrong
        /// month and day order.
        /// </summary>
        private static readonly CultureInfo DateStorageCulture = new CultureInfo("en-US");

        /// <summary>
        /// Maps a control's component type to the kind of answer it holds; Number splits on
        /// NumberType, and any type not listed throws with both Component and Type in the message.
        /// </summary>
        public static AnswerType GetAnswerType(IJsonFormControl control)
        {
            switch (control.Type)
            {
                case ComponentType.Repeater:
                    return AnswerType.Repeater;
                case ComponentType.Number:
                    // Only Int maps to whole numbers. Every other number type is treated as
                    // decimal.
                    switch (control.NumberType)
                    {
                        case NumberType.Int:
                            return AnswerType.Int;
                        default:
                            return AnswerType.Double;
                    }
                case ComponentType.TextBox:
                case ComponentType.TextArea:
                case ComponentType.Paragraph:
                // Switch buttons are stored as text, not as a boolean answer.
                case ComponentType.SwitchButton:
                    return AnswerType.Text;
                case ComponentType.Dropdown:
                case ComponentType.Radio:
                    return AnswerType.SingleSelection;
                case ComponentType.Checkbox:
                    return AnswerType.MultiSelection;
                case ComponentType.Date:
                    return AnswerType.Date;
                case ComponentType.AttachImage:
                    return AnswerType.ImageAttachments;
                default:
                    throw new Exception($"GetAnswerType failed: Component '{control.Component}'/ Type {control.Type} not handled.");
            }
        }

        /// <summary>
        /// A null input gives XWDateTime.MinValue rather than a null date, and only fields down to
        /// seconds are copied, so a time of 10:15:30.750 becomes 10:15:30 and the DateTime Kind is
        /// lost.
        /// </summary>
        public static XWDateTime NullableDateTimeToXwDate([CanBeNull]DateTime? dateTime)
        {
            if (!dateTime.HasValue)
                return XWDateTime.MinValue;

            var value = dateTime.Value;

            return new XWDateTime(value.Year, value.Month, value.Day, 
                    value.Hour, value.Minute, value.Second, SaveFormat.DateTime);
        }

        /// <summary>
        /// An empty or unparsable stored value yields null instead of throwing, so callers treat
        /// bad data as no answer.
        /// </summary>
        private static DateTime? GetValueFromEstimate_DateTime(Document estDataDoc, string estDataPath)
        {
            var value = EstPathInterface.GetValueFromDoc(estDataDoc, estDataPath, QuestionType.DateTime, false);

            DateTime result;
            if (string.IsNullOrEmpty(value) ||
                !DateTime.TryParse(value, DateStorageCulture, DateTimeStyles.None, out result))
            {
                return null;
            }

            // A string without zone information was stored as UTC or as a plain date, so it is
            // marked as UTC without shifting it; one with a zone is converted to UTC.
            return result.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(result, DateTimeKind.Utc) : result.ToUniversalTime();
        }

        /// <summary>
        /// AllowThousands with the invariant culture means a stored "1,234.5" reads as 1234.5;
        /// empty or unparsable text gives null.
        /// </summary>
        private static double? GetValueFromEstimate_Double(Document estDataDoc, string estDataPath)
        {
            var value = EstPathInterface.GetValueFromDoc(estDataDoc, estDataPath, QuestionType.Double, false);

            double result;
            // This parse uses the invariant culture the value is stored with.
            if (string.IsNullOrEmpty(value) ||
                !double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// int.TryParse here uses the current culture and integer style only, so a stored "2.0" or
        /// "1,000" fails and gives null.
        /// </summary>
        private static int? GetValueFromEstimate_Int(Document estDataDoc, string estDataPath)
        {
            var value = EstPathInterface.GetValueFromDoc(estDataDoc, estDataPath, QuestionType.Int, false);

            int result;
            if (string.IsNullOrEmpty(value) ||
                !int.TryParse(value, out result))
            {
                return null;
            }

            return result;
        }

        /// <summary>
        /// Returns the raw stored text with no parsing; dropdown matching and the other getters
        /// rely on it.
        /// </summary>
        internal static string GetValueFromEstimate_String(Document estDataDoc, string estDataPath)
        {
            return EstPathInterface.GetValueFromDoc(estDataDoc, estDataPath, QuestionType.String, false);
        }

        private static bool? GetValueFromEstimate_Bool(Document estDataDoc, string estDataPath)
        {
            // true = 1, false = 0
            var value = EstPathInterface.GetValueFromDoc(estDataDoc, estDataPath, QuestionType.Bool, false);

            // Empty text gives null, and any non-empty value other than exactly "1" gives false.
            return !string.IsNullOrEmpty(value)
                       ? value == "1"
                       : (bool?)null;
        }

        /// <summary>
        /// Any binding with a non-null path is read, whatever its mode, and the estimate value
        /// replaces TextAnswer even when it comes back empty.
        /// </summary>
        public static string GetAnswer_Text(IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (control.BindingToAnswer?.EstDataPath != null)
                answer.TextAnswer = GetValueFromEstimate_String(estDataDoc, control.BindingToAnswer.EstDataPath);
            return answer.TextAnswer;
        }

        /// <summary>
        /// A missing or unparsable value leaves IntAnswer null but returns 0, so callers can't tell
        /// zero from no answer by the return value alone.
        /// </summary>
        public static int GetAnswer_Int(IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (control.BindingToAnswer?.EstDataPath != null)
                answer.IntAnswer = GetValueFromEstimate_Int(estDataDoc, control.BindingToAnswer.EstDataPath);
            return answer.IntAnswer.GetValueOrDefault();
        }

        public static double GetAnswer_Double(IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (control.BindingToAnswer?.EstDataPath != null)
                answer.DoubleAnswer = GetValueFromEstimate_Double(estDataDoc, control.BindingToAnswer.EstDataPath);
            return answer.DoubleAnswer.GetValueOrDefault();
        }

        /// <summary>
        /// Date-only values are returned as read, with no time zone shift, since they carry no
        /// meaningful time.
        /// </summary>
        private static DateTime? GetAnswer_DateOnly(IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (control.BindingToAnswer?.EstDataPath != null)
                answer.DateAnswer = GetValueFromEstimate_DateTime(estDataDoc, control.BindingToAnswer.EstDataPath);
            return answer.DateAnswer;
        }

        /// <summary>
        /// Date and MonthOnly controls delegate to the date-only path; for full date-times the
        /// stored UTC value is turned into local wall time for display.
        /// </summary>
        public static DateTime? GetAnswer_DateTime(IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData, Document estDataDoc, IGeneralDataProvider generalDataProvider)
        {
            if (control.DateType.HasValue && 
                (control.DateType.Value == DateType.Date || control.DateType.Value == DateType.MonthOnly))
            {
                return GetAnswer_DateOnly(answer, control, formEstData, estDataDoc);
            }

            if (control.BindingToAnswer?.EstDataPath != null)
                answer.DateAnswer = GetValueFromEstimate_DateTime(estDataDoc, control.BindingToAnswer.EstDataPath);

            if (!answer.DateAnswer.HasValue)
                return null;

            var utcDateTime = answer.DateAnswer.Value;

            // The postal code comes from the client contact's Property address; it selects the
            // zone used for display.
            var postal = EstPathInterface.GetValueFromDoc(estDataDoc, "CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal", QuestionType.String, false);
            if (!string.IsNullOrEmpty(postal))
            {
                var timeZone = GetTimeZone(postal, estDataDoc, generalDataProvider);
                // Instant.FromDateTimeUtc needs a Utc-kind DateTime; the estimate reader and
                // SetAnswer_DateTime both produce Utc values, and the result has Unspecified kind
                // holding the property's wall-clock time.
                var localDateTime = Instant.FromDateTimeUtc(utcDateTime).InZone(timeZone).ToDateTimeUnspecified();
                return localDateTime;
            }
            
            // Without a postal code the server's own time zone is used.
            return utcDateTime.ToLocalTime();
        }

        /// <summary>
        /// Dropdowns match by text, and every other type goes to the radio path, which gives null
        /// for non-radio controls; the result is stored on the answer even when null, clearing an
        /// unmatched selection.
        /// </summary>
        public static ResponseOption GetAnswer_SelectedOption(IResponseAnswer answer, JsonFormControl control, JsonFormHelper formHelper, Document estDataDoc)
        {
            var selectedAnswer = control.Type == ComponentType.Dropdown
                                     ? GetSelectedAnswerForDropdown(answer, control, formHelper, estDataDoc)
                                     : GetSelectedAnswerForRadio(answer, control, formHelper, estDataDoc);

            answer.SelectedOption = selectedAnswer;
            return (ResponseOption)selectedAnswer;
        }

        /// <summary>
        /// figures out the selected answer by checking the esitmate bindings the answer's options
        /// if estimte bindings not defined, use the one previously selected
        /// </summary>
        private static IResponseOption GetSelectedAnswerForRadio(IResponseAnswer answer, IJsonFormControl control, JsonFormHelper formHelper, Document estDataDoc)
        {
            if (control.Type != ComponentType.Radio)
                return null;

            // by default check estimate data for the item
            var selectedFromEst = control.Options.FirstOrDefault(o => OptionIsSelectedInEstimate((JsonFormControlOption)o, estDataDoc));

            if (selectedFromEst == null)
            {
                // if there are options that dont have an estimate binding, use the one the user previously selected on this form
                var answerId = answer.SelectedOption?.Id;
                // Example: if the previous answer was option B and B has no selected-binding, B is
                // kept; if B is bound, the estimate said it is not set, so the selection is
                // dropped.
                if (control.Options.Any(o => o.Id == answerId && !IsValidBindingToEstimate(((JsonFormControlOption)o).BindingToSelected)))
                {
                    return (ResponseOption)answer.SelectedOption;
                }
            }

            // Reached when nothing in the estimate is selected and no unbound previous choice
            // applies.
            if (selectedFromEst == null)
                return null;

            // The returned option is rebuilt from the control's own option definition rather than
            // reusing the stored one.
            return new ResponseOption((JsonFormControlOption)selectedFromEst, formHelper, estDataDoc);
        }

        /// <summary>
        /// figures out the selected answer by checking the esitmate bindings the answer's options and the options' labels
        /// if estimte bindings not defined, use the one previously selected
        /// </summary>
        private static IResponseOption GetSelectedAnswerForDropdown(IResponseAnswer answer, JsonFormControl control, JsonFormHelper formHelper, Document estDataDoc)
        {
            if (control.Type != ComponentType.Dropdown)
                return null;

            // by default check estimate data for the item
            if (!IsValidBindingToEstimate(control.BindingToAnswer))
                return answer.SelectedOption;

            var textAnswer = GetValueFromEstimate_String(estDataDoc, control.BindingToAnswer.EstDataPath);

            // The first pass compares exact, case-sensitive names in the form's culture.
            var selected = control.Options.FirstOrDefault(o => o.Name.ToString(formHelper.CultureCode) == textAnswer);
            if (selected == null)
            {
                // The second pass accepts a match in any translation, e.g. when the estimate holds
                // the option's name in another language than the form's; the first option matched
                // wins.
                foreach (var option in control.Options)
                {
                    if (option.Name.Translations.Values.FirstOrDefault(t => t == textAnswer) != null)
                    {
                        selected = option;
                        break;
                    }
                }
            }

            // Text matching no option, including empty text, gives no selection.
            if (selected == null)
                return null;

            return new ResponseOption((JsonFormControlOption)selected, formHelper, estDataDoc);
        }

        /// <summary>
        /// Each option adds itself when its binding reads true, and unbound options also carry over
        /// the matching entry from the earlier SelectedOptions by Id.
        /// </summary>
        public static List<IResponseOption> GetAnswer_SelectedOptions(IResponseAnswer answer, JsonFormControl control, JsonFormHelper formHelper, Document estDataDoc)
        {
            var selections = new List<IResponseOption>();

            foreach (var o in control.Options)
            {
                var option = (JsonFormControlOption)o;

                var selected = OptionIsSelectedInEstimate(option, estDataDoc) ? option : null;

                if (selected != null)
                {
                    selections.Add(new ResponseOption(selected, formHelper, estDataDoc));
                }

                // get previous selections
                if (!IsValidBindingToEstimate(option.BindingToSelected))
                {
                    var previousSelection = answer.SelectedOptions?.FirstOrDefault(so => so.Id == option.Id);
                    if (previousSelection != null)
                        selections.Add(previousSelection);
                }
            }

            // An empty result is stored and returned as null rather than an empty list.
            answer.SelectedOptions = selections.Count > 0 ? selections : null;

            return answer.SelectedOptions;
        }

        /// <summary>
        /// A null path or a missing or non-"1" stored value counts as not selected.
        /// </summary>
        private static bool OptionIsSelectedInEstimate(JsonFormControlOption option, Document estDataDoc)
        {
            if (option.BindingToSelected?.EstDataPath != null)
            {
                var selected = GetValueFromEstimate_Bool(estDataDoc, option.BindingToSelected.EstDataPath);
                return selected.GetValueOrDefault();
            }

            return false;
        }

        private static bool IsTwoWayBindingToEstimate(Binding binding)
        {
            return IsValidBindingToEstimate(binding) && binding.Mode == FormBindingMode.TwoWay;
        }

        public static bool IsOneWayBindingToEstimate(Binding binding)
        {
            return IsValidBindingToEstimate(binding) && binding.Mode == FormBindingMode.OneWay;
        }

        /// <summary>
        /// A binding counts only when it exists and its path is non-empty; the getters above test
        /// the path against null only, so an empty path is still read there.
        /// </summary>
        public static bool IsValidBindingToEstimate(Binding binding)
        {
            return !string.IsNullOrEmpty(binding?.EstDataPath);
        }

        /// <summary>
        /// The time part is always dropped; for MonthOnly the day is forced to 1, so a value on day
        /// 17 at 14:30 is stored as day 1 at midnight, with Unspecified kind.
        /// </summary>
        private static void SetAnswer_DateOnly(DateTime? value, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*not used*/, Document estDataDoc, bool hasDateNull)
        {
            var valueToSet = !hasDateNull && value != null
                ? new DateTime(
                        value.Value.Year,
                        value.Value.Month,
                        control.DateType != null && control.DateType.Value == DateType.MonthOnly ? 1 : value.Value.Day)
                : (DateTime?)null;

            // A date marked null, or a null value, writes null to the estimate; otherwise the
            // trimmed date is written in the en-US storage format.
            if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath,
                       hasDateNull || value == null
                             ? null
                             : valueToSet.Value.ToString(DateStorageCulture), QuestionType.DateTime, true, false);

            answer.DateAnswer = valueToSet;
        }

        public static void SetAnswer_DateTime(DateTime? value, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData, Document estDataDoc, IGeneralDataProvider generalDataProvider, bool hasDateNull, bool hasTimeNull)
        {
            if (control.DateType.HasValue && 
                (control.DateType.Value == DateType.Date || control.DateType.Value == DateType.MonthOnly))
            {
                SetAnswer_DateOnly(value, answer, control, formEstData, estDataDoc, hasDateNull);
                return;
            }

            // if date and time are null, answer is null
            if ((hasDateNull && hasTimeNull) || !value.HasValue)
            {
                if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                    EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath, null, QuestionType.DateTime, false, false);
                answer.DateAnswer = null;
                return;
            }

            DateTime utcDateTime;
            var postalStr = EstPathInterface.GetValueFromDoc(estDataDoc, "CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@postal", QuestionType.String, false);
            if (!string.IsNullOrEmpty(postalStr))
            {
                var timeZone = GetTimeZone(postalStr, estDataDoc, generalDataProvider);

                // Convert selected date from the timezone loc to UTC
                var localDateTime = LocalDateTime.FromDateTime(value.Value);
                // AtLeniently resolves a wall time in a daylight-saving gap by moving it forward,
                // and an ambiguous time by taking the earlier offset, so no input throws.
                utcDateTime = timeZone.AtLeniently(localDateTime).ToDateTimeUtc();
            }
            else
            {
                // ToUniversalTime treats Local or Unspecified values as server local time and
                // leaves Utc values as they are.
                utcDateTime = value.Value.ToUniversalTime();
            }

            if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath, utcDateTime.ToString(DateStorageCulture), QuestionType.DateTime, true, false);
            // The answer holds UTC; GetAnswer_DateTime turns it back into property-local time.
            answer.DateAnswer = utcDateTime;
        }

        // look in estDataDoc for other required fields for GetTimeZone call
        internal static DateTimeZone GetTimeZone([NotNull] string postal, Document estDataDoc, IGeneralDataProvider generalDataProvider)
        {
            var countryCodeStr = EstPathInterface.GetValueFromDoc(estDataDoc, "CONTACTS.CONTACT?Client.ADDRESSES.ADDRESS?Property.@country", QuestionType.String, false);
            var countryCode = CountryCode.GetFromCode(countryCodeStr);
            var isoCountryStr = CountryCode.GetCode(countryCode);

            return NodaTimeHelper.GetTimeZoneFromAreaOrLocal(postal, isoCountryStr, generalDataProvider);
        }

        /// <summary>
        /// Invariant-culture formatting matches the invariant parse in the reader; a null value
        /// writes null and clears the estimate entry.
        /// </summary>
        public static void SetAnswer_Double(double? value, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath, value?.ToString(CultureInfo.InvariantCulture), QuestionType.Double, false, false);
            answer.DoubleAnswer = value;
        }

        /// <summary>
        /// A null value writes null to the estimate and clears IntAnswer.
        /// </summary>
        public static void SetAnswer_Int(int? value, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath, value?.ToString(), QuestionType.Int, false, false);
            answer.IntAnswer = value;
        }

        public static void SetAnswer_Text(string value, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc)
        {
            if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath, value, QuestionType.String, false, false);
            answer.TextAnswer = value;
        }

        /// <summary>
        /// For dropdowns the chosen name goes to the answer path; then every option's flag is
        /// updated, with only the option whose Id matches getting the value, so a null value
        /// unselects all.
        /// </summary>
        public static void SetAnswer_SelectedOption([CanBeNull] IResponseOption value, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData/*notused*/, Document estDataDoc, string cultureCode)
        {
            if (control.Type == ComponentType.Dropdown)
            {
                if (IsTwoWayBindingToEstimate(control.BindingToAnswer))
                {
                    SetEstDataForDropdownAnswer(value, control, estDataDoc, cultureCode);
                }
            }

            foreach (var option in control.Options)
            {
                SetEstDataForOptionToAnswer(option.Id == value?.Id ? value : null, (JsonFormControlOption)option, control, estDataDoc);
            }

            answer.SelectedOption = value;
        }

        /// <summary>
        /// Each option is matched against the list by Id; a null list unselects every option with a
        /// two-way binding.
        /// </summary>
        public static void SetAnswer_SelectedOptions([CanBeNull] List<IResponseOption> values, IResponseAnswer answer, JsonFormControl control, IJsonFormEstData formEstData, Document estDataDoc, string cultureCode)
        {
            foreach (var option in control.Options)
            {
                SetEstDataForOptionToAnswer(values?.FirstOrDefault(a => option.Id == a.Id), (JsonFormControlOption)option, control, estDataDoc);
            }

            answer.SelectedOptions = values;
        }

        /// <summary>
        /// An ordinary option writes its name; an "other" option writes the control's option name
        /// in the given culture, so typed text never reaches the answer path; null writes null.
        /// </summary>
        private static void SetEstDataForDropdownAnswer([CanBeNull] IResponseOption value, JsonFormControl control, Document estDataDoc, string cultureCode)
        {
            string nameDb = null;

            if (value != null)
            {
                if (!value.IsOther)
                {
                    nameDb = value.Name;
                }
                else
                {
                    nameDb = control.Options.FirstOrDefault(o => o.Id == value.Id)?.Name.ToString(cultureCode);
                }
            }
            EstPathInterface.SetValueInDoc(estDataDoc, control.BindingToAnswer.EstDataPath, nameDb, QuestionType.String, false, false);
        }

        /// <summary>
        /// Only checkbox and radio controls write per-option selected flags; the free text of a
        /// selected "other" option goes to that option's text binding.
        /// </summary>
        private static void SetEstDataForOptionToAnswer([CanBeNull]IResponseOption answer, JsonFormControlOption option, JsonFormControl control, Document estDataDoc)
        {
            if (control.Type == ComponentType.Checkbox || control.Type == ComponentType.Radio)
            {
                if (IsTwoWayBindingToEstimate(option.BindingToSelected))
                {
                    EstPathInterface.SetValueInDoc(estDataDoc, option.BindingToSelected.EstDataPath, answer != null ? "True" : "False", QuestionType.Bool, false, true);
                }
            }

            if (answer != null && (option.IsOther ?? false) && IsTwoWayBindingToEstimate(option.BindingToText))
            {
                EstPathInterface.SetValueInDoc(estDataDoc, option.BindingToText.EstDataPath, answer.Name, QuestionType.Bool, false, false);
            }
        }
    }
}
