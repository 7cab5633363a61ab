/*
 * Pairs a culture string with a long last-modified value from the server.
 */
namespace Ixrerio.Db.Windows.Records
{
    public class HelpFileInfo
    {
        public string Culture { get; set; }
        public long LastModifiedFromServer { get; set; }
    }
}
