using System.IO;
using Core.Rpt.Print;
using Xunit;

namespace Ixrerio.Tests
{
    public class MicrosoftOfficeUtilTests
    {
        [Fact]
        public void WordFileIsNotConvertedWhereWordIsNotInstalled()
        {
            string source = Path.Combine(Path.GetTempPath(), "l26a-office-" + Path.GetRandomFileName() + ".docx");
            File.WriteAllText(source, "not really a document");
            try
            {
                string destination = null;
                Assert.False(MicrosoftOfficeUtil.IsWordInstalled);
                Assert.Equal(PdfConversionResult.ConversionNotSupported, MicrosoftOfficeUtil.ConvertOfficeFileToPdf(source, ref destination));
                Assert.Null(destination);
            }
            finally
            {
                File.Delete(source);
            }
        }
    }
}
