/*
 * Steps through custom form structures one item per call, like an enumerator whose position lives
 * in _abEnum: an ItemNum of 0 starts from the first item, and later calls go on from LastAnswer.
 * There are two hierarchies. Integer-keyed forms go sections, question groups, questions, answers.
 * JSON form data goes groups, instances, controls, options. A chain of ABPair filters walks down
 * the hierarchy. Each node's Answer picks a key at one level and its Next moves on, and once the
 * chain runs out, the level matching QuestionID is enumerated. The control level reads templates
 * only from _cachedJsonFormTemplateByVersionId, so RetrieveJsonFormTemplates must fill it first.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.CustomForms.Json;
using Jalterel.Core.Project.CustomForms.Json.Enums;

namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        /// <summary>
        /// Enumerates section keys only when the section question is being asked. Keys are taken as
        /// contiguous integers: the first call starts at 1 and each later call adds 1 to the
        /// previous key. A gap therefore ends enumeration early; for example, keys {1,2,4} yield 1,
        /// then 2, then NotFound.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsSectionNoFilter(CustomForms.IForm form)
        {
            if (QuestionID != ABID.CUSTOM_FORMS_SECTION)
            {
                return ABStatus.NotHandled;
            }

            var customFormSections = form.Sections;
            int nextId;
            if (_abEnum.ItemNum == 0)
            {
                nextId = 1;
                if (customFormSections.ContainsKey(nextId) == false)
                {
                    return ABStatus.NotFound;
                }
            }
            else
            {
                // LastAnswer is stored as a boxed int below, so it is parsed back through
                // ToString. If it does not parse, or that key is no longer in the dictionary,
                // there is no position to continue from and CantFindPrevious is returned.
                if (int.TryParse(_abEnum.LastAnswer.ToString(), out var prevId) == false || customFormSections.ContainsKey(prevId) == false)
                {
                    return ABStatus.CantFindPrevious;
                }

                nextId = prevId + 1;
                if (customFormSections.ContainsKey(nextId) == false)
                {
                    return ABStatus.NotFound;
                }
            }

            // Setting both fields lets the next call resume from this key.
            _answer = nextId;
            _abEnum.LastAnswer = _answer;
            return ABStatus.OK;
        }

        /// <summary>
        /// The filter's Answer picks a section, and the rest of the chain descends into that
        /// section's question groups. Only a filter aimed at question groups is handled; any other
        /// target returns NotHandled.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsSectionWithFilter(ABPair filter, CustomForms.IForm form)
        {
            var customFormSections = form.Sections;
            // The target level is the next filter node's question, or QuestionID when this node is
            // the last in the chain. A single-node filter is therefore judged by what is being
            // asked.
            var filterId = (ABID)(filter.Next?.Question.QuestionID ?? (int)QuestionID);

            if (filterId == ABID.CUSTOM_FORMS_SECTIONS_QUESTION_GROUPS)
            {
                var filterAnswerType = filter.Answer.GetInt();

                // A missing key and a null entry are both reported as NotFound, not NotHandled.
                if (customFormSections.ContainsKey(filterAnswerType) == false || customFormSections[filterAnswerType] == null)
                {
                    return ABStatus.NotFound;
                }

                // filter.Next may be null, which makes the group method enumerate groups inside
                // the chosen section.
                return GetNextValueFromCustomFormsQuestionGroup(filter.Next, customFormSections[filterAnswerType]);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Either enumerates the question groups of one section or passes the filter down into a
        /// chosen group's questions.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsQuestionGroup(ABPair filter, CustomForms.IFormSection formSection)
        {
            var questionGroups = formSection.QuestionGroups;

            if (questionGroups == null)
            {
                return ABStatus.NotFound;
            }

            if (filter == null)
            {
                // A null filter means this level is the one being enumerated, which is only valid
                // when questions are what is asked for.
                if (QuestionID != ABID.CUSTOM_FORMS_QUESTIONS)
                {
                    return ABStatus.NotHandled;
                }

                int nextId;
                if (_abEnum.ItemNum == 0)
                {
                    // Unlike the other levels, group keys may start at 0. Keys {0,1,2} yield 0, 1,
                    // 2, while keys {1,2} yield 1, 2, because key 0 is missing and the start falls
                    // back to 1.
                    nextId = 0;
                    if (!questionGroups.ContainsKey(nextId))
                    {
                        nextId = 1;
                        if (!questionGroups.ContainsKey(nextId))
                        {
                            return ABStatus.NotFound;
                        }
                    }
                }
                else
                {
                    if (int.TryParse(_abEnum.LastAnswer.ToString(), out var prevId) == false ||
                        questionGroups.ContainsKey(prevId) == false)
                    {
                        return ABStatus.CantFindPrevious;
                    }

                    nextId = prevId + 1;
                    if (questionGroups.ContainsKey(nextId) == false)
                    {
                        return ABStatus.NotFound;
                    }
                }

                _answer = nextId;
                _abEnum.LastAnswer = _answer;
                return ABStatus.OK;
            }

            // Same target rule as at the section level: the next node's question, or QuestionID at
            // the chain's end.
            var filterId = (ABID)(filter.Next?.Question.QuestionID ?? (int)QuestionID);

            if (filterId == ABID.CUSTOM_FORMS_QUESTIONS_QUESTION)
            {
                var filterAnswerType = filter.Answer.GetInt();

                if (questionGroups.ContainsKey(filterAnswerType) == false || questionGroups[filterAnswerType] == null)
                {
                    return ABStatus.NotFound;
                }

                // Descends into the chosen group with the remaining chain, which may be null.
                return GetNextValueFromCustomFormsQuestion(filter.Next, questionGroups[filterAnswerType]);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Enumerates a group's question keys from 1 upward, or descends into one question's
        /// answers when the filter goes on.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsQuestion(ABPair filter, CustomForms.IFormQuestionGroup questionGroup)
        {
            var questions = questionGroup.Questions;

            if (questions == null)
            {
                return ABStatus.NotFound;
            }

            if (filter == null)
            {
                if (QuestionID != ABID.CUSTOM_FORMS_QUESTION)
                {
                    return ABStatus.NotHandled;
                }

                int nextId;
                if (_abEnum.ItemNum == 0)
                {
                    nextId = 1;
                    if (!questions.ContainsKey(nextId))
                    {
                        return ABStatus.NotFound;
                    }
                }
                else
                {
                    if (int.TryParse(_abEnum.LastAnswer.ToString(), out var prevId) == false ||
                        questions.ContainsKey(prevId) == false)
                    {
                        return ABStatus.CantFindPrevious;
                    }

                    nextId = prevId + 1;
                    if (questions.ContainsKey(nextId) == false)
                    {
                        return ABStatus.NotFound;
                    }
                }

                _answer = nextId;
                _abEnum.LastAnswer = _answer;
                return ABStatus.OK;
            }

            var filterId = (ABID)(filter.Next?.Question.QuestionID ?? (int)QuestionID);

            if (filterId == ABID.CUSTOM_FORMS_ANSWERS_QOM)
            {
                var filterAnswerType = filter.Answer.GetInt();

                if (questions.ContainsKey(filterAnswerType) == false || questions[filterAnswerType] == null)
                {
                    return ABStatus.NotFound;
                }

                return GetNextValueFromCustomFormsAnswers(filter.Next, questions[filterAnswerType]);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Answers are the deepest level, so any filter still left cannot be applied and gives
        /// NotHandled, as does any other QuestionID.
        /// </summary>
        private ABStatus GetNextValueFromCustomFormsAnswers(ABPair filter, CustomForms.IFormQuestion question)
        {
            var questionAnswers = question.Answers;

            if (questionAnswers == null)
            {
                return ABStatus.NotFound;
            }

            // A question with an empty answer dictionary falls through to NotFound on the first
            // call.
            if (filter != null || QuestionID != ABID.CUSTOM_FORMS_LIST_ANSWERS)
            {
                return ABStatus.NotHandled;
            }

            int nextId;
            if (_abEnum.ItemNum == 0)
            {
                nextId = 1;
                if (!questionAnswers.ContainsKey(nextId))
                {
                    return ABStatus.NotFound;
                }
            }
            else
            {
                if (int.TryParse(_abEnum.LastAnswer.ToString(), out var prevId) == false ||
                    questionAnswers.ContainsKey(prevId) == false)
                {
                    return ABStatus.CantFindPrevious;
                }

                nextId = prevId + 1;
                if (questionAnswers.ContainsKey(nextId) == false)
                {
                    return ABStatus.NotFound;
                }
            }

            _answer = nextId;
            _abEnum.LastAnswer = _answer;
            return ABStatus.OK;
        }
        
        /// <summary>
        /// Entry for JSON form data. Null Groups ends with NotFound before the filter is even
        /// looked at.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsGroup(ABPair filter, IJsonFormEstData form)
        {
            if (form.Responses.Groups == null)
            {
                return ABStatus.NotFound;
            }

            if (filter != null)
            {
                return GetNextValueFromJsonCustomFormsGroupWithFilter(filter, form);
            }

            return GetNextValueFromJsonCustomFormsGroupNoFilter(form);
        }

        /// <summary>
        /// Unlike the integer levels, this steps by position in a list rather than by key
        /// arithmetic, so the ids need not be contiguous. The order is that in which the Groups
        /// dictionary yields its values, keeping only groups that have a shown instance. For
        /// example, with ["a","b","c"], LastAnswer "b" is at index 1 and gives "c", while "c" is
        /// last and gives NotFound.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsGroupNoFilter(IJsonFormEstData form)
        {
            if (QuestionID != ABID.FORMS_GROUP)
            {
                return ABStatus.NotHandled;
            }

            var allGroupsShown = form.Responses.Groups.Values.Where(g => g.HasInstanceShown()).Select(grp => grp.Id).ToList();
            string nextId;

            if (_abEnum.ItemNum == 0)
            {
                if (allGroupsShown.Count == 0)
                {
                    return ABStatus.NotFound;
                }

                nextId = allGroupsShown.First();
            }
            else
            {
                // A direct cast: LastAnswer is expected to be the string id stored by this method
                // on the previous call.
                string prevId = (string)_abEnum.LastAnswer;
                var prevGroupIdx = allGroupsShown.FindIndex(k => k == prevId);
                if (prevGroupIdx == -1)
                {
                    return ABStatus.CantFindPrevious;
                }

                if (prevGroupIdx == allGroupsShown.Count - 1)
                {
                    return ABStatus.NotFound;
                }

                nextId = allGroupsShown[prevGroupIdx + 1];
            }

            _answer = nextId;
            _abEnum.LastAnswer = _answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// The filter's Answer is a group id string, and only a chain aimed at group instances is
        /// handled.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsGroupWithFilter(ABPair filter, IJsonFormEstData form)
        {
            var filterId = (ABID)(filter.Next?.Question.QuestionID ?? (int)QuestionID);

            if (filterId == ABID.FORMS_GROUP_INSTANCE)
            {
                var filterAnswerValue = filter.Answer.GetString();

                IResponseGroup groupInResponses;
                if (form.Responses.Groups.TryGetValue(filterAnswerValue, out var val) == false || val == null)
                {
                    return ABStatus.NotFound;
                }

                groupInResponses = val;
                // PublishedId is passed down as the template version id, which later keys the
                // template cache.
                return GetNextValueFromJsonCustomFormsGroupInstance(filter.Next, groupInResponses, form.PublishedId);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// A null or empty GroupInstanceOrder ends with NotFound on both the filtered and
        /// unfiltered paths.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsGroupInstance(ABPair filter, IResponseGroup group, string templateVersionId)
        {
            if (group.GroupInstanceOrder == null || group.GroupInstanceOrder.Count == 0)
            {
                return ABStatus.NotFound;
            }

            if (filter != null)
            {
                return GetNextValueFromJsonCustomFormsGroupInstanceWithFilter(filter, group, templateVersionId);
            }

            return GetNextValueFromJsonCustomFormsGroupInstanceNoFilter(group);
        }

        private ABStatus GetNextValueFromJsonCustomFormsGroupInstanceNoFilter(IResponseGroup group)
        {
            if (QuestionID != ABID.FORMS_GROUP_INSTANCE)
            {
                return ABStatus.NotHandled;
            }

            // The order comes from GroupInstanceOrder, kept only where an instance has a shown
            // control. For example, an order of [x,y,z] with shown instances {z,x} gives [x,z].
            var unOrderedInstanceKeys = group.GroupInstances.Values.Where(i => i.HasControlShown()).Select(instance => instance.Id).ToList();
            var orderedInstanceKeys = group.GroupInstanceOrder.Where(instanceId => unOrderedInstanceKeys.Contains(instanceId)).ToList();

            string nextId;

            if (_abEnum.ItemNum == 0)
            {
                if (orderedInstanceKeys.Count == 0)
                {
                    return ABStatus.NotFound;
                }
                nextId = orderedInstanceKeys.First();
            }
            else
            {
                string prevId = (string)_abEnum.LastAnswer;
                var idx = orderedInstanceKeys.FindIndex(k => k == prevId);
                if (idx == -1)
                {
                    return ABStatus.CantFindPrevious;
                }

                if (idx == orderedInstanceKeys.Count - 1)
                {
                    return ABStatus.NotFound;
                }

                nextId = orderedInstanceKeys[idx + 1];
            }

            _answer = nextId;
            _abEnum.LastAnswer = _answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// The filter's Answer picks an instance in the response group. The matching template group
        /// is then found by the response group's Id in the cached template for the version id.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsGroupInstanceWithFilter(ABPair filter, IResponseGroup groupInResponse, string templateVersionId)
        {
            var filterId = (ABID)(filter.Next?.Question.QuestionID ?? (int)QuestionID);

            if (filterId == ABID.FORMS_CONTROL)
            {
                var filterAnswerValue = filter.Answer.GetString();

                IResponseGroupInstance groupInstance;
                if (groupInResponse.GroupInstances.TryGetValue(filterAnswerValue, out var val) == false || val == null)
                {
                    return ABStatus.NotFound;
                }

                groupInstance = val;

                IJsonFormGroup groupInTemplate;
                // The cache is only read here, never filled. A template version that
                // RetrieveJsonFormTemplates has not stored therefore ends with NotFound.
                if (_cachedJsonFormTemplateByVersionId.ContainsKey(templateVersionId) == false ||
                    _cachedJsonFormTemplateByVersionId[templateVersionId].Groups.TryGetValue(groupInResponse.Id, out var groupInTemplateValue) == false)
                {
                    return ABStatus.NotFound;
                }

                groupInTemplate = groupInTemplateValue;

                return GetNextValueFromJsonCustomFormsControl(filter.Next, groupInstance, groupInTemplate);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Needs both answers in the instance and controls in the template, otherwise NotFound.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsControl(ABPair filter, IResponseGroupInstance instance, IJsonFormGroup groupInTemplate)
        {
            if (instance.Answers == null || instance.Answers.Count == 0 || groupInTemplate.Controls == null || groupInTemplate.Controls.Count == 0)
            {
                return ABStatus.NotFound;
            }

            if (filter != null)
            {
                return GetNextValueFromJsonCustomFormsControlWithFilter(filter, groupInTemplate);
            }
            return GetNextValueFromJsonCustomFormsControlNoFilter(instance, groupInTemplate);
        }

        /// <summary>
        /// Control ids come from the instance's shown answers, in the order the Answers dictionary
        /// yields them, and are stepped through by position.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsControlNoFilter(IResponseGroupInstance instance, IJsonFormGroup groupInTemplate)
        {
            if (QuestionID != ABID.FORMS_CONTROL)
            {
                return ABStatus.NotHandled;
            }

            var questionControlIDs = instance.Answers.Values.Where(c => c.IsShown).Select(control => control.ControlId).ToList();
            string nextId;

            if (_abEnum.ItemNum == 0)
            {
                if (questionControlIDs.Count == 0)
                {
                    return ABStatus.NotFound;
                }

                nextId = questionControlIDs.First();
            }
            else
            {
                string prevId = (string)_abEnum.LastAnswer;
                var prevQuestionIdx = questionControlIDs.FindIndex(k => k == prevId);
                if (prevQuestionIdx == -1)
                {
                    return ABStatus.CantFindPrevious;
                }

                if (prevQuestionIdx == questionControlIDs.Count - 1)
                {
                    return ABStatus.NotFound;
                }

                nextId = questionControlIDs[prevQuestionIdx + 1];
            }

            // The chosen id must also be a template control. If it is not, enumeration stops with
            // NotFound here rather than skipping to the next shown answer.
            if (groupInTemplate.Controls.ContainsKey(nextId) == false)
            {
                return ABStatus.NotFound;
            }

            _answer = nextId;
            _abEnum.LastAnswer = _answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// The filter's Answer names a template control, and only an option-list target is handled.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsControlWithFilter(ABPair filter, IJsonFormGroup groupInTemplate)
        {
            // The target is worked out before the control lookup, so a missing control gives
            // NotFound even when the target would have been NotHandled.
            var filterId = (ABID)(filter.Next?.Question.QuestionID ?? (int)QuestionID);

            var filterStatus = filter.Answer.GetString();
            if (groupInTemplate.Controls.TryGetValue(filterStatus, out var val) == false || val == null)
            {
                return ABStatus.NotFound;
            }

            var control = val;

            if (filterId == ABID.FORMS_LIST_OPTIONS)
            {
                // Only these three component types are enumerated for options; any other type
                // gives NotFound.
                if (control.Type != ComponentType.Checkbox &&
                    control.Type != ComponentType.Dropdown &&
                    control.Type != ComponentType.Radio)
                {
                    return ABStatus.NotFound;
                }

                return GetNextValueFromJsonCustomFormsOptions(filter.Next, control);
            }

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Options are the deepest JSON level, so any remaining filter gives NotHandled. Option ids
        /// are stepped through in the order of the control's Options sequence.
        /// </summary>
        private ABStatus GetNextValueFromJsonCustomFormsOptions(ABPair filter, IJsonFormControl control)
        {
            if (filter != null || QuestionID != ABID.FORMS_LIST_OPTIONS)
            {
                return ABStatus.NotHandled;
            }

            var controlOptionsVersionIds = control.Options.Select(o => o.Id).ToList();
            string nextId;

            if (_abEnum.ItemNum == 0)
            {
                if (controlOptionsVersionIds.Count == 0)
                {
                    return ABStatus.NotFound;
                }

                nextId = controlOptionsVersionIds.First();
            }
            else
            {
                string prevId = (string)_abEnum.LastAnswer;
                var prevOptionIdx = controlOptionsVersionIds.FindIndex(k => k == prevId);
                if (prevOptionIdx == -1)
                {
                    return ABStatus.CantFindPrevious;
                }

                if (prevOptionIdx == controlOptionsVersionIds.Count - 1)
                {
                    return ABStatus.NotFound;
                }

                nextId = controlOptionsVersionIds[prevOptionIdx + 1];
            }

            _answer = nextId;
            _abEnum.LastAnswer = _answer;

            return ABStatus.OK;
        }

        /// <summary>
        /// Loads templates for the version ids not yet cached. Where is evaluated lazily, so each
        /// id is checked after earlier iterations have added theirs. A repeated id is therefore
        /// skipped and Add does not meet a duplicate key. Ids with no record or no template are not
        /// cached, so a later call queries them again.
        /// </summary>
        private void RetrieveJsonFormTemplates(List<string> jsonTemplateVersionIds)
        {
            foreach (var id in jsonTemplateVersionIds.Where(id => _cachedJsonFormTemplateByVersionId.ContainsKey(id) == false))
            {
                var template = _formsDataFactory.GetCustomFormJsonRecordByVersionId(id)?.Template;
                if (template != null)
                {
                    _cachedJsonFormTemplateByVersionId.Add(id, template);
                }
            }
        }
    }
}
