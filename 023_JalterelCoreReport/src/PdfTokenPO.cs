/*
 * Adds serialized PDF bytes to the TokenPO data.
 */
using System.Runtime.Serialization;

namespace Jalterel.Core.Report
{
    public class PdfTokenPO : TokenPO
    {
        [DataMember]
        public byte[] Pdf { get; set; }
    }
}
