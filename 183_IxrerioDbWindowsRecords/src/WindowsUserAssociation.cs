/*
 * Links a FendanexId and an alternate id to a Windows user name.
 */
namespace Ixrerio.Db.Windows.Records
{
    public class WindowsUserAssociation
    {
        public string FendanexId { get; set; }
        public string AlternateId { get; set; }
        public string WindowsUser { get; set; }
    }
}
