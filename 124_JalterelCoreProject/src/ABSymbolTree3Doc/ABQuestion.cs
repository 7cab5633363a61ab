namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    /// <summary>
    /// The token structure stored in the A/B symbol tree.
    /// </summary>
    public class ABQuestion
    {
        /// <summary>
        /// The invalid token is a token which is not one of the ABTreeTokenSets
        /// </summary>
        const int InvalidQuestionID = 0;

        private int _id;
        private string _question;

        /// <summary>
        /// Creates a question with a question description.
        /// </summary>
        /// <param name="question"></param>
        public ABQuestion(string question)
        {
            Question = question;
        }

        /// <summary>
        /// Creates a question with an ID
        /// </summary>
        /// <param name="tokenID"></param>
        public ABQuestion(int tokenID)
        {
            QuestionID = tokenID;
        }

        /// <summary>
        /// copy constructor
        /// </summary>
        public ABQuestion(ABQuestion peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// As it says.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign(ABQuestion peer)
        {
            // Both fields are copied directly, so the copy keeps the text and ID together even
            // when they disagree.
            _question = peer.Question;
            _id = peer.QuestionID;
        }

        /// <summary>
        /// Compares two questions.
        /// </summary>
        /// <param name="peer"></param>
        /// <returns>True if this object is equal to the peer.</returns>
        public bool IsEqual(ABQuestion peer)
        {
            // Different IDs are never equal, whatever the text.
            if (_id != peer._id)
            {
                return false;
            }
            // use the ID as a switch for whether to compare question to question or id to id.
            if (_id != 0)
            {
                // A non-zero ID decides equality alone, and the text is not compared.
                return true;
            }
            // With both IDs 0, the texts are compared ignoring case, so "Roof" equals "ROOF". Two
            // null texts are equal.
            return string.Compare(_question, peer._question, true) == 0;
        }

        /// <summary>
        /// Describes the token in a question.
        /// </summary>
        public int QuestionID
        {
            get { return _id; }
            set
            {
                _id = value;
                // The ID setter overwrites any text with "#" and the ID, for example 7 gives "#7".
                _question = "#" + _id;
            }
        }

        /// <summary>
        /// Describes the token in a question.
        /// </summary>
        public string Question
        {
            get { return _question; }
            set
            {
                _question = value;
                // Setting text sets the ID to 0, so equality then falls back to comparing text.
                _id = InvalidQuestionID;
            }
        }
    }
}
