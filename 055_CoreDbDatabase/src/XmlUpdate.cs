/*
 * Holds the outcome of an XML update: success flag, reason and bytes.
 */
namespace Core.Db.Database {
	public class XmlUpdate {
		public bool Result;
		public string Reason;
		public byte[] Bytes;
	}
}
