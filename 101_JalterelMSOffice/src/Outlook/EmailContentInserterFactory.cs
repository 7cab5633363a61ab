/*
 * Supplies the content inserter the composer uses, which here is always the regex-based one.
 */
namespace Jalterel.MSOffice.Outlook
{
    internal class EmailContentInserterFactory
    {
        internal IEmailContentInserter MakeContentInserter()
        {
            return new Outlook2013EmailContentInserter();
        }
    }
}
