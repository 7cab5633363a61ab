/*
 * One question with IDs for itself, its group and its order, five fixed option strings, an answer
 * enum, answer text, notes and a description.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataQuestionDoc
    {
        int ID { get; set; }
        int Group { get; set; }
        int Order { get; set; }
        /// <summary>
        /// Five fixed option slots and no list, so a question cannot store more than five options.
        /// </summary>
        string Opt1 { get; set; }
        string Opt2 { get; set; }
        string Opt3 { get; set; }
        string Opt4 { get; set; }
        string Opt5 { get; set; }
        string AnswerText { get; set; }
        /// <summary>
        /// Typed as a string, not a bool.
        /// </summary>
        string CommentsRequired { get; set; }
        QRQuestionSelection Answer { get; set; }
        string Notes { get; set; }
        string Description { get; set; }
    }
}
