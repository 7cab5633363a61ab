using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Data.CustomForms
{
    /// <summary>
    /// A QUESTIONS element whose "repeat" questions are expanded into one copy per matching
    /// estimate item.
    /// </summary>
    public partial class FormQuestionGroup : XmlDataElement
    {
        public readonly Dictionary<int, FormQuestion> Questions;

        public FormQuestionGroup(XElement element, Document estimateDocument, ICoreState coreState, Func<TranslateEnum, string, string> translationHelper = null)
            : base(element, estimateDocument, null)
        {
            Questions = new Dictionary<int, FormQuestion>();
            var elements = _xElement.Elements("QUESTION");
            // The list is taken first because copies are inserted into this same element while it
            // is iterated.
            var questions = elements as IList<XElement> ?? elements.ToList();
            
            // start at the index of the last element since we will be adding everything back after that element.  Basically, appending the appended questions to the end of the list.
            var questionIndex = questions.Count;
            // ids handed out to copies, which give way to a later plain question with the same id
            var copyIds = new HashSet<int>();
            // there will be 2 XElements that are the same object in OwnerDocument if we don't put them in a list to be evaluated against.  
            foreach (var questionElement in questions)
            {
                if (questionElement.HasAttributes && questionElement.GetAttributeValue<bool>("repeat"))
                {
                    // get path to detail object given in the repeatPath
                    var repeatPath = questionElement.GetAttributeValue("repeatPath");
                    // Each dot-separated part names a child element to descend into from the
                    // estimate's head element.
                    var repeatPathParts = repeatPath.Split('.');
                    var root = _estimateDocument.HeadElement;
                    for (int i = 0; i < repeatPathParts.Length; i++)
                    {
                        string repeatPathPart = repeatPathParts[i];
                        string excludeTypes = null;
                        string[] excludedTypes = null;
                        // A part of the form "name?attr[!a:!b]" filters on attr, and items whose
                        // attr value is a or b are skipped.
                        if (repeatPathPart.Contains("?"))
                        {
                            // parse out any type filter
                            string[] typeFilterParentNodeParts = repeatPathPart.Split('?');
                            int typeFilterStartIndex = typeFilterParentNodeParts[1].IndexOf('[');
                            // The check is > 0, so a '[' at position 0 is not read as an exclusion
                            // list.
                            if (typeFilterStartIndex > 0)
                            {
                                var excludeString = typeFilterParentNodeParts[1].Substring(typeFilterStartIndex);
                                char[] charsToTrim = { '[', ']' };
                                excludeString = excludeString.Trim(charsToTrim);
                                excludeString = System.Text.RegularExpressions.Regex.Replace(excludeString, "!", "");
                                excludedTypes = excludeString.Split(':');
                                excludeTypes = typeFilterParentNodeParts[1].Substring(0, typeFilterStartIndex);
                            }
                            else
                            {
                                excludeTypes = typeFilterParentNodeParts[1];
                            }
                            
                            repeatPathPart = typeFilterParentNodeParts[0];
                        }

                        // Copies are only made at a part carrying a '?' filter; plain parts just
                        // descend.
                        if (root != null)
                        {
                            // find the next part in the estimate document
                            root = root.FindChildElement(XMLTagStrings.GetTag(repeatPathPart), null);

                            if (root != null && excludeTypes != null)
                            {
                                // for each occurance of the object in the estimate that is not excluded replicate the protocol
                                do
                                {
                                    var attributePairs = root.GetAttributes(excludeTypes);
                                    if (attributePairs.Any() && !(excludedTypes != null && attributePairs.Any(attributePair => excludedTypes.Contains(attributePair.Value))))
                                    {
                                        var newElement = new XElement(questionElement);
                                        // Each copy goes before the template element, which is
                                        // removed after the loop.
                                        questionElement.AddBeforeSelf(newElement);

                                        // since we are checking for excludeTypes we need to append to the parent attribute in repeatPath to get an exact path to the correct estimate object
                                        var parentEstPath = repeatPath.Split('?');
                                        // For example, "ITEMS?type" with type value X and estPath
                                        // "cost" gives "ITEMS!type=X.cost".
                                        var modifiedPath = string.Format("{0}!{1}={2}.{3}", parentEstPath[0], excludeTypes, attributePairs[0].Value, newElement.GetAttributeValue("estPath"));

                                        newElement.SetAttributeValue("estPath", modifiedPath);
                                        // remove the reapeat and reapeatPath attributes
                                        newElement.Attribute("repeat").Remove();
                                        newElement.Attribute("repeatPath").Remove();
                                        // create a new question based on the current element
                                        var question = new FormQuestion(newElement, estimateDocument, coreState, translationHelper);

                                        // find a new id for this question
                                        int newId = questionIndex;
                                        // Moves past ids that are already taken, so each copy gets
                                        // a distinct key.
                                        while (Questions.ContainsKey(newId))
                                        {
                                            newId = questionIndex++;
                                        }

                                        question.Id = newId;
                                        // A copy's question text becomes the filter attribute's
                                        // value.
                                        question.QuestionText = attributePairs[0].Value; 
                                        Questions.Add(newId, question);
                                        copyIds.Add(newId);
                                    }

                                    root = root.NextSib;
                                } while (root != null);
                            }
                        }
                    }

                    // remove the original element from the document
                    questionElement.Remove();
                }
                else
                {
                    // a regular question based on the current element
                    var question = new FormQuestion(questionElement, estimateDocument, coreState, translationHelper);
                    // A copy holding this id moves to the next free id.
                    if (copyIds.Remove(question.Id))
                    {
                        var copy = Questions[question.Id];
                        Questions.Remove(question.Id);
                        int movedId = questionIndex;
                        while (movedId == question.Id || Questions.ContainsKey(movedId))
                        {
                            movedId++;
                        }

                        copy.Id = movedId;
                        Questions.Add(movedId, copy);
                        copyIds.Add(movedId);
                    }

                    // Plain questions keep the id from their XML, and a duplicate id throws here.
                    Questions.Add(question.Id, question);
                }
            }
        }

        public string Description
        {
            get
            {
                return _xElement.GetAttributeValue("desc");
            }
        }

        public override void CleanUp()
        {
            base.CleanUp();
            foreach (var question in Questions.Values)
            {
                question.CleanUp();
            }
        }
    }
}
