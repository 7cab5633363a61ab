/*
 * Data holder for a company header: two codes, a name, info text and image bytes; the
 * parameterless constructor leaves them all null.
 */
using Newtonsoft.Json;

namespace Shared.Data
{
	public class CompanyHeaderData
	{
		public CompanyHeaderData() { }
		public CompanyHeaderData(string code, string name, string info, byte[] image, string origCode)
		{
			this.Code = code;
			this.Name = name;
			this.Info = info;
			// Stores the caller's array reference, so later changes to that array show through
			// Image.
			this.Image = image;
			this.OrigCode = origCode;
		}

		public string Code { get; set; }
		public string Name { get; set; }
		public string Info { get; set; }
		public byte[] Image { get; set; }
		public string OrigCode { get; set; }
	}
}
