/*
 * Plain holder for a result flag, a reason text and bytes.
 */
namespace Core.Db.Database
{
    public class XmlUpdate
    {
        public bool Result;
        public string Reason;
        public byte[] Bytes;
    }
}
