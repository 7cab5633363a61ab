/*
 * One question group inside a card: its tab index, optional header and question models.
 */
namespace Ixrerio.MP.Proj.Model
{
    public class UnderwritingQuestionGroup
    {
        public int TabIndex;
        public string Header;
        public QuestionModel[] Questions;
    }
}
