/*
 * Holds question text and a numeric ID. Setting the text always resets the ID to zero, and
 * QuestionID has no setter, so a non-zero ID can only arrive through Assign from another instance.
 */
using System;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    public class ABQuestion
    {
        private Int32 _id;

        private String _question;

        public ABQuestion(String question)
        {
            Question = question;
        }

        public ABQuestion(ABQuestion peer)
        {
            Assign(peer);
        }

        public void Assign(ABQuestion peer)
        {
            this._question = peer.Question;
            // The ID is copied after the text, which keeps the peer's ID instead of the zero the
            // Question setter would leave.
            this._id = peer.QuestionID;
        }

        public Int32 QuestionID
        {
            get
            {
                return _id;
            }
        }

        public String Question
        {
            get
            {
                return _question;
            }
            set
            {
                _question = value;
                _id = 0;
            }
        }
    }
}
