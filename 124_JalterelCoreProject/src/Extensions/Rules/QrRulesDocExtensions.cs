/*
 * Builds row data for the active questions and reasons of a carrier and sender from the rules
 * document, each row an object array. Both methods go through the carrier lookups, which fall back
 * to the 0,0 entry. Items marked Inactive are skipped, and an empty list comes back when no set is
 * found.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrRulesDocExtensions
    {
        public static List<object[]> QrQuestions(this IQrRulesDoc self, string carrierID, string senderID)
        {
            List<object[]> questions = new List<object[]>(0);
            IQrQuestionsDoc questionsDoc = self.QrCarrierQuestions.Get(carrierID, senderID);
            if(questionsDoc != null)
            {
                foreach(IQrQuestionDoc question in questionsDoc.Items)
                {
                    if(question.Inactive == false)
                    {
                        IQrQuestionGroupRefDoc groupDoc;
                        int sortOrder = 0;
                        // The question's group ID selects a group reference whose Order becomes
                        // the last column. A question whose group is not found keeps sort order 0.
                        if(self.QrQuestionGroupRefs.Get(question.Group, out groupDoc)
                            && (groupDoc != null))
                        {
                            sortOrder = groupDoc.Order;
                        }
                        // Columns are positional and their order is fixed: ID, group, order, five
                        // options, default, description, comments-required list, group sort order.
                        questions.Add(new object[]{
                                question.ID, question.Group, question.Order, question.Opt1,
                                question.Opt2, question.Opt3, question.Opt4, question.Opt5,
                                question.Default, question.Description, question.CommentsRequired, sortOrder});
                    }
                }
            }
            return questions;
        }

        public static  List<object[]> QrReasons(this IQrRulesDoc self, string carrierID, string senderID)
        {
            List<object[]> reasons = new List<object[]>(0);
            IQrReasonsDoc reasonsDoc = self.QrCarrierReasons.Get(carrierID, senderID);
            if(reasonsDoc != null)
            {
                foreach(IQrReasonDoc reason in reasonsDoc.Items)
                {
                    if(reason.Inactive == false)
                    {
                        // Reason rows have three columns: ID, description and type.
                        reasons.Add(new object[]{reason.ID, reason.Description, reason.Type});
                    }
                }
            }
            return reasons;
        }
    }
}
