/*
 * Copies question documents and reads their answer options. The option count comes from the
 * highest non-empty option slot. IsOptCommentsRequired checks a chosen option against
 * CommentsRequired, a comma-separated list of the opt1 to opt5 tokens declared here.
 */
using System;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataQuestionDocExtensions
    {
        #region Constants

        /// <summary>
        /// Tokens matched against CommentsRequired entries; the comparison is exact and
        /// case-sensitive.
        /// </summary>
        public const String QUESTION_OPT1 = "opt1";
        public const String QUESTION_OPT2 = "opt2";
        public const String QUESTION_OPT3 = "opt3";
        public const String QUESTION_OPT4 = "opt4";
        public const String QUESTION_OPT5 = "opt5";

        #endregion

        public static void CopyTo(this IQrDataQuestionDoc source, IQrDataQuestionDoc dest)
        {
            dest.ID = source.ID;
            dest.Group = source.Group;
            dest.Order = source.Order;
            dest.Opt1 = source.Opt1;
            dest.Opt2 = source.Opt2;
            dest.Opt3 = source.Opt3;
            dest.Opt4 = source.Opt4;
            dest.Opt5 = source.Opt5;
            dest.AnswerText = source.AnswerText;
            dest.CommentsRequired = source.CommentsRequired;
            dest.Answer = source.Answer;
            dest.Notes = source.Notes;
            dest.Description = source.Description;
        }

        public static int GetNumberOfAnswerOptions(this IQrDataQuestionDoc self)
        {
            // Counts by the highest filled slot, not by how many are filled: Opt1 empty with Opt3
            // set gives 3. Each Opt text is read through Length, so none may be null.
            if (self.Opt5.Length > 0) return 5;
            if (self.Opt4.Length > 0) return 4;
            if (self.Opt3.Length > 0) return 3;
            if (self.Opt2.Length > 0) return 2;
            return self.Opt1.Length > 0 ? 1 : 0;
        }

        public static Boolean IsOptCommentsRequired(this IQrDataQuestionDoc self, QRQuestionSelection opt)
        {
            var lst = self.CommentsRequired;

            // An empty list means no option requires comments.
            if (lst.Length == 0) return false;
            // Entries are not trimmed: "opt1, opt2" splits into "opt1" and " opt2", so only Opt1
            // matches.
            var items = lst.Split(',');
            foreach (var option in items)
            {
                // A selection outside Opt1 to Opt5 matches no case, and the method ends with
                // false.
                switch (opt)
                {
                    case QRQuestionSelection.Opt1:

                        if (option == QUESTION_OPT1) return true;
                        break;
                    case QRQuestionSelection.Opt2:
                        if (option == QUESTION_OPT2) return true;
                        break;
                    case QRQuestionSelection.Opt3:
                        if (option == QUESTION_OPT3) return true;
                        break;
                    case QRQuestionSelection.Opt4:
                        if (option == QUESTION_OPT4) return true;
                        break;
                    case QRQuestionSelection.Opt5:
                        if (option == QUESTION_OPT5) return true;
                        break;
                }
            }
            return false;
        }
    }
}
