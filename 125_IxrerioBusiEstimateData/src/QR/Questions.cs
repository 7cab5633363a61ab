/*
 * Turns one positional data row into a QR question and appends it to the questions document. The
 * first time a nonzero group ID appears, it also registers that group in the groups document.
 * Indexes 0 to 10 of the row fill the question, and index 11 gives the group's order.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData.QR
{
    public class Questions // Ixrerio.Busi.EstimateData.QR
    {
        public static void BuildOneQRQuestion(object[] obj, QrDataQuestionsDoc questionsDoc, QrDataQuestionGroupsDoc questionGroups)
        {
            var question = BuildOneQRQuestion(obj);
            questionsDoc.Items.Add(question);

            // The group's Order is taken from obj[11] only for a new group. Later rows for the
            // same group leave its order unchanged.
            if (NeedToAddGroup(question, questionGroups.Items))
            {
                var group = new QrDataQuestionGroupDoc
                {
                    ID = question.Group,
                    Order = (int)obj[11]
                };
                questionGroups.Items.Add(group);
            }
        }

        private static IQrDataQuestionDoc BuildOneQRQuestion(object[] obj)
        {
            // An element of the wrong type throws InvalidCastException during its cast.
            return new QrDataQuestionDoc
            {
                ID = (int)obj[0],
                Group = (int)obj[1],
                Order = (int)obj[2],
                Opt1 = (string)obj[3],
                Opt2 = (string)obj[4],
                Opt3 = (string)obj[5],
                Opt4 = (string)obj[6],
                Opt5 = (string)obj[7],
                Answer = (Core.Data.QRQuestionSelection)obj[8],
                Description = (string)obj[9],
                CommentsRequired = (string)obj[10]
            };
        }

        private static bool NeedToAddGroup(IQrDataQuestionDoc question, IEnumerable<IQrDataQuestionGroupDoc> existingGroups)
        {
            // Group 0 means the question has no group, so no group document is created.
            bool questionIsInGroup = question.Group != 0;
            bool questionsGroupDoesNotAlreadyExist = !existingGroups.Any(group => group.ID == question.Group);
            return questionIsInGroup && questionsGroupDoesNotAlreadyExist;
        }
    }
}
