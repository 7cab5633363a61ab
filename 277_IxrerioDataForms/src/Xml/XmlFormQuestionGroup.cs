/*
 * Builds a question group from a QUESTIONS element and keeps its questions in a dictionary keyed
 * by id. A plain question is wrapped as it stands. A question marked repeat is expanded against
 * the estimate document: its repeat path is walked from the head element, and a copy is made for
 * each sibling whose restricting attribute passes the exclusion list. Each copy gets an estimate
 * path that targets that sibling, a fresh id and the attribute value as its text. The copies go
 * into the XML and the template element is then deleted, so the XML ends up holding the expanded
 * form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Core.Sys;
using Core.Sys.ScaledXML;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Forms.Old;

namespace Ixrerio.Data.Forms.Xml
{
    public class XmlFormQuestionGroup : XmlDataElement, IFormQuestionGroup
    {
        #region Fields

        /// <summary>
        /// Keyed by question id. Ids generated for repeat copies are picked so that they never
        /// clash with keys already present.
        /// </summary>
        readonly Dictionary<int, IFormQuestion> _questions;

        #endregion


        #region Constructors

        /// <summary>
        /// The base element receives no translation helper; only the questions built here are given
        /// it.
        /// </summary>
        public XmlFormQuestionGroup(XElement element, Document estimateDocument, IGeneralDataProvider generalDataProvider, Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, estimateDocument, null)
        {
            _questions = new Dictionary<int, IFormQuestion>();
            // The elements are copied into a list because repeat handling inserts clones and
            // removes the template while the loop runs. The count of original questions is the
            // starting point for generated ids.
            var questionElements = _xElement.Elements(XmlFormElements.QUESTION).ToList();
            var count = questionElements.Count;

            foreach (var questionXElement in questionElements)
            {
                // Elements without attributes skip the repeat lookup. A plain question keeps the
                // id it carries, and a duplicate id makes Add throw.
                if (!questionXElement.HasAttributes || !questionXElement.GetAttributeValue<bool>(XmlFormAttributes.REPEAT))
                {
                    var question = new XmlFormQuestion(questionXElement, estimateDocument, generalDataProvider, translationHelper);
                    Questions.Add(question.Id, question);
                    continue;
                }
                // The repeat path is walked one dot-separated segment at a time from the head
                // element. Any segment may carry a ?attribute restriction.
                var repeatValue = questionXElement.GetAttributeValue(XmlFormAttributes.REPEAT_PATH);
                var sections = repeatValue.Split('.');
                var sibling = _estimateDocument.HeadElement;
                for (int i = 0; i < sections.Length; i++)
                {
                    var section = sections[i];
                    string estDataRestrictions = null;
                    string[] excludedTypes = null;
                    //check if the repeat is restricted to a certain set/type of lines:
                    if (section.Contains("?"))
                    {
                        // For a segment such as "Lines?kind[!A:B]" this gives section "Lines",
                        // attribute "kind" and excluded values A and B. The bracket is only
                        // treated as a restriction when it comes after at least one character.
                        var parts = section.Split('?');
                        var restrictionsIndex = parts[1].IndexOf('[');
                        //if we have restrictions
                        if (restrictionsIndex > 0)
                        {
                            //check if the restriction ICGroup (:) or Category (!)
                            var restrcitionList = parts[1].Substring(restrictionsIndex);
                            var charsToRemove = new char[] { '[', ']' };
                            restrcitionList = restrcitionList.Trim(charsToRemove);
                            restrcitionList = Regex.Replace(restrcitionList, "!", "");
                            excludedTypes = restrcitionList.Split(':');
                            estDataRestrictions = parts[1].Substring(0, restrictionsIndex);
                        }
                        else
                        {
                            estDataRestrictions = parts[1];
                        }
                        section = parts[0];
                    }

                    if (sibling != null)
                    {
                        // Each segment goes down one level through the tag mapped from its name.
                        // If no element matches, sibling becomes null and the rest of the path is
                        // ignored.
                        sibling = sibling.FindChildElement(XMLTagStrings.GetTag(section));

                        if (sibling != null && estDataRestrictions != null)
                        {
                            // The loop ends only when sibling is null, so once a restricted
                            // segment has been handled, any later segments are skipped.
                            do
                            {
                                var allowedTypes = sibling.GetAttributes(estDataRestrictions);
                                // A sibling that lacks the attribute, or has any attribute value
                                // in the exclusion list, produces no question.
                                if (!allowedTypes.Any() || (excludedTypes != null && allowedTypes.Any(attributePair => excludedTypes.Contains(attributePair.Value))))
                                {
                                    sibling = sibling.NextSib;
                                    continue;
                                }

                                //create a question and change the attribute value:
                                var duplicateQuestionXElement = new XElement(questionXElement);
                                // Each clone is inserted just before the template, so the
                                // generated questions take the template's place in document order.
                                questionXElement.AddBeforeSelf(duplicateQuestionXElement);

                                var repeatSplits = repeatValue.Split('?');
                                // For a repeat path "Head.Lines?kind", a matched value "X" and an
                                // estPath of "Amount", the new path is "Head.Lines!kind=X.Amount".
                                var newEstPath = $"{repeatSplits[0]}!{estDataRestrictions}={allowedTypes[0].Value}.{duplicateQuestionXElement.GetAttributeValue(XmlFormAttributes.ESTDATA_PATH)}";

                                duplicateQuestionXElement.SetAttributeValue(XmlFormAttributes.ESTDATA_PATH, newEstPath);
                                duplicateQuestionXElement.Attribute(XmlFormAttributes.REPEAT).Remove();
                                duplicateQuestionXElement.Attribute(XmlFormAttributes.REPEAT_PATH).Remove();

                                var question = new XmlFormQuestion(duplicateQuestionXElement, estimateDocument, generalDataProvider, translationHelper);

                                // The loop checks count, then count again, then count+1 and upward
                                // until it finds a free key. With count 3 and keys 1 to 3 it
                                // settles on 4, and count keeps advancing for later copies.
                                var incrementedCount = count;
                                while (Questions.ContainsKey(incrementedCount))
                                {
                                    incrementedCount = count++;
                                }

                                question.Id = incrementedCount;
                                // Each copy is labelled with the attribute value it was generated
                                // for.
                                question.QuestionText = allowedTypes[0].Value;
                                Questions.Add(incrementedCount, question);

                                sibling = sibling.NextSib;
                            } while (sibling != null);

                        }
                    }
                }

                // The template is removed even when no sibling matched, so a repeat question with
                // no matches leaves nothing behind.
                questionXElement.Remove();
            }
        }

        #endregion


        #region Properties

        public Dictionary<int, IFormQuestion> Questions
        {
            get { return _questions; }
        }

        /// <summary>
        /// Forwards to the inherited Id, so setting it through the interface changes the same
        /// value.
        /// </summary>
        int IFormQuestionGroup.Id
        {
            get { return Id; }
            set { Id = value; }
        }

        public string Description
        {
            get
            {
                return _xElement.GetAttributeValue(XmlFormAttributes.DESCRIPTION);
            }
        }

        #endregion


        #region Methods
        public override void CleanUp()
        {
            base.CleanUp();

            foreach (var q in Questions.Values)
                q.CleanUp();
        }
        #endregion


    }
}
