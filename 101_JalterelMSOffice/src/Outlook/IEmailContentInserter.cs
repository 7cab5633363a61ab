/*
 * Contract for splicing new text into an email body, returning either the new body or an error.
 */
namespace Jalterel.MSOffice.Outlook
{
    internal interface IEmailContentInserter
    {
        Result<string> InsertContent(string email, string newContent);
    }
}
