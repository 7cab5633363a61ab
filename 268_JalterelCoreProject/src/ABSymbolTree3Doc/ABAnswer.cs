/*
 * Holds one answer value plus a flag that stays true until an answer is set through the Answer
 * property. Copies made with Assign or the copy constructor take both the flag and the same answer
 * object reference.
 */
using System;

namespace Jalterel.Core.Project.ABSymbolTree3Doc
{
    public class ABAnswer
    {
        private bool _allAnswers;
        private System.Object _answer;

        public ABAnswer()
        {
            this._allAnswers = true;
        }

        public ABAnswer(ABAnswer peer)
        {
            Assign(peer);
        }

        public void Assign(ABAnswer peer)
        {
            this._allAnswers = peer._allAnswers;
            this._answer = peer._answer;
        }

        public System.Object Answer
        {
            get
            {
                return _answer;
            }
            set
            {
                _answer = value;
                // Any assignment clears the flag, including assigning null, so the flag cannot be
                // restored except by Assign from another instance.
                _allAnswers = false;
            }
        }

        public String GetString()
        {
            return System.Convert.ToString(this._answer);
        }
    }
}
