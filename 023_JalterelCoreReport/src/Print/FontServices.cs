/*
 * Loads a font file by name from the system fonts folder as an embedded iTextSharp BaseFont with
 * CP1252 encoding. It returns null for an empty name, a missing file, or an IO or document
 * exception from CreateFont, so callers must handle null.
 */
using System.IO;
using iTextSharp.text.pdf;

namespace Jalterel.Core.Report.Print
{
    public static class FontServices
    {
        public static BaseFont GetBaseFontFromFile(string fontFileName)
        {
            if (string.IsNullOrEmpty(fontFileName)) return null;

            string fontSourcePath = Path.Combine(SysPaths.GetSystemPath(SysPaths.SystemFolderEnum.Fonts), fontFileName);
            if (!File.Exists(fontSourcePath)) return null;
            try
            {
                return BaseFont.CreateFont(fontSourcePath, BaseFont.CP1252, BaseFont.EMBEDDED);
            }
            catch (IOException)
            {
            }
            catch (iTextSharp.text.DocumentException)
            {
            }
            return null;
        }
    }
}
