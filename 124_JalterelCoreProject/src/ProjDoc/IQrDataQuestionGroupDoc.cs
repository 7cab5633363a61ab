/*
 * One question group: an ID, its order and free-text notes.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQrDataQuestionGroupDoc
    {
        int ID { get; set; }
        int Order { get; set; }
        string Notes { get; set; }
    }
}
