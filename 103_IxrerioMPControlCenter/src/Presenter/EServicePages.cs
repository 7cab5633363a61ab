/*
 * Names the service pages, with NoNextPage as the zero value.
 */
namespace Ixrerio.MP.ControlCenter.Presenter
{
    public enum EServicePages
    {
        NoNextPage = 0,
        AskAQuestion = 1,
        Chat = 2,
        AnswerCenter = 3,
        SupportHistory = 4
    }
}
