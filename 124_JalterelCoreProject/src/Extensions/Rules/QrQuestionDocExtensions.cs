/*
 * Decides whether choosing a given option on a question needs a comment. It reads the question's
 * CommentsRequired text as a comma-separated list of tokens opt1 to opt5.
 */
using System;

using Jalterel.Core.Project.Rules;

namespace Jalterel.Core.Project.Extensions.Rules
{
    public static class QrQuestionDocExtensions
    {
        public static bool IsOptCommentsRequired(this IQrQuestionDoc self, QRQuestionSelection opt)
        {
            string commentsStr = self.CommentsRequired;
            if(commentsStr.Length == 0)
            {//no opts have to add comments
                return false;
            }
            // Tokens are compared exactly. opt1,opt3 requires comments for Opt1 and Opt3, while
            // opt1, opt3 matches only Opt1 because of the space, and Opt3 matches nothing.
            string[] opts = commentsStr.Split(',');
            foreach(string optStr in opts)
            {
                // Each selection checks only its own token. A selection value outside Opt1 to Opt5
                // matches no case, so the method ends up returning false.
                switch(opt)
                {
                    case QRQuestionSelection.Opt1:
                        if(optStr == "opt1")
                        {
                            return true;
                        }
                        break;
                    case QRQuestionSelection.Opt2:
                        if(optStr == "opt2")
                        {
                            return true;
                        }
                        break;
                    case QRQuestionSelection.Opt3:
                        if(optStr == "opt3")
                        {
                            return true;
                        }
                        break;
                    case QRQuestionSelection.Opt4:
                        if(optStr == "opt4")
                        {
                            return true;
                        }
                        break;
                    case QRQuestionSelection.Opt5:
                        if(optStr == "opt5")
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }
    }
}
