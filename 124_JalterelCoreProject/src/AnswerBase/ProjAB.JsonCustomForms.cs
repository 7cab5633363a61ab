/*
 * Answers queries for custom forms by walking a filter chain of key and question pairs. Legacy
 * form questions are answered directly. JSON forms are walked form, then group, then instance,
 * then control, then option. At each level the key is looked up in the response data and usually
 * also in the cached template, and the rest of the chain is passed to the next level. When the
 * chain ends, QuestionID chooses what goes into _answer. Enumeration methods build the printable
 * form list once and step through it using the last answer given. Text output normalizes line
 * endings, shifts dates on the online server, and formats measurements with UnitConvert.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Jalterel.Core.ResourceStrings.Data;
using DateType = Jalterel.Core.Project.CustomForms.Json.Enums.DateType;
using System.Text;
using System.Text.RegularExpressions;
using Jalterel.Core.Project.CustomForms;
using Jalterel.Core.Project.Calculations;

namespace Jalterel.Core.Project.AnswerBase
{
    /// <summary>Provides answers from the ProjectData object</summary>
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region GetValue

        /// <summary>Gets an answer from a custom form</summary>
        /// <param name="filter">AB filter tree</param>
        /// <param name="question">ABQuestion</param>
        /// <returns>ABStatus.OK or ABStatus.NotFound</returns>
        private ABStatus GetValueFromCustomFormsAnswers(ABSymbolTree3Doc.ABPair filter, IFormQuestion question)
        {
            // The filter's answer holds the integer key of the form answer. A missing key and a
            // null entry both give NotFound.
            var formAnswerId = filter.Answer.GetInt();
            if (!question.Answers.ContainsKey(formAnswerId))
                return ABStatus.NotFound;

            var formAnswer = question.Answers[formAnswerId];
            if (formAnswer == null)
                return ABStatus.NotFound;

            // QuestionID only decides the result when the chain ends at this answer. A deeper
            // chain is never followed here and gives NotHandled.
            if (filter.Next == null) // We want one of the questions question's 
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        // An "other" answer is prefixed with RS.OTHER1 and a space. A no-selection
                        // answer gives RS.NO_SELECTION whatever its text is. Anything else gives
                        // the raw Answer text.
                        _answer = formAnswer.Other ? RS.OTHER1 + " " + formAnswer.Answer :
                            formAnswer.IsNoSelection ? RS.NO_SELECTION : formAnswer.Answer;

                        return ABStatus.OK;
                    case ABID.IS_CHECKED:
                        _answer = formAnswer.Selected;
                        return ABStatus.OK;
                    case ABID.IS_EMPTY:
                        // An "other" answer never counts as empty, even when its typed text is
                        // empty.
                        _answer = !formAnswer.Other && string.IsNullOrEmpty(formAnswer.Answer);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            return ABStatus.NotHandled;
        }

        /// <summary>Gets the answer for a custom form question.</summary>
        /// <param name="question">The question.</param>
        /// <returns>The answer for the custom form question</returns>
        [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "We don't need to specify IFormatProvider as no encoded text conversion")]
        [SuppressMessage("ReSharper", "ReplaceWithSingleCallToFirstOrDefault", Justification = "Current code is more readable")]
        public string GetCustomFormAnswer(IFormQuestion question)
        {
            // Exactly one answer is formatted by question type. Zero or several answers fall
            // through to the joined list of selected answers below.
            if (question.Answers.Count == 1)
            {
                // With Count equal to 1, FirstOrDefault returns the only entry. Its value can
                // still be null, which gives an empty string.
                var formAnswer = question.Answers.FirstOrDefault().Value;
                if (formAnswer == null)
                    return string.Empty;

                var answer = formAnswer.Answer;
                switch (question.Type)
                {
                    case QuestionType.MultiLineString:
                        // A null answer is replaced by an empty string first, so the regex never
                        // gets null. Matches of _carriageReturnPattern become _windowsLineEnding.
                        answer = Regex.Replace(answer ?? string.Empty, _carriageReturnPattern, _windowsLineEnding);
                        break;
                    case QuestionType.Date:
                        // A missing date and DateTime.MinValue are both treated as no answer. The
                        // same check is repeated for each date type.
                        if (!formAnswer.DateAnswer.HasValue || formAnswer.DateAnswer.Value == DateTime.MinValue)
                        {
                            answer = string.Empty;
                            break;
                        }

                        var dateAnswer = formAnswer.DateAnswer;
                        // We have to compare the localized time don't care about the date part
                        if (_isOnlineServer && dateAnswer.Value.Kind == DateTimeKind.Local)
                        {
                            // Only on the online server, and only for Local-kind values, the date
                            // is shifted by ZipUTCDiff plus one more hour during daylight saving.
                            // For example, 14:00 with a diff of -5 hours in daylight saving
                            // becomes 10:00.
                            dateAnswer = dateAnswer.Value + _estData.Estimate.Adm.ZipUTCDiff;
                            if (_estData.Estimate.Adm.InDaylightSavings)
                                dateAnswer = dateAnswer.Value.Add(new TimeSpan(1, 0, 0));
                        }

                        // ToShortDateString uses the current culture's short date pattern.
                        answer = dateAnswer.Value.ToShortDateString();
                        break;
                    case QuestionType.DateTime:
                        if (!formAnswer.DateAnswer.HasValue || formAnswer.DateAnswer.Value == DateTime.MinValue)
                        {
                            answer = string.Empty;
                            break;
                        }

                        var localDateTimeAnswer = formAnswer.DateAnswer;
                        // We have to compare the localized time don't care about the date part event though we pick the date as well
                        if (_isOnlineServer && localDateTimeAnswer.Value.Kind == DateTimeKind.Local)
                        {
                            localDateTimeAnswer = localDateTimeAnswer.Value + _estData.Estimate.Adm.ZipUTCDiff;
                            if (_estData.Estimate.Adm.InDaylightSavings)
                                localDateTimeAnswer = localDateTimeAnswer.Value.Add(new TimeSpan(1, 0, 0));
                        }

                        // The date and the time are joined by a single space. Both parts use the
                        // current culture's short patterns.
                        answer = localDateTimeAnswer.Value.ToShortDateString() + " " + localDateTimeAnswer.Value.ToShortTimeString();
                        break;
                    case QuestionType.DateMonth:
                        if (!formAnswer.DateAnswer.HasValue || formAnswer.DateAnswer.Value == DateTime.MinValue)
                        {
                            answer = string.Empty;
                            break;
                        }

                        var monthDateAnswer = formAnswer.DateAnswer;
                        // We have to compare the localized time don't care about the date part
                        if (_isOnlineServer && monthDateAnswer.Value.Kind == DateTimeKind.Local)
                        {
                            monthDateAnswer = monthDateAnswer.Value + _estData.Estimate.Adm.ZipUTCDiff;
                            if (_estData.Estimate.Adm.InDaylightSavings)
                                monthDateAnswer = monthDateAnswer.Value.Add(new TimeSpan(1, 0, 0));
                        }

                        // The "Y" format gives the current culture's year and month pattern, with
                        // no day.
                        answer = monthDateAnswer.Value.ToString("Y");
                        break;
                    case QuestionType.Measurement:
                        var value = formAnswer.Answer;
                        // UnitConvert is built from the general data provider's UseMetric setting.
                        // The output format comes separately from Estimate.Info.IsMetric.
                        var unitConvert = new UnitConvert(_estData.GetGeneralDataProvider().UseMetric());
                        // If the text does not parse, answer keeps the raw text. Question types
                        // not listed in this switch also return the raw Answer.
                        if (double.TryParse(value, out double dValue))
                        {
                            answer = unitConvert.MakeString(dValue, (_estData.Estimate.Info.IsMetric
                                ? ConvertFormat.Meters
                                : ConvertFormat.FtInch));
                        }
                        break;
                }
                return answer;
            }

            // Only non-null, selected answers are used, joined by ", " in the dictionary's
            // enumeration order. No answers gives an empty string. The single-answer branch above
            // does not check Selected.
            var strForAnswers = new StringBuilder();
            foreach (IFormAnswer formAnswer in question.Answers.Select(answer => answer.Value)
                .Where(formAnswer => formAnswer != null && formAnswer.Selected))
            {
                if (strForAnswers.Length > 0)
                    strForAnswers.Append(", ");

                strForAnswers.Append(formAnswer.Answer);
            }
            var strAnswer = strForAnswers.ToString();
            // Line endings are normalized after joining, so separators are not affected.
            if (question.Type == QuestionType.MultiLineString)
            {
                strAnswer = Regex.Replace(strAnswer, _carriageReturnPattern, _windowsLineEnding);
            }

            return strAnswer;
        }

        /// <summary>
        /// Returns 0 unless there is exactly one non-null answer of type Double, Measurement or Int
        /// whose text parses. For example, "12.5" gives 12.5 and "abc" gives 0.
        /// </summary>
        private double GetNumericCustomFormAnswer(IFormQuestion question)
        {
            if (question.Answers.Count != 1)
                return 0;

            var formAnswer = question.Answers.FirstOrDefault().Value;
            if (formAnswer == null)
                return 0;

            var answer = formAnswer.Answer;
            switch (question.Type)
            {
                case QuestionType.Double:
                case QuestionType.Measurement:
                case QuestionType.Int:
                    if (double.TryParse(answer, out double doubleAnswer))
                    {
                        return doubleAnswer;
                    }
                    break;
            }

            return 0;
        }

        /// <summary>
        /// Entry point of the JSON form chain. The template is taken only from
        /// _cachedJsonFormTemplateByVersionId by the response's PublishedId. An id with no cached
        /// entry gives NotFound.
        /// </summary>
        private ABStatus GetValueFromJsonCustomFormsForm(ABSymbolTree3Doc.ABPair filter, IJsonFormEstData formResponseData)
        {
            if (formResponseData == null)
            {
                return ABStatus.NotFound;
            }

            if (!_cachedJsonFormTemplateByVersionId.TryGetValue(formResponseData.PublishedId, out IJsonFormTemplate template))
            {
                return ABStatus.NotFound;
            }

            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.DESC:
                        _answer = template.Description.ToString(TranslatorCulture);
                        return ABStatus.OK;
                    case ABID.TITLE:
                        // The title is built by JsonCustomFormUtils from the response title and
                        // the template name, in TranslatorCulture.
                        _answer = JsonCustomFormUtils.GetFormTitle(formResponseData.Title, template.Name, TranslatorCulture);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            // Only a FORMS_GROUP step is followed. filter.Next is passed on so the group level
            // reads its own key from it.
            if ((ABID)filter.Next.Question.QuestionID == ABID.FORMS_GROUP)
            {
                return GetValueFromJsonCustomFormsGroup(filter.Next, formResponseData, template);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromJsonCustomFormsGroup(ABSymbolTree3Doc.ABPair filter, IJsonFormEstData formResponseData,
            IJsonFormTemplate formTemplate)
        {
            // The group key must exist in both the response groups and the template groups.
            // Missing in either gives NotFound.
            var groupKey = filter.Answer.GetString();
            if (!formResponseData.Responses.Groups.TryGetValue(groupKey, out IResponseGroup responseGroup)
                || !formTemplate.Groups.TryGetValue(groupKey, out IJsonFormGroup templateGroup))
            {
                return ABStatus.NotFound;
            }

            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.LABEL:
                        _answer = templateGroup.Name.ToString(TranslatorCulture);
                        return ABStatus.OK;
                    case ABID.DESC:
                        _answer = templateGroup.Description.ToString(TranslatorCulture);
                        return ABStatus.OK;
                    case ABID.HAS_DATA:
                    case ABID.SHOW:
                        // HAS_DATA and SHOW both report whether any instance of the group is
                        // shown.
                        _answer = responseGroup.HasInstanceShown();
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            if ((ABID)filter.Next.Question.QuestionID == ABID.FORMS_GROUP_INSTANCE)
            {
                return GetValueFromJsonCustomFormsGroupInstance(filter.Next, responseGroup, templateGroup);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromJsonCustomFormsGroupInstance(ABSymbolTree3Doc.ABPair filter,
            IResponseGroup responseGroup, IJsonFormGroup templateGroup)
        {
            // The instance is looked up only in the response. The template group is passed on
            // unchanged, because controls are defined per group, not per instance.
            var instanceKey = filter.Answer.GetString();
            if (!responseGroup.GroupInstances.TryGetValue(instanceKey, out IResponseGroupInstance instance))
            {
                return ABStatus.NotFound;
            }

            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.LAST:
                        // LAST compares this key with the final entry of GroupInstanceOrder, so
                        // that list sets the position, not the dictionary order.
                        _answer = instanceKey == responseGroup.GroupInstanceOrder.Last();
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            if ((ABID)filter.Next.Question.QuestionID == ABID.FORMS_INPUT_CONTROL)
            {
                return GetValueFromJsonCustomFormsControl(filter.Next, instance, templateGroup);
            }

            return ABStatus.NotHandled;
        }

        private ABStatus GetValueFromJsonCustomFormsControl(ABSymbolTree3Doc.ABPair filter,
            IResponseGroupInstance instance, IJsonFormGroup templateGroup)
        {
            // The control key must exist both in the instance's answers and in the group
            // template's controls.
            var controlKey = filter.Answer.GetString();
            if (!instance.Answers.TryGetValue(controlKey, out IResponseAnswer responseAnswer)
                || !templateGroup.Controls.TryGetValue(controlKey, out IJsonFormControl templateControl))
            {
                return ABStatus.NotFound;
            }

            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.LABEL:
                        // A control without a label gives a null answer, not an empty string.
                        _answer = templateControl.Label?.ToString(TranslatorCulture);
                        return ABStatus.OK;
                    case ABID.TYPE:
                        _answer = (int)templateControl.Type;
                        return ABStatus.OK;
                    case ABID.NUMBER_TYPE:
                        // A missing NumberType gives 0.
                        _answer = (int?)templateControl.NumberType ?? 0;
                        return ABStatus.OK;
                    case ABID.IS_MULTI_LINE:
                        _answer = templateControl.IsMultiLine ?? false;
                        return ABStatus.OK;
                    case ABID.SHOULD_DISPLAY_IN_SINGLE_ROW:
                        _answer = JsonCustomFormUtils.DisplaySelectionControlInSingleRow(templateControl);
                        return ABStatus.OK;
                    case ABID.SIGNATURE:
                        // SIGNATURE is only handled when both the template control and the
                        // response are signatures. A null signature answer then gives NotFound
                        // rather than OK.
                        if (templateControl.Type != ComponentType.Signature || responseAnswer.AnswerType != AnswerType.Signature)
                            return ABStatus.NotHandled;

                        if (responseAnswer.SignatureAnswer != null)
                        {
                            _answer = responseAnswer.SignatureAnswer;
                            return ABStatus.OK;
                        }

                        return ABStatus.NotFound;
                    case ABID.FORMS_RESPONSE:
                        // FORMS_RESPONSE gives display text, while NUMBER gives a double that is 0
                        // for non-numeric answers.
                        _answer = GetJsonFormResponse(responseAnswer, templateControl);
                        return ABStatus.OK;
                    case ABID.NUMBER:
                        _answer = GetJsonFormNumericResponse(responseAnswer);
                        return ABStatus.OK;
                    case ABID.SHOW:
                        _answer = responseAnswer.IsShown;
                        return ABStatus.OK;
                    case ABID.ROW:
                        _answer = templateControl.UseRowLayout ?? false;
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            if ((ABID)filter.Next.Question.QuestionID == ABID.FORMS_OPTION)
            {
                return GetValueFromJsonCustomFormsOptions(filter.Next, responseAnswer, templateControl);
            }

            return ABStatus.NotHandled;
        }

        private string GetJsonFormResponse(IResponseAnswer responseAnswer, IJsonFormControl control)
        {
            // Cases are tried in order, and the when guards decide among Text and Double answers.
            switch (responseAnswer.AnswerType)
            {
                case AnswerType.SingleSelection:
                    return GetLabelFromResponseOption(responseAnswer.SelectedOption);
                case AnswerType.MultiSelection:
                    return GetMultiSelectionResponse(responseAnswer.SelectedOptions);
                // Single-line text is returned as stored, which may be null. Multi-line text with
                // null or empty text matches neither Text case and falls to default, which returns
                // an empty string.
                case AnswerType.Text when !(control.IsMultiLine ?? false):
                    return responseAnswer.TextAnswer;
                case AnswerType.Text when !string.IsNullOrEmpty(responseAnswer.TextAnswer):
                    return Regex.Replace(responseAnswer.TextAnswer, _carriageReturnPattern, _windowsLineEnding);
                // A plain double uses ToString with the current culture. A missing value gives an
                // empty string.
                case AnswerType.Double when !(control.NumberType == NumberType.Measurement):
                    return responseAnswer.DoubleAnswer?.ToString() ?? string.Empty;
                case AnswerType.Double when control.NumberType == NumberType.Measurement:
                    return GetMeasurementResponse(responseAnswer.DoubleAnswer);
                case AnswerType.Int:
                    return responseAnswer.IntAnswer?.ToString() ?? string.Empty;
                case AnswerType.Date:
                    return GetDateResponse(control.DateType, responseAnswer.DateAnswer);
                case AnswerType.Ignore:
                case AnswerType.ImageAttachments:
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty string when either the date or the date type is missing. Unlike the
        /// legacy path, DateTime.MinValue is not treated as empty.
        /// </summary>
        private string GetDateResponse(DateType? type, DateTime? dateAnswer)
        {
            if (!dateAnswer.HasValue || !type.HasValue)
            {
                return string.Empty;
            }

            var localDateTimeAnswer = dateAnswer.Value;
            // We have to compare the localized time don't care about the date part event though we pick the date as well
            if (_isOnlineServer && localDateTimeAnswer.Kind == DateTimeKind.Local)
            {
                // This uses the same online-server shift as the legacy date answers: ZipUTCDiff,
                // plus one hour during daylight saving.
                localDateTimeAnswer = localDateTimeAnswer + _estData.Estimate.Adm.ZipUTCDiff;
                if (_estData.Estimate.Adm.InDaylightSavings)
                    localDateTimeAnswer = localDateTimeAnswer.Add(new TimeSpan(1, 0, 0));
            }

            // The template's date type picks the format. An unlisted value gives an empty string.
            switch (type)
            {
                case DateType.Date:
                    return localDateTimeAnswer.ToShortDateString();
                case DateType.DateTime:
                    return localDateTimeAnswer.ToShortDateString() + " " + localDateTimeAnswer.ToShortTimeString();
                case DateType.MonthOnly:
                    return localDateTimeAnswer.ToString("Y");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// A missing value gives an empty string. Otherwise the value is formatted as meters or
        /// feet and inches according to Estimate.Info.IsMetric.
        /// </summary>
        private string GetMeasurementResponse(double? doubleAnswer)
        {
            if (!doubleAnswer.HasValue)
            {
                return string.Empty;
            }

            var unitConvert = new UnitConvert(_estData.GetGeneralDataProvider().UseMetric());
            return unitConvert.MakeString(doubleAnswer.Value, (_estData.Estimate.Info.IsMetric
                ? ConvertFormat.Meters
                : ConvertFormat.FtInch));
        }

        /// <summary>
        /// Labels are joined with ", " and no trailing separator. For example, a plain "Red" and an
        /// other "Blue" give "Red, " then RS.OTHER1 then " Blue". A null option adds an empty
        /// label.
        /// </summary>
        private string GetMultiSelectionResponse(List<IResponseOption> selectedOptions)
        {
            if (selectedOptions == null || selectedOptions.Count == 0)
            {
                return string.Empty;
            }

            var result = new StringBuilder();
            for (var i = 0; i < selectedOptions.Count; i++)
            {
                result.Append(GetLabelFromResponseOption(selectedOptions[i]));
                if (i != selectedOptions.Count - 1)
                {
                    result.Append(", ");
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Only Int and Double answers carry numbers. A missing value or any other type gives 0.
        /// </summary>
        private double GetJsonFormNumericResponse(IResponseAnswer responseAnswer)
        {
            switch (responseAnswer.AnswerType)
            {
                case AnswerType.Int:
                    return responseAnswer.IntAnswer ?? 0;
                case AnswerType.Double:
                    return responseAnswer.DoubleAnswer ?? 0;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// For a single selection, the option counts as answered only if the selected option has
        /// this id. For a multi-selection, the first selected option with this id is used.
        /// </summary>
        private ABStatus GetValueFromJsonCustomFormsOptions(ABSymbolTree3Doc.ABPair filter, IResponseAnswer responseAnswer,
            IJsonFormControl control)
        {
            var optionId = filter.Answer.GetString();

            IResponseOption answerOption = responseAnswer.AnswerType == AnswerType.SingleSelection
                ? responseAnswer.SelectedOption?.Id == optionId ? responseAnswer.SelectedOption : null
                : responseAnswer.SelectedOptions?.FirstOrDefault(opt => opt.Id == optionId);

            // The option must exist in the template, or the result is NotFound. An unselected
            // option is still found, with answerOption set to null.
            var templateOption = control.Options?.FirstOrDefault(opt => opt.Id == optionId);
            if (templateOption == null)
            {
                return ABStatus.NotFound;
            }

            if (filter.Next == null)
            {
                switch (QuestionID)
                {
                    case ABID.IS_CHECKED:
                        _answer = answerOption != null;
                        return ABStatus.OK;
                    case ABID.IS_EMPTY:
                        // True when the option is not selected. Also true when it is selected, is
                        // not an "other" option, and its label is empty.
                        _answer = answerOption == null
                            || (!answerOption.IsOther && string.IsNullOrEmpty(GetLabelFromResponseOption(answerOption)));

                        return ABStatus.OK;
                    case ABID.LABEL:
                        _answer = GetLabelForOption(templateOption, answerOption);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }

            return ABStatus.NotHandled;
        }

        private string GetLabelFromResponseOption(IResponseOption responseOption)
        {
            if (responseOption == null)
            {
                return string.Empty;
            }

            // An "other" option is shown as RS.OTHER1, a space, and the typed name. A null option
            // gives an empty string.
            return responseOption.IsOther
                ? RS.OTHER1 + " " + responseOption.Name
                : responseOption.Name;
        }

        /// <summary>
        /// A normal option gives the template name translated into TranslatorCulture. A selected
        /// "other" option gives RS.OTHER1 with the typed name. An unselected "other" option gives
        /// RS.OTHER alone.
        /// </summary>
        private string GetLabelForOption(IJsonFormControlOption templateOption, IResponseOption responseOption)
        {
            var isOther = templateOption.IsOther ?? false;
            if (!isOther)
            {
                return templateOption.Name.ToString(TranslatorCulture);
            }

            if (responseOption != null)
            {
                return RS.OTHER1 + " " + responseOption.Name;
            }

            return RS.OTHER;
        }

        /// <summary>
        /// Entry point for enumeration. The printable form data is prepared first, and no printable
        /// forms gives NotFound before the filter is looked at.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsForm(ABSymbolTree3Doc.ABPair filter)
        {
            SetFormsData();
            if (_printableForms.Count == 0)
                return ABStatus.NotFound;
            if (filter == null)
            {
                return GetNextValueFromCustomFormsNoFilter(_printableForms);
            }

            return GetNextValueFromCustomFormsWithFilter(filter);
        }

        /// <summary>
        /// _isFormsDataSet makes this run once per instance. Later calls reuse the same sorted list
        /// and templates.
        /// </summary>
        private void SetFormsData()
        {
            if (_isFormsDataSet)
            {
                return;
            }
            // Only forms with PrintMe set are kept. Sort orders them by the forms' own comparison,
            // and that order is the enumeration order.
            _printableForms = CustomForms.Where(f => f.PrintMe).ToList();
            _printableForms.Sort();
            // Published ids are collected only from JSON forms and passed to
            // RetrieveJsonFormTemplates.
            RetrieveJsonFormTemplates(_printableForms.Where(f => f.IsJson)
                .Select(jsonF => jsonF.JsonForm.PublishedId).ToList());

            _isFormsDataSet = true;
        }

        /// <summary>
        /// Only CUSTOM_FORMS_FORM is enumerated here. Item 0 gives the first form's id. Later items
        /// find the previous id and return the next one. For example, with ids A, B, C and last
        /// answer B, the result is C. With last answer C, the result is NotFound.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsNoFilter(List<CustomFormInfoGeneric> printableForms)
        {
            if (QuestionID != ABID.CUSTOM_FORMS_FORM)
                return ABStatus.NotHandled;

            string sNextFormId;
            if (_abEnum.ItemNum == 0)
            {
                var customFormInfoGeneric = printableForms.FirstOrDefault();
                sNextFormId = customFormInfoGeneric?.IdAsString;
                if (string.IsNullOrEmpty(sNextFormId))
                    return ABStatus.NotFound;
            }
            else
            {
                var sPrevId = (string)_abEnum.LastAnswer;
                var posById = printableForms.FindIndex(f => f.IdAsString == sPrevId);
                // The previous id is no longer in the printable list, so the enumeration cannot
                // continue.
                if (posById == -1)
                    return ABStatus.CantFindPrevious;

                if (posById == printableForms.Count - 1)
                    return ABStatus.NotFound;

                sNextFormId = printableForms[posById + 1].IdAsString;
            }

            _answer = sNextFormId;
            // Storing the id in LastAnswer lets the next call find its position in the list.
            _abEnum.LastAnswer = _answer;
            return ABStatus.OK;
        }

        private ABStatus GetNextValueFromCustomFormsWithFilter(ABSymbolTree3Doc.ABPair filter)
        {
            // The level comes from the next step's question, or from QuestionID when the chain
            // ends at the form.
            ABID currentId = (ABID)(filter.Next == null
                ? (int)QuestionID
                : filter.Next.Question.QuestionID);

            var formId = filter.Answer.GetString();

            // An id that is not among the printable forms gives null, which makes both branches
            // below return NotFound.
            var form = _printableForms.FirstOrDefault(f => f.IdAsString == formId);

            // XML forms are enumerated by sections and JSON forms by groups. A form without the
            // matching kind gives NotFound.
            if (currentId == ABID.CUSTOM_FORMS_SECTION)
            {
                if (form?.XmlForm == null)
                {
                    return ABStatus.NotFound;
                }
                return GetNextValueFromCustomFormsSection(filter.Next, form.XmlForm);
            }

            if (currentId == ABID.FORMS_GROUP)
            {
                if (form?.JsonForm == null)
                {
                    return ABStatus.NotFound;
                }
                return GetNextValueFromJsonCustomFormsGroup(filter.Next, form.JsonForm);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Null Sections gives NotFound. A null filter enumerates the sections themselves, while a
        /// filter continues inside a section.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsSection(ABSymbolTree3Doc.ABPair filter, IForm form)
        {
            if (form.Sections == null)
                return ABStatus.NotFound;

            if (filter == null)
            {
                return GetNextValueFromCustomFormsSectionNoFilter(form);
            }

            return GetNextValueFromCustomFormsSectionWithFilter(filter, form);
        }

        #endregion
    }
}
